// Stand-in for the script engine (CSLE): the logger interface the engine writes its messages to.
// Written from the game's implementation (ScriptLogger.cs).
namespace CSLE
{
    public interface ICLS_Logger
    {
        void Log(string str);
        void Log_Warn(string str);
        void Log_Error(string str);
    }
}
