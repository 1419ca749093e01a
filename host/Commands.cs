// The host's commands: wait <seconds> | key <KeyCode> | click <object path> |
// send <object path> <method> [<argument object path>] | show [<object path>] | type <object path> <text> |
// mouse <x> <y> | quit
// (a path with spaces in double quotes)
using System;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Commands
{
    public static string Run(string line)
    {
        // Splits the line into words. A double-quoted run becomes one word without its quotes;
        // otherwise each run of non-space characters is a word. So click "UI Root/My Button" gives
        // two words.
        var m = Regex.Matches(line, "\"([^\"]*)\"|(\\S+)");
        string[] w = new string[m.Count];
        for (int i = 0; i < w.Length; i++) w[i] = m[i].Groups[1].Success ? m[i].Groups[1].Value : m[i].Groups[2].Value;
        if (w.Length == 0) return "";
        switch (w[0])
        {
            case "wait":
                // The invariant culture makes "0.5" parse the same on any machine locale.
                Engine.Run(float.Parse(w[1], System.Globalization.CultureInfo.InvariantCulture));
                return "";
            case "key":
                // Key names match KeyCode case-insensitively. The key stays down for one step and
                // up for the next, so one frame sees it pressed and a later one sees it released.
                KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), w[1], true);
                Engine.PressKey(key);
                Engine.Step();
                Engine.ReleaseKey(key);
                Engine.Step();
                return "";
            case "click":
                // The click reaches the object as an OnClick notification through NGUI's UICamera,
                // then one step runs.
                UICamera.Notify(Find(w[1]), "OnClick", null);
                Engine.Step();
                return "";
            case "send":
                // RequireReceiver reports an error when nothing on the object has the method. An
                // optional fourth word is looked up as an object and passed as the argument.
                Find(w[1]).SendMessage(w[2], w.Length > 3 ? Find(w[3]) : null, SendMessageOptions.RequireReceiver);
                Engine.Step();
                return "";
            case "type":
                // With no text word the field is set to empty.
                Find(w[1]).GetComponent<UIInput>().value = w.Length > 2 ? w[2] : "";
                Engine.Step();
                return "";
            case "mouse":
                // No step runs here, so the new position first matters on the next command that
                // steps.
                Engine.SetMousePosition(new Vector3(float.Parse(w[1], System.Globalization.CultureInfo.InvariantCulture), float.Parse(w[2], System.Globalization.CultureInfo.InvariantCulture), 0f));
                return "";
            case "show":
                var sb = new StringBuilder();
                if (w.Length > 1) Show(Find(w[1]).transform, 0, sb);
                else
                {
                    // With no path, every active root object is listed, then the OnGUI labels.
                    foreach (GameObject go in Engine.RootObjects()) if (go.activeSelf) Show(go.transform, 0, sb);
                    foreach (string label in Engine.GuiLabels()) sb.Append("GUI \"").Append(label).Append("\"\n");   // OnGUI's labels
                }
                return sb.ToString();
            case "quit":
                Application.Quit();
                Engine.Step();
                return "";
        }
        // Any other first word throws here. A known command missing a word throws when w is
        // indexed.
        throw new ArgumentException("unknown command: " + w[0]);
    }

    // A path names a root object, then children by name: "UI Root/Camera/Button". Inactive objects count;
    // a placeholder makes no child here.
    public static GameObject Find(string path)
    {
        string[] parts = path.Split('/');
        foreach (GameObject root in Engine.RootObjects())
        {
            if (root.name != parts[0]) continue;
            // The rest of the path is looked up under every root with that name in turn, so a
            // duplicate root name does not hide a later match.
            Transform t = parts.Length == 1 ? root.transform : root.transform.FindPath(string.Join("/", parts, 1, parts.Length - 1), false);
            if (t != null) return t.gameObject;
        }
        // Throws when no root with that name holds the path.
        throw new ArgumentException("no object " + path);
    }

    static void Show(Transform t, int depth, StringBuilder sb)
    {
        // An inactive object is skipped with all of its children.
        if (!t.gameObject.activeSelf) return;
        sb.Append(' ', depth * 2).Append(t.name);
        var label = (UILabel)t.gameObject.FindComponent(typeof(UILabel));
        if (label != null && !string.IsNullOrEmpty(label.text)) sb.Append(" \"").Append(label.text).Append('"');
        var sprite = (UISprite)t.gameObject.FindComponent(typeof(UISprite));
        if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName)) sb.Append(" [").Append(sprite.spriteName).Append(']');
        // Objects with a collider also show their world position to two decimals, such as at
        // (1.50, -2.00).
        if (t.gameObject.FindComponent(typeof(Collider)) != null) sb.Append(FormattableString.Invariant($" at ({t.position.x:0.00}, {t.position.y:0.00})"));
        sb.Append('\n');
        // Children follow in order, each level indented two more spaces.
        for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), depth + 1, sb);
    }
}
