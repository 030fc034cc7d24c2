// Stand-in for the Unity engine (UnityEngine): Resources, TextAsset, AssetBundle, JsonUtility (through Newtonsoft.Json).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
        public override string ToString() => text;
    }

    public static class Resources
    {
        public static string Root;
        internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();
        public static void Register(string path, Object asset) => assets[path] = asset;

        // What the host registered under the path, else a text asset from <Root>/<path>.json or .txt.
        public static T Load<T>(string path) where T : Object
        {
            if (assets.TryGetValue(path, out var a) && a)
            {
                if (a is T t) return t;
                var go = a as GameObject ?? (a as Component)?.gameObject;
                if (go != null) return go as T ?? go.GetComponent<T>();
            }
            if (typeof(T).IsAssignableFrom(typeof(TextAsset)) && Root != null)
                foreach (var ext in new[] { ".json", ".txt" })
                {
                    var f = Path.Combine(Root, path + ext);
                    if (File.Exists(f)) return new TextAsset(File.ReadAllText(f)) { name = Path.GetFileName(path) } as T;
                }
            return null;
        }
    }

    // A bundle is a folder of that name; its assets are the files in it.
    public class AssetBundle : Object
    {
        string folder;
        readonly List<Object> loaded = new List<Object>();

        /// <summary>
        /// Takes a folder rather than a bundle file and gives null when no such folder exists;
        /// Unity reads a built bundle file.
        /// </summary>
        public static AssetBundle LoadFromFile(string path) =>
            Directory.Exists(path) ? new AssetBundle { folder = path, name = Path.GetFileName(path) } : null;

        public Object LoadAsset(string name, Type type)
        {
            var f = Directory.GetFiles(folder).FirstOrDefault(x => Path.GetFileNameWithoutExtension(x) == name || Path.GetFileName(x) == name);
            if (f == null) return null;
            // Any type but TextAsset comes back as a new empty instance, unlike Unity, which loads
            // the stored asset's data.
            var a = type == typeof(TextAsset) ? new TextAsset(File.ReadAllText(f)) : (Object)Activator.CreateInstance(type, true);
            a.name = name;
            loaded.Add(a);
            return a;
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects) loaded.ForEach(a => a.destroyed = true);
            destroyed = true;
        }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings { ContractResolver = new UnityRules(), ObjectCreationHandling = ObjectCreationHandling.Replace };
        public static string ToJson(object obj, bool prettyPrint = false) =>
            obj == null ? "" : JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, settings);
        public static T FromJson<T>(string json) => JsonConvert.DeserializeObject<T>(json, settings);

        // Unity's rules: public or [SerializeField] fields of serializable types, never properties.
        class UnityRules : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type type)
            {
                var l = new List<MemberInfo>();
                for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                    l.InsertRange(0, t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                        .Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsNotSerialized && !f.IsInitOnly && serializable(f.FieldType, true)));
                return l;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var p = base.CreateProperty(member, memberSerialization);
                p.Readable = p.Writable = true;
                p.ValueProvider = new NoNulls(p.ValueProvider, p.PropertyType);
                return p;
            }

            static bool serializable(Type t, bool collection)
            {
                if (t.IsArray) return collection && t.GetArrayRank() == 1 && serializable(t.GetElementType(), false);
                if (t.IsGenericType) return collection && t.GetGenericTypeDefinition() == typeof(List<>) && serializable(t.GetGenericArguments()[0], false);
                return (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsSerializable)
                    && !t.IsAbstract && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t);
            }
        }

        // Unity writes a null string, list or nested class as an empty one.
        class NoNulls : IValueProvider
        {
            readonly IValueProvider inner;
            readonly Type type;
            public NoNulls(IValueProvider inner, Type type) { this.inner = inner; this.type = type; }
            public void SetValue(object target, object value) => inner.SetValue(target, value);
            public object GetValue(object target) => inner.GetValue(target) ??
                (type == typeof(string) ? "" : type.IsArray ? Array.CreateInstance(type.GetElementType(), 0) : Activator.CreateInstance(type, true));
        }
    }
}
