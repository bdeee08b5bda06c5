// 替身：Unity 的 Resources、TextAsset、AssetBundle 与 AssetBundleManifest。
// 视图（预制体）是一棵小 JSON 树（见 ViewLoader）；资源目录由 UNITY_STUB_RESOURCES 指定，默认找仓库的 002_HtmlTool/Resources。
// 包文件（.bin）是 UTF-8 JSON：{"assets":{"名字": 资源}}；清单包的资源 "AssetBundleManifest" 为 {"bundles":{"x.bin":["依赖.bin"]}}
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] m_Bytes;
        public TextAsset(string text) { m_Bytes = Encoding.UTF8.GetBytes(text ?? ""); }
        internal TextAsset(byte[] bytes) { m_Bytes = bytes; }
        public string text { get { return Encoding.UTF8.GetString(m_Bytes); } }
        public byte[] bytes { get { return m_Bytes; } }
        public override string ToString() { return text; }
    }

    public class ResourceRequest : AsyncOperation
    {
        internal Object m_Asset;
        public Object asset { get { return m_Asset; } }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
        static string s_Root;

        // 资源根目录（UNITY_STUB_RESOURCES）；测试可改
        public static string Root
        {
            get
            {
                if (s_Root != null) return s_Root;
                string env = Environment.GetEnvironmentVariable("UNITY_STUB_RESOURCES");
                if (!string.IsNullOrEmpty(env)) return s_Root = Path.GetFullPath(env);
                foreach (var start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
                {
                    for (var d = new DirectoryInfo(start); d != null; d = d.Parent)
                    {
                        string p = Path.Combine(d.FullName, "002_HtmlTool", "Resources");
                        if (Directory.Exists(p)) return s_Root = p;
                    }
                }
                return s_Root = Path.GetFullPath("Resources");
            }
            set { s_Root = value; s_Cache.Clear(); }
        }

        // 图片等由其它替身部分装入（路径、类型 → 资源）
        public static Func<string, Type, Object> ExtraLoader;

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path, Type type)
        {
            string key = path + "|" + type.FullName;
            if (s_Cache.TryGetValue(key, out var cached) && cached) return cached;
            Object asset = null;
            string file = Path.Combine(Root, path);
            bool wantsView = type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);
            if (wantsView && File.Exists(file + ".prefab"))
            {
                var go = ViewLoader.Load(JObject.Parse(File.ReadAllText(file + ".prefab")), Path.GetFileName(path));
                asset = type == typeof(Object) || type == typeof(GameObject) ? (Object)go : go.GetComponent(type);
            }
            if (asset == null && (type == typeof(Object) || type == typeof(TextAsset)))
            {
                foreach (var ext in new[] { ".json", ".txt", ".bytes", ".xml", ".csv" })
                {
                    if (File.Exists(file + ext)) { asset = new TextAsset(File.ReadAllBytes(file + ext)) { name = Path.GetFileName(path) }; break; }
                }
            }
            if (asset == null && ExtraLoader != null) asset = ExtraLoader(file, type);
            if (asset != null) s_Cache[key] = asset;
            return asset;
        }

        public static ResourceRequest LoadAsync<T>(string path) where T : Object { return LoadAsync(path, typeof(T)); }
        public static ResourceRequest LoadAsync(string path) { return LoadAsync(path, typeof(Object)); }
        public static ResourceRequest LoadAsync(string path, Type type)
        {
            var req = new ResourceRequest();
            EngineLoop.Post(() => { req.m_Asset = Load(path, type); req.Complete(); });
            return req;
        }

        /// <summary>
        /// The operation completes on the next posted step and frees nothing, since s_Cache still
        /// holds every loaded asset. Unity unloads assets that are no longer referenced.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets()
        {
            var op = new AsyncOperation();
            EngineLoop.Post(op.Complete);
            return op;
        }
        /// <summary>
        /// Empty here. Unity releases the asset's data so that it is loaded again on its next use.
        /// </summary>
        public static void UnloadAsset(Object asset) { }
    }

    public class AssetBundleManifest : Object
    {
        internal readonly Dictionary<string, string[]> m_Deps = new Dictionary<string, string[]>();
        /// <summary>
        /// The listed entry is returned as stored, without dependencies of dependencies, which
        /// Unity's GetAllDependencies includes.
        /// </summary>
        public string[] GetAllDependencies(string bundle) { return m_Deps.TryGetValue(bundle, out var d) ? d : new string[0]; }
        public string[] GetAllAssetBundles() { return m_Deps.Keys.ToArray(); }
        /// <summary>
        /// Always empty in this stub. Unity lists the bundles that have variants.
        /// </summary>
        public string[] GetAllAssetBundlesWithVariant() { return new string[0]; }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        internal AssetBundle m_Bundle;
        public AssetBundle assetBundle { get { return m_Bundle; } }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        internal Object m_Asset;
        public Object asset { get { return m_Asset; } }
    }

    public class AssetBundle : Object
    {
        JObject m_Assets;
        readonly Dictionary<string, Object> m_Loaded = new Dictionary<string, Object>();

        public static AssetBundle LoadFromMemory(byte[] binary)
        {
            try
            {
                var root = JObject.Parse(Encoding.UTF8.GetString(binary));
                return new AssetBundle { m_Assets = (JObject)root["assets"] ?? new JObject() };
            }
            catch (Exception)
            {
                Debug.LogError("Failed to decompress data for the AssetBundle 'Memory'.");
                return null;
            }
        }
        public static AssetBundle LoadFromFile(string path)
        {
            if (!File.Exists(path))
            {
                Debug.LogError("Unable to open archive file: " + path);
                return null;
            }
            var ab = LoadFromMemory(File.ReadAllBytes(path));
            if (ab != null) ab.name = Path.GetFileName(path);
            return ab;
        }
        public static AssetBundleCreateRequest LoadFromFileAsync(string path) { return Async(() => LoadFromFile(path)); }
        public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary) { return Async(() => LoadFromMemory(binary)); }
        static AssetBundleCreateRequest Async(Func<AssetBundle> load)
        {
            var req = new AssetBundleCreateRequest();
            EngineLoop.Post(() => { req.m_Bundle = load(); req.Complete(); });
            return req;
        }

        public string[] GetAllAssetNames() { return m_Assets.Properties().Select(p => p.Name).ToArray(); }
        public bool Contains(string name) { return m_Assets[name] != null; }

        public T LoadAsset<T>(string name) where T : Object { return LoadAsset(name, typeof(T)) as T; }
        public Object LoadAsset(string name) { return LoadAsset(name, typeof(Object)); }
        public Object LoadAsset(string name, Type type)
        {
            if (m_Assets == null) return null;
            string key = name + "|" + type.FullName;
            if (m_Loaded.TryGetValue(key, out var a) && a) return a;
            var tok = m_Assets[name] ?? m_Assets.Properties().FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase))?.Value;
            if (tok == null) return null;
            Object asset;
            if (type == typeof(AssetBundleManifest))
            {
                var mf = new AssetBundleManifest { name = name };
                foreach (var p in ((JObject)tok["bundles"] ?? new JObject()).Properties()) mf.m_Deps[p.Name] = p.Value.ToObject<string[]>();
                asset = mf;
            }
            else if (tok.Type == JTokenType.String)
            {
                asset = new TextAsset((string)tok) { name = name };
            }
            else
            {
                var go = ViewLoader.Load((JObject)tok, name);
                asset = type == typeof(Object) || type == typeof(GameObject) ? (Object)go : go.GetComponent(type);
            }
            m_Loaded[key] = asset;
            return asset;
        }
        public Object[] LoadAllAssets() { return GetAllAssetNames().Select(n => LoadAsset(n)).ToArray(); }
        public AssetBundleRequest LoadAssetAsync<T>(string name) where T : Object { return LoadAssetAsync(name, typeof(T)); }
        public AssetBundleRequest LoadAssetAsync(string name, Type type)
        {
            var req = new AssetBundleRequest();
            EngineLoop.Post(() => { req.m_Asset = LoadAsset(name, type); req.Complete(); });
            return req;
        }
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects) foreach (var o in m_Loaded.Values) if (o) EngineLoop.DestroyNow(o is Component c ? c.gameObject : o);
            m_Loaded.Clear();
            m_Assets = null;
        }
        /// <summary>
        /// Empty here. Unity unloads every loaded bundle.
        /// </summary>
        public static void UnloadAllAssetBundles(bool unloadAllObjects) { }
    }
}
