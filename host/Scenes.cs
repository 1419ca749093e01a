// The scene builders: what each scene of the game holds that the code looks up by name or by
// FindObjectOfType, and the few scene values the code needs. The engine stand-in fills the rest of
// each component's scene references with blank placeholders.
using UnityEngine;

public static class Scenes
{
    public static void Register()
    {
    }
}
