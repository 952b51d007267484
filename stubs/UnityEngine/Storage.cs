// Stand-in of Unity's PlayerPrefs, Resources and WWW: a JSON file beside the binaries, the files of
// the Resources folder beside the binaries, and a plain HTTP GET.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>Kept in PlayerPrefs.json in the program's base folder, written on every set.</summary>
    public static class PlayerPrefs
    {
        class Data
        {
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, float> floats = new Dictionary<string, float>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }

        static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true, WriteIndented = true, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping
        };
        static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");
        static Data data;
        static Data D => data ??= File.Exists(file) ? JsonSerializer.Deserialize<Data>(File.ReadAllText(file), options) : new Data();

        public static bool HasKey(string key) => D.ints.ContainsKey(key) || D.floats.ContainsKey(key) || D.strings.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => D.ints.TryGetValue(key, out int v) ? v : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => D.floats.TryGetValue(key, out float v) ? v : defaultValue;
        public static string GetString(string key, string defaultValue = "") => D.strings.TryGetValue(key, out string v) ? v : defaultValue;
        /// <summary>
        /// Each set rewrites the whole file at once, unlike Unity, which keeps changes in memory
        /// until Save or quit.
        /// </summary>
        public static void SetInt(string key, int value) { D.ints[key] = value; Save(); }
        public static void SetFloat(string key, float value) { D.floats[key] = value; Save(); }
        public static void SetString(string key, string value) { D.strings[key] = value; Save(); }
        public static void DeleteAll() { data = new Data(); Save(); }
        public static void Save() => File.WriteAllText(file, JsonSerializer.Serialize(D, options));
    }

    /// <summary>.png files load as Sprite, .wav as AudioClip, named after the file; each loads once.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static Object[] LoadAll(string path, Type type)
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (!Directory.Exists(folder)) return new Object[0];
            return Directory.GetFiles(folder).OrderBy(f => f, StringComparer.Ordinal).Select(Load)
                .Where(o => type.IsInstanceOfType(o)).ToArray();
        }

        static Object Load(string file)
        {
            if (loaded.TryGetValue(file, out Object asset)) return asset;
            string name = Path.GetFileNameWithoutExtension(file);
            switch (Path.GetExtension(file))
            {
                case ".png":
                    Texture2D texture = Texture2D.FromPng(File.ReadAllBytes(file), name);
                    asset = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
                    break;
                case ".wav":
                    // The .wav file's bytes are never read, so the clip has no samples, unlike
                    // Unity, whose Resources load the imported audio.
                    asset = AudioClip.Create(name, 0, 1, 44100, false);
                    break;
            }
            return loaded[file] = asset;
        }
    }

    /// <summary>
    /// A real HTTP GET, done when constructed, through the proxy that http_proxy names when it is set
    /// (read at each request).
    /// </summary>
    public class WWW
    {
        readonly byte[] bytes = new byte[0];
        readonly string name;
        public string error { get; }
        /// <summary>
        /// Always true because the constructor blocks until the response or the failure, unlike
        /// Unity's WWW, which loads in the background and reports false until done.
        /// </summary>
        public bool isDone => true;
        public string text => Encoding.UTF8.GetString(bytes);
        public Texture2D texture => Texture2D.FromPng(bytes, name);

        public WWW(string url)
        {
            string proxy = Environment.GetEnvironmentVariable("http_proxy");
            var handler = new HttpClientHandler { UseProxy = !string.IsNullOrEmpty(proxy), Proxy = string.IsNullOrEmpty(proxy) ? null : new WebProxy(proxy) };
            try
            {
                name = Path.GetFileNameWithoutExtension(new Uri(url).AbsolutePath);
                using var client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(10) };
                HttpResponseMessage response = client.GetAsync(url).Result;
                bytes = response.Content.ReadAsByteArrayAsync().Result;
                if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                error = e.GetBaseException().Message;
            }
        }
    }
}
