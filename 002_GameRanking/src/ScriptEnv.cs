// Stand-in for the script engine's environment: the game's bridge to the CSLE script project
// (fishscript.bytes). The script is not in this repository, so nothing here runs script code:
// LoadProjectBytes only keeps the project's bytes when Resources holds them, and Execute does nothing.
using System.IO;
using CSLE;
using UnityEngine;

public class ScriptEnv
{
    public static readonly ScriptEnv Instance = new ScriptEnv();

    ICLS_Logger logger;
    byte[] projectBytes;

    public void Reset(ICLS_Logger logger)
    {
        this.logger = logger;
        projectBytes = null;
    }

    public void LoadProjectBytes(string fileName)
    {
        TextAsset asset = (TextAsset)Resources.Load(Path.GetFileNameWithoutExtension(fileName), typeof(TextAsset));
        projectBytes = asset != null ? asset.bytes : null;
    }

    /// <summary>Would run a script statement; with no script engine it does nothing.</summary>
    public void Execute(string code)
    {
    }
}
