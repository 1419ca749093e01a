// The start: a console program that plays Unity's part. It registers a builder per scene, loads the
// first scene, and runs the player loop by the commands it reads from standard input, one a line.
using System;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        for (int i = 0; i + 1 < args.Length; i++)
            if (args[i] == "--data") Engine.SetDataPath(args[i + 1]);
        Scenes.Register();
        Application.isEditor = Array.IndexOf(args, "--editor") >= 0;   // plays Unity's editor: its debug keys run
        Engine.LoadFirstScene();
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            try { Console.Write(Commands.Run(line)); }
            catch (Exception e) { Console.WriteLine("error: " + e.Message); }
        }
        if (!Engine.QuitRequested) Commands.Run("quit");
        return 0;
    }
}
