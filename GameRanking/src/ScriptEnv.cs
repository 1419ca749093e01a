// Stand-in for the script engine's environment: the game's bridge to the CSLE script project
// (fishscript.bytes). The script is not in this repository, so nothing here loads or runs script code.
using CSLE;

public class ScriptEnv
{
    public static readonly ScriptEnv Instance = new ScriptEnv();

    public void Reset(ICLS_Logger logger)
    {
    }

    public void LoadProjectBytes(string fileName)
    {
    }

    /// <summary>Would run a script statement; with no script engine it does nothing.</summary>
    public void Execute(string code)
    {
    }
}
