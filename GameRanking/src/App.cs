// Stand-in for the script project's App class, the game's per-frame calls into fishscript.bytes, which
// is not in this repository: with no script to run, both do nothing.
public static class App
{
    public static void CallUpdate()
    {
    }

    public static void CallFixedUpdate()
    {
    }
}
