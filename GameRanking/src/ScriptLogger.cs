/*
 * Implements the script engine's logger interface by sending info, error and warning messages to
 * Unity's Debug log.
 */
using UnityEngine;


using CSLE;

internal class ScriptLogger : ICLS_Logger
{

    public ScriptLogger()
    {
    }


    public void Log(string msg)
    {
        Debug.Log(msg);
    }

    public void Log_Error(string msg)
    {
        Debug.LogError(msg);
    }

    public void Log_Warn(string msg)
    {
        Debug.LogWarning(msg);
    }

}
