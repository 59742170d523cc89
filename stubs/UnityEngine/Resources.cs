// Stand-in for the Unity engine's Resources (not Unity itself): reads the JSON prefabs (.prefab),
// ScriptableObjects (.asset) and sound placeholders (.wav) in Resources/ beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        private static Dictionary<string, Object> cache = new Dictionary<string, Object>();
        private static Dictionary<string, Type> types = new Dictionary<string, Type>();
        private static JsonSerializer serializer = JsonSerializer.Create(new JsonSerializerSettings { Converters = { new StringEnumConverter() } });

        public static T Load<T>(string path) where T : Object
        {
            return Load(path) as T;
        }

        public static Object Load(string path)
        {
            Object loaded;
            if (cache.TryGetValue(path, out loaded))
            {
                return loaded;
            }
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (File.Exists(file + ".prefab"))
            {
                var fields = new List<(Component, JObject)>();
                GameObject root = Build(JObject.Parse(File.ReadAllText(file + ".prefab")), null, fields);
                foreach (var (component, json) in fields)
                {
                    foreach (JProperty p in json.Properties().Where(p => p.Name != "type"))
                    {
                        var field = component.GetType().GetField(p.Name);
                        field.SetValue(component, Value(field.FieldType, p.Value, root));
                    }
                }
                loaded = root;
            }
            else if (File.Exists(file + ".asset"))
            {
                JObject json = JObject.Parse(File.ReadAllText(file + ".asset"));
                loaded = (Object)Activator.CreateInstance(TypeNamed((string)json["script"]));
                serializer.Populate(json.CreateReader(), loaded);
                loaded.name = path;
            }
            else if (File.Exists(file + ".wav"))
            {
                loaded = new AudioClip { name = path };
            }
            else
            {
                return null;
            }
            cache[path] = loaded;
            return loaded;
        }

        // A prefab: a GameObject tree kept out of the scene.
        private static GameObject Build(JObject json, Transform parent, List<(Component, JObject)> fields)
        {
            var go = new GameObject((string)json["name"], false);
            go.tag = (string)json["tag"] ?? go.tag;
            go.activeSelf = (bool?)json["active"] ?? true;
            go.transform.localPosition = json["position"] == null ? Vector3.zero : json["position"].ToObject<Vector3>();
            go.transform.SetParent(parent, false);
            foreach (JObject c in json["components"] ?? new JArray())
            {
                fields.Add((go.AddComponent(TypeNamed((string)c["type"])), c));
            }
            foreach (JObject child in json["children"] ?? new JArray())
            {
                Build(child, go.transform, fields);
            }
            return go;
        }

        // Fields of an Object type take a path inside the prefab; others take plain JSON.
        private static object Value(Type type, JToken value, GameObject root)
        {
            // Object fields can only name objects inside the same prefab, unlike Unity prefabs,
            // whose fields can also reference other assets.
            if (typeof(Object).IsAssignableFrom(type))
            {
                Transform t = (string)value == "" ? root.transform : root.transform.Find((string)value);
                return type == typeof(GameObject) ? t.gameObject : (object)t.gameObject.GetComponent(type);
            }
            if (type.IsArray && typeof(Object).IsAssignableFrom(type.GetElementType()))
            {
                var array = Array.CreateInstance(type.GetElementType(), value.Count());
                for (int i = 0; i < array.Length; i++)
                {
                    array.SetValue(Value(type.GetElementType(), value[i], root), i);
                }
                return array;
            }
            return value.ToObject(type, serializer);
        }

        private static Type TypeNamed(string name)
        {
            if (!types.ContainsKey(name))
            {
                foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies().Where(a => a == typeof(Object).Assembly || a.GetReferencedAssemblies().Any(r => r.Name == typeof(Object).Assembly.GetName().Name)))
                {
                    foreach (Type t in assembly.GetTypes().Where(typeof(Object).IsAssignableFrom))
                    {
                        types[t.Name] = t;
                    }
                }
            }
            return types[name];
        }
    }
}
