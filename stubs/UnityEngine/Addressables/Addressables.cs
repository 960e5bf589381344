// Stand-in for Unity's Addressables: assets come from StreamingAssets/aa/catalog.json, the game's
// plainest asset catalog; loads finish on the next frame. Prefabs are built as inactive templates
// outside the scene; art is blank.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace UnityEngine.ResourceManagement.AsyncOperations
{
    public enum AsyncOperationStatus
    {
        None = 0,
        Succeeded = 1,
        Failed = 2,
    }

    /// <summary>
    /// A class in this stub, where Unity's AsyncOperationHandle&lt;TObject&gt; is a struct, so
    /// handles here are shared by reference and an unset one is null.
    /// </summary>
    public class AsyncOperationHandle<TObject>
    {
        Action<AsyncOperationHandle<TObject>> completed;

        public AsyncOperationStatus Status { get; private set; }
        public TObject Result { get; private set; }
        public Exception OperationException { get; private set; }

        public bool IsDone
        {
            get { return Status != AsyncOperationStatus.None; }
        }

        /// <summary>
        /// A handler added after the load finished is called at once.
        /// </summary>
        public event Action<AsyncOperationHandle<TObject>> Completed
        {
            add
            {
                if (IsDone)
                {
                    value(this);
                }
                else
                {
                    completed += value;
                }
            }
            remove { completed -= value; }
        }

        internal void Finish(TObject result, Exception exception)
        {
            Result = result;
            OperationException = exception;
            Status = exception == null ? AsyncOperationStatus.Succeeded : AsyncOperationStatus.Failed;
            if (exception != null)
            {
                Debug.LogError(exception.Message);
            }
            completed?.Invoke(this);
        }
    }
}

namespace UnityEngine.AddressableAssets
{
    public enum AddressablesPlatform
    {
        Unknown, Windows, OSX, Linux, PS4, Switch, XboxOne, WebGL, iOS, Android, WindowsUniversal,
    }

    public class InvalidKeyException : Exception
    {
        public InvalidKeyException(string message) : base(message)
        {
        }
    }

    public static class Addressables
    {
        public enum MergeMode
        {
            None = 0,
            UseFirst = 0,
            Union = 1,
            Intersection = 2,
        }

        static Dictionary<string, JsonElement> catalog;
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        static readonly Dictionary<Object, int> references = new Dictionary<Object, int>();

        static Dictionary<string, JsonElement> Catalog
        {
            get
            {
                if (catalog == null)
                {
                    string path = Path.Combine(Application.streamingAssetsPath, "aa", "catalog.json");
                    catalog = new Dictionary<string, JsonElement>();
                    if (File.Exists(path))
                    {
                        using var doc = JsonDocument.Parse(File.ReadAllText(path));
                        foreach (var entry in doc.RootElement.EnumerateObject())
                        {
                            catalog[entry.Name] = entry.Value.Clone();
                        }
                    }
                }
                return catalog;
            }
        }

        public static AsyncOperationHandle<TObject> LoadAssetAsync<TObject>(object key)
        {
            var handle = new AsyncOperationHandle<TObject>();
            PlayerLoop.endOfFrame.Add(() =>
            {
                try
                {
                    handle.Finish(Load<TObject>(key.ToString()), null);
                }
                catch (InvalidKeyException e)
                {
                    handle.Finish(default, e);
                }
            });
            return handle;
        }

        /// <summary>
        /// Loads every asset of the type that carries the label, calling back for each.
        /// </summary>
        public static AsyncOperationHandle<IList<TObject>> LoadAssetsAsync<TObject>(object key, Action<TObject> callback)
        {
            var handle = new AsyncOperationHandle<IList<TObject>>();
            PlayerLoop.endOfFrame.Add(() =>
            {
                var addresses = Catalog.Where(e => e.Key == key.ToString() || Labels(e.Value).Contains(key.ToString()))
                    .Where(e => typeof(TObject).IsAssignableFrom(AssetType(e.Value))).Select(e => e.Key).ToList();
                if (addresses.Count == 0)
                {
                    handle.Finish(null, new InvalidKeyException("No Location found for Key=" + key + " of type " + typeof(TObject).Name));
                    return;
                }
                var results = new List<TObject>();
                foreach (var address in addresses)
                {
                    var asset = Load<TObject>(address);
                    results.Add(asset);
                    callback?.Invoke(asset);
                }
                handle.Finish(results, null);
            });
            return handle;
        }

        /// <summary>
        /// Drops one reference; an asset nobody holds is unloaded.
        /// </summary>
        public static void Release(object obj)
        {
            // A handle passed here is ignored because it is no Object, whereas Unity has a
            // separate Release overload that takes a handle and releases its load.
            if (obj is Object asset && references.TryGetValue(asset, out int count))
            {
                if (count > 1)
                {
                    references[asset] = count - 1;
                    return;
                }
                references.Remove(asset);
                foreach (var pair in loaded.Where(p => p.Value == asset).ToList())
                {
                    loaded.Remove(pair.Key);
                }
            }
        }

        static IEnumerable<string> Labels(JsonElement entry)
        {
            return entry.TryGetProperty("labels", out var labels) ? labels.EnumerateArray().Select(l => l.GetString()) : Enumerable.Empty<string>();
        }

        static Type AssetType(JsonElement entry)
        {
            switch (entry.GetProperty("type").GetString())
            {
                case "prefab":
                    return typeof(GameObject);
                case "sprite":
                    return typeof(Sprite);
                case "texture":
                    return typeof(Texture);
                default:
                    return typeof(Object);
            }
        }

        /// <summary>
        /// "atlas[sprite]" names a sprite of a sprite atlas.
        /// </summary>
        static TObject Load<TObject>(string key)
        {
            string address = key;
            string subObject = null;
            int bracket = key.IndexOf('[');
            if (bracket > 0 && key.EndsWith("]"))
            {
                address = key.Substring(0, bracket);
                subObject = key.Substring(bracket + 1, key.Length - bracket - 2);
            }
            if (!Catalog.TryGetValue(address, out var entry))
            {
                throw new InvalidKeyException("No Location found for Key=" + key);
            }
            string type = entry.GetProperty("type").GetString();
            if (type == "atlas")
            {
                if (subObject == null || !entry.GetProperty("sprites").EnumerateArray().Any(s => s.GetString() == subObject))
                {
                    throw new InvalidKeyException("No Location found for Key=" + key);
                }
                address = key;
            }
            else if (subObject != null || !typeof(TObject).IsAssignableFrom(AssetType(entry)))
            {
                throw new InvalidKeyException("No Location found for Key=" + key + " of type " + typeof(TObject).Name);
            }
            if (!loaded.TryGetValue(address, out var asset))
            {
                switch (type)
                {
                    case "prefab":
                        asset = BuildTemplate(address, entry);
                        break;
                    case "texture":
                        asset = new Texture();
                        break;
                    default:
                        asset = new Sprite();
                        break;
                }
                asset.name = subObject ?? address;
                loaded[address] = asset;
            }
            references[asset] = references.TryGetValue(asset, out int count) ? count + 1 : 1;
            return (TObject)(object)asset;
        }

        static GameObject BuildTemplate(string address, JsonElement entry)
        {
            PlayerLoop.building++;
            try
            {
                var go = BuildNode(address, entry);
                var all = new List<GameObject>();
                go.CollectHierarchy(all);
                foreach (var each in all)
                {
                    each.isTemplate = true;
                    PlayerLoop.objects.Remove(each);
                }
                return go;
            }
            finally
            {
                PlayerLoop.building--;
            }
        }

        /// <summary>
        /// A node has a name, components (class names), a model (a renderer with the TD/Diffuse
        /// material), animation clip names and children.
        /// </summary>
        static GameObject BuildNode(string name, JsonElement node)
        {
            var go = new GameObject(node.TryGetProperty("name", out var n) ? n.GetString() : name);
            if (node.TryGetProperty("components", out var components))
            {
                foreach (var component in components.EnumerateArray())
                {
                    string typeName = component.GetString();
                    var type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName)).FirstOrDefault(t => t != null);
                    if (type == null)
                    {
                        throw new InvalidKeyException("Unknown component " + typeName + " in " + name);
                    }
                    go.AddComponent(type);
                }
            }
            if (node.TryGetProperty("model", out var shader))
            {
                go.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find(shader.GetString()));
            }
            if (node.TryGetProperty("animations", out var clips))
            {
                var animation = go.AddComponent<Animation>();
                foreach (var clip in clips.EnumerateArray())
                {
                    animation.AddClip(clip.GetString());
                }
            }
            if (node.TryGetProperty("children", out var children))
            {
                foreach (var child in children.EnumerateArray())
                {
                    BuildNode(null, child).transform.SetParentInternal(go.transform);
                }
            }
            return go;
        }
    }

    /// <summary>
    /// The address of an asset, such as a sprite atlas.
    /// </summary>
    [Serializable]
    public class AssetReference
    {
        /// <summary>
        /// Only the GUID is kept in this stub; Unity's AssetReference also has methods to load and
        /// release the asset it names.
        /// </summary>
        public string AssetGUID;

        public AssetReference()
        {
        }

        public AssetReference(string guid)
        {
            AssetGUID = guid;
        }
    }
}
