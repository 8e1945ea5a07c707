// Stand-in for the Unity 4 engine: WWW over file:// URLs and jar:file://<zip>!/<entry> entries of a
// zip file (an Android package), done as soon as it is made, and the AssetBundle a request gives:
// a bundle file holds one prefab in the plain XML form of Assets/Resources.
using System;
using System.IO;
using System.IO.Compression;
using System.Xml.Linq;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        public string url { get; private set; }
        public string error { get; private set; }
        public byte[] bytes { get; private set; }
        public bool isDone { get { return true; } }
        AssetBundle bundle;

        public WWW(string url)
        {
            this.url = url;
            try { bytes = read(url); }
            catch (Exception e) { error = e.Message; }
        }

        static byte[] read(string url)
        {
            if (url.StartsWith("jar:file://"))
            {
                string path = url.Substring("jar:file://".Length);
                int bang = path.IndexOf("!/");
                using (ZipArchive zip = ZipFile.OpenRead(path.Substring(0, bang)))
                {
                    ZipArchiveEntry entry = zip.GetEntry(path.Substring(bang + 2));
                    if (entry == null) throw new FileNotFoundException("no entry " + path.Substring(bang + 2));
                    using (Stream s = entry.Open())
                    using (MemoryStream m = new MemoryStream())
                    {
                        s.CopyTo(m);
                        return m.ToArray();
                    }
                }
            }
            if (url.StartsWith("file://")) return File.ReadAllBytes(url.Substring("file://".Length));
            throw new NotSupportedException("no network here: " + url);
        }

        string fileName { get { return Path.GetFileNameWithoutExtension(url); } }

        public AssetBundle assetBundle
        {
            get
            {
                if ((object)bundle == null && error == null && !disposed)
                {
                    using (MemoryStream m = new MemoryStream(bytes))
                        bundle = new AssetBundle { name = fileName, mainAsset = Engine.build(XElement.Load(m)) };
                }
                return bundle;
            }
        }

        public Texture2D texture { get { return error == null ? new Texture2D { name = fileName } : null; } }
        public AudioClip GetAudioClip(bool threeD) { return error == null ? new AudioClip { name = fileName } : null; }

        bool disposed;
        public void Dispose() { disposed = true; bytes = null; }
    }

    /// <summary>After Unload it is gone, so it equals null.</summary>
    public class AssetBundle : Object
    {
        public Object mainAsset { get; internal set; }
        public void Unload(bool unloadAllLoadedObjects) { destroyed = true; }
    }

    public static class GUI
    {
        /// <summary>What OnGUI drew on the last frame, kept for the screen.</summary>
        public static readonly System.Collections.Generic.List<string> drawn = new System.Collections.Generic.List<string>();
        /// <summary>Set by the host: the button with this text reports a click on the next OnGUI.</summary>
        public static string mouseClicked;
        internal static void reset() { drawn.Clear(); }
        public static void Label(Rect position, string text) { drawn.Add(text); }
    }

    public static class GUILayout
    {
        public static void Label(string text) { GUI.drawn.Add(text); }
        public static bool Button(string text)
        {
            GUI.drawn.Add("[" + text + "]");
            return GUI.mouseClicked == text;
        }
        public static void BeginHorizontal() { }
        public static void EndHorizontal() { }
    }
}
