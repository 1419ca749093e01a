// Stand-in for a script class instance (the script's ScriptMain), the game's bridge into fishscript.bytes,
// which is not in this repository. Calls whose job shows in the game's own code do it for real (save,
// load and delete the player's data); the rest would only run script code and do nothing.
public class ScriptInstanceState
{
    public object Owner;

    public ScriptInstanceState(string scriptName)
    {
    }

    public void CallPreInit()
    {
    }

    public void CallInit()
    {
    }

    public void CallInitPlayer()
    {
    }

    public void CallUpdateTkCode(int code)
    {
        Global.Instance.SetAppTCode(code.ToString());
    }

    /// <summary>The script that would encode is absent: the text is returned unchanged.</summary>
    public string CallEncodeString(string text)
    {
        return text;
    }

    /// <summary>The script that would encode is absent: the value is returned unchanged.</summary>
    public int testEncode(int value)
    {
        return value;
    }

    public void CallSave(BytesArray data)
    {
        Player.SaveData(data.bytes);
    }

    public byte[] CallLoad()
    {
        return Player.LoadData();
    }

    public void CallDeletePlayer()
    {
        Player.DeleteSavedData();
    }
}
