// Stand-in for the Unity engine: Resources.Load (host-registered prefabs, then files under Resources/) and the asset types, no rendering.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
        public static Shader Find(string name)
        {
            if (name == null) return null;
            // Unlike Unity, where Shader.Find gives null for a shader it cannot find, this stub
            // makes and keeps a shader for any non-null name.
            if (!shaders.TryGetValue(name, out var s)) shaders[name] = s = new Shader { name = name };
            return s;
        }
    }

    public class Material : Object
    {
        public Shader shader;
        public Color color = Color.white;
        public Texture mainTexture;
        readonly Dictionary<string, object> props = new Dictionary<string, object>();

        internal Material() { name = "Default-Material"; }
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            name = source.name; shader = source.shader; color = source.color; mainTexture = source.mainTexture;
            props = new Dictionary<string, object>(source.props);
        }
        public void SetColor(string propertyName, Color value) { if (propertyName == "_Color") color = value; else props[propertyName] = value; }
        public void SetFloat(string propertyName, float value) => props[propertyName] = value;
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; } = "";
        public byte[] bytes { get; internal set; } = new byte[0];
        public override string ToString() => text;
    }

    public static class Resources
    {
        static readonly string[] exts = { ".csv", ".txt", ".xml", ".bytes", ".json", ".png", ".jpg", ".wav", ".mp3", ".ogg", ".mat" };
        static readonly Dictionary<string, Object[]> cache = new Dictionary<string, Object[]>(StringComparer.OrdinalIgnoreCase);
        internal static void Reset() => cache.Clear();

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        /// <summary>A prefab the host registered under path, else the first file path+ext under Resources/ whose asset fits type; else null.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null) return null;
            path = path.Replace('\\', '/').Trim('/');
            if (EngineHost.prefabs.TryGetValue(path, out var p) && !p.destroyed) return Fit(p, systemTypeInstance);
            if (!cache.TryGetValue(path, out var assets)) cache[path] = assets = LoadFiles(path);
            foreach (var a in assets) { var f = Fit(a, systemTypeInstance); if (f != null) return f; }
            return null;
        }
        /// <summary>
        /// Finishes at once and frees nothing, where Unity unloads assets over several frames.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { isDone = true, progress = 1f };

        static Object Fit(Object a, Type t) =>
            t.IsInstanceOfType(a) ? a : a is GameObject g && typeof(Component).IsAssignableFrom(t) ? g.GetComponent(t) : null;

        static Object[] LoadFiles(string path)
        {
            var root = Path.Combine(AppContext.BaseDirectory, "Resources");
            var list = new List<Object>();
            foreach (var ext in exts)
            {
                var file = FindFile(root, path + ext);
                if (file == null) continue;
                var a = LoadFile(file, ext);
                a.name = Path.GetFileNameWithoutExtension(file);
                list.Add(a);
            }
            return list.ToArray();
        }

        /// <summary>Exact path first, then a case-insensitive match per segment (Unity's asset paths ignore case).</summary>
        static string FindFile(string root, string rel)
        {
            var full = Path.Combine(root, rel);
            if (File.Exists(full)) return full;
            string cur = root;
            foreach (var part in rel.Split('/'))
            {
                if (!Directory.Exists(cur)) return null;
                cur = Directory.EnumerateFileSystemEntries(cur).FirstOrDefault(e => string.Equals(Path.GetFileName(e), part, StringComparison.OrdinalIgnoreCase));
                if (cur == null) return null;
            }
            return File.Exists(cur) ? cur : null;
        }

        static Object LoadFile(string file, string ext)
        {
            var bytes = File.ReadAllBytes(file);
            switch (ext)
            {
                case ".png":
                case ".jpg":
                    bool png = bytes.Length >= 24 && bytes[1] == 'P' && bytes[2] == 'N' && bytes[3] == 'G';
                    return new Texture2D(png ? BigEndian(bytes, 16) : 0, png ? BigEndian(bytes, 20) : 0);
                case ".wav":
                case ".mp3":
                case ".ogg":
                    bool wav = bytes.Length >= 44 && Encoding.ASCII.GetString(bytes, 0, 4) == "RIFF";
                    int rate = wav ? BitConverter.ToInt32(bytes, 28) : 0;
                    return new AudioClip { length = rate > 0 ? (float)BitConverter.ToInt32(bytes, 40) / rate : 0f };
                case ".mat":
                    // The file's contents are ignored: every .mat loads as a blank default
                    // material.
                    return new Material();
                default:
                    using (var r = new StreamReader(new MemoryStream(bytes), Encoding.UTF8, true))
                        return new TextAsset { text = r.ReadToEnd(), bytes = bytes };
            }
        }
        static int BigEndian(byte[] b, int i) => (b[i] << 24) | (b[i + 1] << 16) | (b[i + 2] << 8) | b[i + 3];
    }
}
