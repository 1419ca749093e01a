// Stand-in for the Unity engine (UnityEngine): Resources, TextAsset, AssetBundle, PlayerPrefs, WWW and
// SystemInfo. Written from the game's callers. Resources.Load reads the files under "Resources/" next to
// the running program, else returns a blank placeholder asset; PlayerPrefs live in a file in
// Application.persistentDataPath; WWW fetches file:// and http:// URLs when it is constructed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] m_Bytes;
        internal TextAsset(byte[] bytes) { m_Bytes = bytes; }
        public byte[] bytes => (byte[])m_Bytes.Clone();
        public string text => Resources.Decode(m_Bytes);
        public override string ToString() => text;
    }

    public static class Resources
    {
        static readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();
        static readonly string[] textExt = { ".xml", ".txt", ".bytes", ".json", ".csv", ".htm", ".html", ".yaml" };
        static readonly string[] imageExt = { ".png", ".jpg", ".jpeg" };

        static Resources() { Engine.OnReset += loaded.Clear; }

        internal static string Decode(byte[] b)
        {
            string s = Encoding.UTF8.GetString(b);
            return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
        }

        // The file at path (no extension; folders and name matched ignoring case) whose extension fits.
        static string FindFile(string path, string[] exts)
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
            string[] parts = path.Replace('\\', '/').Split('/', StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) return null;
            for (int i = 0; i < parts.Length - 1 && dir != null; i++)
            {
                string next = null;
                if (Directory.Exists(dir))
                    foreach (string d in Directory.EnumerateDirectories(dir))
                        if (string.Equals(Path.GetFileName(d), parts[i], StringComparison.OrdinalIgnoreCase)) { next = d; break; }
                dir = next;
            }
            if (dir == null || !Directory.Exists(dir)) return null;
            string last = parts[parts.Length - 1];
            foreach (string f in Directory.EnumerateFiles(dir))
                if (string.Equals(Path.GetFileNameWithoutExtension(f), last, StringComparison.OrdinalIgnoreCase)
                    && Array.IndexOf(exts, Path.GetExtension(f).ToLowerInvariant()) >= 0) return f;
            return null;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Type type = systemTypeInstance ?? typeof(Object);
            if (loaded.TryGetValue((path, type), out Object o) && o != null) return o;
            string name = Path.GetFileName(path);
            string file;
            if (type.IsAssignableFrom(typeof(TextAsset)) && (file = FindFile(path, textExt)) != null)
                o = new TextAsset(File.ReadAllBytes(file));
            else if (type.IsAssignableFrom(typeof(Texture2D)) && (file = FindFile(path, imageExt)) != null)
            {
                var t = new Texture2D(1, 1);
                t.LoadImage(File.ReadAllBytes(file));
                o = t;
            }
            else o = Placeholder(name, type);
            if (o == null) return null;
            o.name = name;
            return loaded[(path, type)] = o;
        }

        // A blank asset of the asked type; a GameObject (or a component on one) is a placeholder prefab.
        static Object Placeholder(string name, Type type)
        {
            if (type == typeof(Object) || type == typeof(GameObject)) return Engine.CreatePlaceholder(name);
            if (typeof(Component).IsAssignableFrom(type)) return Engine.CreatePlaceholder(name).GetComponent(type);
            if (type == typeof(TextAsset)) return new TextAsset(new byte[0]);
            if (type == typeof(Texture) || type == typeof(Texture2D)) return new Texture2D(1, 1);
            if (type == typeof(Material)) return new Material(Shader.Find("Diffuse"));
            if (type == typeof(Shader)) return Shader.Find(name);
            if (typeof(Object).IsAssignableFrom(type) && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null)
                return (Object)Activator.CreateInstance(type);
            return null;
        }
    }

    // Unity's bundle format is not read: a bundle made from bytes holds no assets.
    public class AssetBundle : Object
    {
        public static AssetBundle CreateFromMemoryImmediate(byte[] binary) => new AssetBundle();
        public Object Load(string name, Type type) => null;
        public void Unload(bool unloadAllLoadedObjects) { }
    }

    public static class PlayerPrefs
    {
        // key -> type letter (i, f, s), a colon, and the value
        static Dictionary<string, string> prefs;
        static string file;

        static PlayerPrefs() { Engine.OnReset += () => prefs = null; }

        static Dictionary<string, string> Prefs
        {
            get
            {
                if (prefs != null) return prefs;
                file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
                prefs = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
                return prefs;
            }
        }
        /// <summary>
        /// Every set writes the whole table to the JSON file at once; Unity keeps changes in memory
        /// and writes them on Save or on quit.
        /// </summary>
        static void Set(string key, string value) { Prefs[key] = value; Save(); }
        static string Get(string key, char type) => Prefs.TryGetValue(key, out string v) && v.Length > 1 && v[0] == type ? v.Substring(2) : null;

        public static void SetString(string key, string value) => Set(key, "s:" + value);
        public static string GetString(string key, string defaultValue = "") => Get(key, 's') ?? defaultValue;
        public static void Save() { if (prefs != null) File.WriteAllText(file, JsonSerializer.Serialize(prefs)); }
    }

    // The fetch happens in the constructor (a blocking request with a time-out), so isDone is always true.
    public class WWW : IDisposable
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly byte[] m_Bytes = new byte[0];

        public string url { get; }
        public string error { get; }
        public bool isDone => true;

        public WWW(string url)
        {
            this.url = url;
            try
            {
                if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                    m_Bytes = File.ReadAllBytes(url.Substring(7));
                else
                {
                    using var resp = http.Send(new HttpRequestMessage(HttpMethod.Get, url));
                    if (!resp.IsSuccessStatusCode) error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
                    var ms = new MemoryStream();
                    resp.Content.ReadAsStream().CopyTo(ms);
                    m_Bytes = ms.ToArray();
                }
            }
            catch (Exception e) { error = e.Message; }
        }

        public byte[] bytes => m_Bytes;
        public string text => Resources.Decode(m_Bytes);
        public Texture2D texture
        {
            get { var t = new Texture2D(2, 2); t.LoadImage(m_Bytes); return t; }
        }
        /// <summary>
        /// Unity decodes the downloaded bytes into audio. Here the clip carries no data, only a
        /// name taken from the URL's file name, and both flags are ignored.
        /// </summary>
        public AudioClip GetAudioClip(bool threeD, bool stream) => new AudioClip { name = Path.GetFileNameWithoutExtension(url) };
        public void Dispose() { }
    }

    public static class SystemInfo
    {
        // A stable id for this machine: the hash of its name.
        public static string deviceUniqueIdentifier
            => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant();
    }
}
