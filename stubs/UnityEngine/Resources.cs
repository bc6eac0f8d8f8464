// Stand-in for the Unity engine: loading (Resources, AssetBundle, TextAsset) and the network (WWW).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Resources
    {
        // May be set by a host or test: turns a Resources path (e.g. "Prefabs/hero/hero") into the asset, or null.
        // Prefabs it returns should be built outside the scene (EngineLoop.NewPrefab). When null (the default),
        // Load reads the layout file <Application.dataPath>/Resources/<path>.json.
        public static Func<string, Object> loader;

        // path -> the prefab built from its layout file (built once; it stays, like a loaded asset)
        static readonly Dictionary<string, Object> layoutCache = new Dictionary<string, Object>();
        static readonly HashSet<string> building = new HashSet<string>();

        public static Object Load(string path)
        {
            return loader != null ? loader(path) : LoadLayout(path);
        }

        // The prefab of the layout file Resources/<path>.json beside the program, built once outside the scene
        // (an asset: nothing runs on it; Instantiate puts copies into the scene); null when there is no such file.
        // A file that exists but is wrong throws (InvalidDataException naming the file and the place).
        static Object LoadLayout(string path)
        {
            if (string.IsNullOrEmpty(path))
                return null;
            Object cached;
            if (layoutCache.TryGetValue(path, out cached) && cached != null)
                return cached;
            string file = Path.Combine(Application.dataPath, "Resources", path + ".json");
            if (!File.Exists(file))
                return null;
            if (!building.Add(path))
                throw new InvalidDataException(file + ": the prefab refers to itself through \"res:" + path + "\"");
            try
            {
                GameObject prefab = Layout.BuildPrefab(file);
                layoutCache[path] = prefab;
                return prefab;
            }
            finally
            {
                building.Remove(path);
            }
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path) as T;
        }

        // Nothing is held in memory beyond what the game references: done at once.
        public static AsyncOperation UnloadUnusedAssets()
        {
            return new AsyncOperation(true);
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        bool m_IsDone;

        internal AsyncOperation(bool isDone)
        {
            m_IsDone = isDone;
        }

        public bool isDone
        {
            get { return m_IsDone; }
        }
    }

    public class TextAsset : Object
    {
        readonly byte[] m_Bytes;

        internal TextAsset(byte[] bytes)
        {
            m_Bytes = bytes;
        }

        public byte[] bytes
        {
            get { return m_Bytes; }
        }

        public string text
        {
            get { return Encoding.UTF8.GetString(m_Bytes); }
        }
    }

    // A bundle made from bytes: its main asset is a TextAsset holding those bytes; no bytes are no bundle
    // (assetBundle null, as for bad data). Like Unity, CreateFromMemory throws off the main thread.
    public sealed class AssetBundle : Object
    {
        readonly Object m_MainAsset;

        AssetBundle(Object mainAsset)
        {
            m_MainAsset = mainAsset;
        }

        public Object mainAsset
        {
            get { return m_MainAsset; }
        }

        public static AssetBundleCreateRequest CreateFromMemory(byte[] binary)
        {
            if (!EngineLoop.OnMainThread)
                throw new InvalidOperationException("CreateFromMemory can only be called from the main thread.");
            // The request comes back already done, bundle included, unlike Unity, where
            // CreateFromMemory loads in the background and isDone turns true in a later frame.
            return new AssetBundleCreateRequest(binary == null || binary.Length == 0 ? null : new AssetBundle(new TextAsset(binary)));
        }
    }

    public sealed class AssetBundleCreateRequest : AsyncOperation
    {
        readonly AssetBundle m_AssetBundle;

        internal AssetBundleCreateRequest(AssetBundle bundle) : base(true)
        {
            m_AssetBundle = bundle;
        }

        public AssetBundle assetBundle
        {
            get { return m_AssetBundle; }
        }
    }

    // A download. The request really runs, in the background, through the proxy named by the environment
    // variable WWW_PROXY; without WWW_PROXY it connects nowhere and fails at once. "file://" and Android's
    // "jar:file://<apk>!/assets/<file>" urls read the local file (<apk> being Application.dataPath here).
    public sealed class WWW
    {
        static readonly Dictionary<string, HttpClient> clients = new Dictionary<string, HttpClient>();
        // Requests in flight; the frame loop waits for them at the start of the next frame, so the network
        // answers within one frame of game time and a run is repeatable.
        static readonly List<Task> pending = new List<Task>();

        readonly string m_Url;
        volatile bool m_IsDone;
        byte[] m_Bytes;
        string m_Error;

        public WWW(string url)
        {
            m_Url = url;
            Start(null, null);
        }

        public WWW(string url, byte[] postData, Hashtable headers)
        {
            m_Url = url;
            var list = new List<KeyValuePair<string, string>>();
            if (headers != null)
            {
                foreach (DictionaryEntry e in headers)
                    list.Add(new KeyValuePair<string, string>(Convert.ToString(e.Key), Convert.ToString(e.Value)));
            }
            Start(postData, list);
        }

        public string url
        {
            get { return m_Url; }
        }

        public bool isDone
        {
            get { return m_IsDone; }
        }

        public float progress
        {
            // This stub gives only 0 or 1, unlike Unity's WWW, which reports the fraction
            // downloaded so far.
            get { return m_IsDone ? 1f : 0f; }
        }

        // null when the download succeeded
        public string error
        {
            get { return m_IsDone ? m_Error : null; }
        }

        public byte[] bytes
        {
            get { return m_IsDone && m_Bytes != null ? m_Bytes : new byte[0]; }
        }

        public string text
        {
            get
            {
                byte[] b = bytes;
                int start = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(b, start, b.Length - start);
            }
        }

        void Finish(byte[] body, string error)
        {
            m_Bytes = body;
            m_Error = error;
            m_IsDone = true;
        }

        void Start(byte[] postData, List<KeyValuePair<string, string>> headers)
        {
            string localPath = LocalPath(m_Url);
            if (localPath != null)
            {
                if (File.Exists(localPath))
                    Finish(File.ReadAllBytes(localPath), null);
                else
                    Finish(null, "Couldn't open file " + localPath);
                return;
            }

            string proxy = Environment.GetEnvironmentVariable("WWW_PROXY");
            if (string.IsNullOrEmpty(proxy))
            {
                Finish(null, "no network");
                return;
            }

            HttpRequestMessage request;
            try
            {
                request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, m_Url);
            }
            catch (Exception e)
            {
                Finish(null, e.Message);
                return;
            }
            if (postData != null)
            {
                request.Content = new ByteArrayContent(postData);
                request.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
            }
            if (headers != null)
            {
                foreach (var h in headers)
                {
                    if (request.Content != null && h.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase))
                    {
                        request.Content.Headers.Remove(h.Key);
                        request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    }
                    else
                    {
                        request.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    }
                }
            }
            HttpClient client = Client(proxy);
            Task task = Task.Run(async () =>
            {
                try
                {
                    using (HttpResponseMessage response = await client.SendAsync(request))
                    {
                        byte[] body = await response.Content.ReadAsByteArrayAsync();
                        string error = response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase;
                        Finish(body, error);
                    }
                }
                catch (Exception e)
                {
                    Finish(null, e.Message);
                }
            });
            lock (pending)
                pending.Add(task);
        }

        internal static void WaitPending()
        {
            Task[] tasks;
            lock (pending)
            {
                tasks = pending.ToArray();
                pending.Clear();
            }
            Task.WaitAll(tasks, TimeSpan.FromSeconds(35));
        }

        static HttpClient Client(string proxy)
        {
            lock (clients)
            {
                HttpClient client;
                if (!clients.TryGetValue(proxy, out client))
                {
                    var handler = new HttpClientHandler();
                    handler.Proxy = new WebProxy(new Uri(proxy), false);
                    handler.UseProxy = true;
                    client = new HttpClient(handler);
                    client.Timeout = TimeSpan.FromSeconds(30);
                    clients[proxy] = client;
                }
                return client;
            }
        }

        // The file a "file://" or "jar:file://...!/assets/..." url names, or null for other urls.
        static string LocalPath(string url)
        {
            if (url.StartsWith("jar:file://", StringComparison.Ordinal))
            {
                string rest = url.Substring("jar:file://".Length);
                int bang = rest.IndexOf("!/", StringComparison.Ordinal);
                if (bang < 0)
                    return rest;
                return Path.Combine(rest.Substring(0, bang), rest.Substring(bang + 2));
            }
            if (url.StartsWith("file://", StringComparison.Ordinal))
                return Uri.UnescapeDataString(url.Substring("file://".Length));
            return null;
        }
    }
}
