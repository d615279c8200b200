// Stand-in for Unity's engine (UnityEngine): Resources, assets and WWW, reading files under the
// program's folder, the disk and http(s). It is not Unity.
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Resources
    {
        /// <summary>Reads Resources/path.ext under the program's folder: text, a PNG, or a .prefab placeholder as an asset; missing: null.</summary>
        public static T Load<T>(string path) where T : Object
        {
            string fullPath = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string folder = Path.GetDirectoryName(fullPath);
            if (!Directory.Exists(folder))
            {
                return null;
            }
            foreach (string file in Directory.GetFiles(folder, Path.GetFileName(fullPath) + ".*"))
            {
                string extension = Path.GetExtension(file);
                if (typeof(T) == typeof(Texture2D) && extension == ".png")
                {
                    return new Texture2D(File.ReadAllBytes(file)) as T;
                }
                if (typeof(Component).IsAssignableFrom(typeof(T)) && extension == ".prefab")
                {
                    return new GameObject(Path.GetFileName(fullPath), true, new[] { typeof(T) }).components.OfType<T>().First();
                }
                // Any extension besides .png and .prefab is read as text in this stub, while Unity
                // imports only its known text extensions, such as .txt, .json and .bytes, as
                // TextAsset.
                if (typeof(T) == typeof(TextAsset) && extension != ".png" && extension != ".prefab")
                {
                    return new TextAsset(File.ReadAllText(file)) as T;
                }
            }
            return null;
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; }
    }

    public class Texture2D : Object
    {
        /// <summary>Width and height from the PNG header; other data gives an empty texture.</summary>
        internal Texture2D(byte[] png)
        {
            // Only width and height are taken, as big-endian integers at bytes 16 to 23, with no
            // signature check and no pixel decoding, unlike Unity, which decodes the whole image.
            if (png.Length >= 24)
            {
                width = (png[16] << 24) | (png[17] << 16) | (png[18] << 8) | png[19];
                height = (png[20] << 24) | (png[21] << 16) | (png[22] << 8) | png[23];
            }
        }

        public int width { get; }
        public int height { get; }
    }

    public class Sprite : Object
    {
    }

    public class ScriptableObject : Object
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }

    /// <summary>Fetches http(s) URLs in the background and file:// URLs from disk.</summary>
    public class WWW
    {
        private static readonly HttpClient client = new HttpClient();
        private volatile bool done;

        public WWW(string url)
        {
            if (url.StartsWith("file://"))
            {
                try
                {
                    bytes = File.ReadAllBytes("/" + url.Substring("file://".Length).TrimStart('/'));
                }
                catch (Exception e)
                {
                    error = e.Message;
                }
                done = true;
                return;
            }
            Task.Run(async () =>
            {
                try
                {
                    HttpResponseMessage response = await client.GetAsync(url);
                    bytes = await response.Content.ReadAsByteArrayAsync();
                    if (!response.IsSuccessStatusCode)
                    {
                        error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
                catch (Exception e)
                {
                    error = e.Message;
                }
                done = true;
            });
        }

        public bool isDone => done;
        public string error { get; private set; }
        public byte[] bytes { get; private set; } = new byte[0];
        public string text => Encoding.UTF8.GetString(bytes);
        public Texture2D texture => new Texture2D(bytes);
    }
}
