// Part of a plain stand-in for the Unity engine, written for this project; it is not the engine.
// Resources, text assets, textures, sprites, WWW, PlayerPrefs, Application, Screen, Cursor, Font, Material.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Resources
    {
        // <Application.dataPath>/Resources/<path>.<any extension> as a TextAsset, or null.
        public static Object Load(string path)
        {
            // Unlike Unity, which loads packed project assets of any type, this stub reads a
            // matching file from disk and returns its text as a TextAsset.
            string full = Path.Combine(Application.dataPath ?? "", "Resources", path);
            string dir = Path.GetDirectoryName(full), file = Path.GetFileName(full);
            if (!Directory.Exists(dir)) return null;
            foreach (string f in Directory.GetFiles(dir, file + ".*"))
                if (Path.GetFileNameWithoutExtension(f) == file) return new TextAsset(File.ReadAllText(f)) { name = file };
            return null;
        }
    }

    public sealed class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }

        public string text { get; }
    }

    public enum TextureFormat { ARGB32 = 5 }

    public class Texture : Object
    {
        public int width { get; internal set; }
        public int height { get; internal set; }
    }

    public sealed class Texture2D : Texture
    {
        /// <summary>
        /// textureFormat and mipChain are ignored and no pixel data is kept, only the size; Unity
        /// allocates pixel storage in the given format.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
        }
    }

    public static class ImageConversion
    {
        // Only a PNG header is read: the size comes from its IHDR chunk; no pixels are decoded.
        public static bool LoadImage(this Texture2D tex, byte[] data)
        {
            byte[] signature = { 137, 80, 78, 71, 13, 10, 26, 10 };
            // Data that is not a PNG, JPEG included, gives false here, unlike Unity's LoadImage,
            // which also decodes JPEG.
            if (data == null || data.Length < 24) return false;
            for (int i = 0; i < signature.Length; i++)
                if (data[i] != signature[i]) return false;
            tex.width = BigEndian(data, 16);
            tex.height = BigEndian(data, 20);
            return true;
        }

        static int BigEndian(byte[] d, int i) => d[i] << 24 | d[i + 1] << 16 | d[i + 2] << 8 | d[i + 3];
    }

    public sealed class Sprite : Object
    {
        Sprite() { }

        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        /// <summary>
        /// pivot and pixelsPerUnit are dropped here; Unity keeps both on the sprite.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
            => new Sprite { texture = texture, rect = rect };
    }

    // Reads a file:// URL at once; an audio file gives a clip named after it (nothing is decoded).
    public sealed class WWW
    {
        public WWW(string url)
        {
            string path = url.StartsWith("file://") ? url.Substring(7).TrimStart('/') : url;
            if (url.StartsWith("file://") && Path.DirectorySeparatorChar == '/') path = "/" + path;
            if (File.Exists(path))
                audioClip = new AudioClip(Path.GetFileNameWithoutExtension(path), 0f);
            else
            {
                error = "Couldn't open file " + path;
                EngineHost.Log(error);
            }
        }

        public bool isDone => true;
        public string error { get; }
        public AudioClip audioClip { get; }
    }

    // Kept in a text file, one line per key: type, key and value, tab-separated and escaped.
    public static class PlayerPrefs
    {
        static Dictionary<string, KeyValuePair<char, string>> store;
        static string storePath, filePath;

        public static string FilePath
        {
            get
            {
                return filePath ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                    "unity.prefs", "playerprefs.txt");
            }
            set { filePath = value; }
        }

        public static string GetString(string key, string defaultValue) => TryGet(key, 's', out string v) ? v : defaultValue;

        public static int GetInt(string key, int defaultValue)
            => TryGet(key, 'i', out string v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;

        public static float GetFloat(string key, float defaultValue)
            => TryGet(key, 'f', out string v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;

        public static void SetString(string key, string value) => Set(key, 's', value ?? "");
        public static void SetInt(string key, int value) => Set(key, 'i', value.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => Set(key, 'f', value.ToString("R", CultureInfo.InvariantCulture));

        public static void Save()
        {
            var sb = new StringBuilder();
            foreach (var p in Store) sb.Append(p.Value.Key).Append('\t').Append(Escape(p.Key)).Append('\t').Append(Escape(p.Value.Value)).Append('\n');
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(storePath)));
            File.WriteAllText(storePath, sb.ToString());
        }

        static bool TryGet(string key, char type, out string value)
        {
            value = null;
            if (!Store.TryGetValue(key, out var e) || e.Key != type) return false;
            value = e.Value;
            return true;
        }

        static void Set(string key, char type, string value)
        {
            Store[key] = new KeyValuePair<char, string>(type, value);
            // Every set writes the whole file at once, unlike Unity, which by default writes prefs
            // to disk only on Save or on quit.
            Save();
        }

        static Dictionary<string, KeyValuePair<char, string>> Store
        {
            get
            {
                string path = FilePath;
                if (store != null && storePath == path) return store;
                store = new Dictionary<string, KeyValuePair<char, string>>();
                storePath = path;
                if (File.Exists(path))
                    foreach (string line in File.ReadAllLines(path))
                    {
                        string[] parts = line.Split('\t');
                        if (parts.Length == 3 && parts[0].Length == 1)
                            store[Unescape(parts[1])] = new KeyValuePair<char, string>(parts[0][0], Unescape(parts[2]));
                    }
                return store;
            }
        }

        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");

        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    char n = s[++i];
                    c = n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n;
                }
                sb.Append(c);
            }
            return sb.ToString();
        }
    }

    public enum SystemLanguage { English, French, German, Russian, Spanish }

    public static class Application
    {
        /// <summary>
        /// Both properties can be set here; in Unity dataPath and systemLanguage are read-only and
        /// come from the running player.
        /// </summary>
        public static string dataPath { get; set; }
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;

        /// <summary>
        /// Only a flag is raised for the host to read; Unity shuts the player down.
        /// </summary>
        public static void Quit() => EngineHost.QuitRequested = true;
    }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public static class Screen
    {
        /// <summary>
        /// These start at 1920 by 1080 and change only through SetResolution; Unity reports the
        /// real window size.
        /// </summary>
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static bool fullScreen { get; set; } = true;
        public static Resolution currentResolution { get; set; } = new Resolution { width = 1920, height = 1080 };

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
    }

    public sealed class Font : Object
    {
        public Material material { get; set; }
    }

    public sealed class Material : Object
    {
        public Material() { }

        /// <summary>
        /// Only the name and the main texture offset are copied; Unity's copy constructor also
        /// takes the shader and all other properties of the source.
        /// </summary>
        public Material(Material source)
        {
            if (source == null) return;
            name = source.name;
            mainTextureOffset = source.mainTextureOffset;
        }

        public Vector2 mainTextureOffset { get; set; }
    }
}
