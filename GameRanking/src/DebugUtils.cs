/*
 * Debug-only assertions that throw when a condition is false; with Conditional("DEBUG"), calls
 * vanish from builds lacking DEBUG.
 */
using UnityEngine;
using System.Diagnostics;

public class DebugUtils
{
    [Conditional("DEBUG")]
    public static void Assert(bool condition){ if(!condition) throw new System.Exception();}

    [Conditional("DEBUG")]
    public static void AssertMsg(bool condition, string message){ if(!condition) throw new System.Exception(message);}
}//End of class DebugUtils
