// Stand-in for the Scut network client library's GameAction, the base of the game's actions. It sits
// in the game because its methods name the game's ActionParam and ActionResult. Written from the
// game's callers (BaseAction, ActionTemplate, Action1, ActionFactory, Net).
public abstract class GameAction
{
    protected GameAction(int actionId)
    {
        Head = new PackageHead();
    }

    public PackageHead Head { get; private set; }

    public int PlayerCount { get; set; }

    /// <summary>1 compresses the request body (LZPSS); 0 sends it plain.</summary>
    public int ZipFlag { get; set; }

    protected virtual void SetActionHead(NetWriter writer)
    {
    }

    protected abstract void SendParameter(NetWriter writer, ActionParam parameter);

    protected abstract void DecodePackage(NetReader reader);

    public abstract ActionResult GetResponseData();

    /// <summary>Fills the writer's head and body for a request.</summary>
    public void WriteRequest(NetWriter writer, ActionParam parameter)
    {
        SetActionHead(writer);
        SendParameter(writer, parameter);
    }

    /// <summary>Takes the parsed answer.</summary>
    public void ReadResponse(PackageHead head, byte[] body)
    {
        Head = head;
        DecodePackage(new NetReader(head.ErrorCode, body));
    }
}
