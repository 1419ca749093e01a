/// <summary>
/// Holds a decoded response as the entity of an ActionParam.
/// </summary>
public class ActionResult : ActionParam
{
    public ActionResult()
    {
    }

    public ActionResult(object entityObj)
        : base(entityObj)
    {
    }

}
