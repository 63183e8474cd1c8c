// Stand-in for UnityEngine.Resources and UnityEngine.TextAsset (Unity engine): loads files from the
// "Resources" folder beside the program. The extension decides what comes back: a view (.prefab) is a
// GameObject template, .bytes/.xml a TextAsset, art and sound blank placeholders; anything else is null.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] m_bytes;

        internal TextAsset(byte[] bytes) { m_bytes = bytes; }

        public byte[] bytes => m_bytes;

        public string text
        {
            get
            {
                int skip = m_bytes.Length >= 3 && m_bytes[0] == 0xEF && m_bytes[1] == 0xBB && m_bytes[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(m_bytes, skip, m_bytes.Length - skip);
            }
        }
    }

    public static class Resources
    {
        static Dictionary<string, List<string>> s_files;                  // lower-case path without extension -> files
        static readonly Dictionary<string, Object> s_loaded = new Dictionary<string, Object>();

        static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        internal static void Reset()
        {
            s_files = null;
            s_loaded.Clear();
        }

        public static Object Load(string path)
        {
            foreach (string file in Files(path))
            {
                Object asset = LoadFile(file);
                if (asset != null) return asset;
            }
            return null;
        }

        /// <summary>
        /// Unloads nothing here, and the loaded-asset cache keeps every asset, whereas Unity frees
        /// assets that nothing references.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();

        // Unity's resource paths are not case-sensitive; the files are matched ignoring case.
        static List<string> Files(string path)
        {
            if (s_files == null)
            {
                s_files = new Dictionary<string, List<string>>();
                if (Directory.Exists(Root))
                    foreach (string file in Directory.GetFiles(Root, "*", SearchOption.AllDirectories))
                    {
                        string rel = Path.GetRelativePath(Root, file).Replace('\\', '/');
                        string key = rel.Substring(0, rel.Length - Path.GetExtension(rel).Length).ToLowerInvariant();
                        if (!s_files.TryGetValue(key, out List<string> list)) s_files[key] = list = new List<string>();
                        list.Add(file);
                    }
            }
            return s_files.TryGetValue(path.Replace('\\', '/').Trim('/').ToLowerInvariant(), out List<string> found) ? found : new List<string>();
        }

        static Object LoadFile(string file)
        {
            if (s_loaded.TryGetValue(file, out Object cached) && cached != null) return cached;
            string name = Path.GetFileNameWithoutExtension(file);
            Object asset;
            switch (Path.GetExtension(file).ToLowerInvariant())
            {
                case ".prefab": asset = ViewLoader.Load(file); break;
                case ".bytes": case ".xml": asset = new TextAsset(File.ReadAllBytes(file)); break;
                case ".png": asset = Texture2D.Placeholder(File.ReadAllBytes(file)); break;
                case ".ogg": asset = new AudioClip(); break;
                case ".mat": asset = new Material(null); break;
                case ".shader": asset = new Shader(); break;
                // A .txt or .json file gives null here, unlike Unity, which imports both as
                // TextAsset.
                default: return null;
            }
            if (!(asset is GameObject)) asset.name = name;
            s_loaded[file] = asset;
            return asset;
        }
    }
}
