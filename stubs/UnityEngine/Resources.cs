// Stand-in for the Unity engine's Resources: prefabs from JSON files, text assets from files, blank placeholder art.
//
// Files live in <AppContext.BaseDirectory>/Resources. A prefab NAME.json is one object:
//   {"name":"City", "active":true, "tag":"Untagged", "position":[0,0,0],
//    "components":[{"type":"City", "fields":{"snowDuration":2, "buildingList":"Buildings", "fightStage":"Stage/Fight"}}],
//    "children":[ ...objects like this one... ]}
// Every key but "name" may be left out. A component type is a class name of the global namespace,
// UnityEngine or UnityEngine.UI, or a full name ("Tiled2Unity.TileAnimator"); "RectTransform" makes the
// object's transform a RectTransform. "fields" sets public fields or properties by name: numbers, strings
// (also enum names), bools, arrays or lists of these; Vector2, Vector3 and Color are arrays [x,y,z] / [r,g,b,a].
// A GameObject, Transform or component field (or array of them) names a path of child names from the
// prefab's root ("" is the root); another asset field (Sprite, Material, ...) names a resource path.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();
		static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();
		static readonly string[] s_Namespaces = { null, "UnityEngine", "UnityEngine.UI" };

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		// The same asset object for the same path and type; null if there is no such file.
		static Object Load(string path, Type type)
		{
			string key = type.Name + ":" + path;
			Object o;
			if (!s_Loaded.TryGetValue(key, out o)) s_Loaded[key] = o = Read(path, type);
			return o;
		}

		static Object Read(string path, Type type)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if ((type == typeof(Object) || type == typeof(GameObject)) && File.Exists(file + ".json"))
			{
				using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file + ".json")))
				{
					var links = new List<Action<GameObject>>();
					GameObject root = Build(doc.RootElement, links);
					foreach (var link in links) link(root);
					return root;
				}
			}
			if (type == typeof(Object) || type == typeof(TextAsset))
			{
				string dir = Path.GetDirectoryName(file);
				string found = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(file) + ".*").FirstOrDefault() : null;
				return found == null ? null : new TextAsset { name = Path.GetFileName(path), bytes = File.ReadAllBytes(found) };
			}
			if (type == typeof(GameObject)) return null;
			var art = (Object)Activator.CreateInstance(type, true);
			art.name = path;
			return art;
		}

		static GameObject Build(JsonElement e, List<Action<GameObject>> links)
		{
			JsonElement v;
			var go = new GameObject(e.GetProperty("name").GetString(), false, true);
			if (e.TryGetProperty("active", out v)) go.active = v.GetBoolean();
			if (e.TryGetProperty("tag", out v)) go.tag = v.GetString();
			if (e.TryGetProperty("position", out v)) go.transform.localPosition = (Vector3)Value(v, typeof(Vector3), null);
			if (e.TryGetProperty("components", out v))
				foreach (JsonElement c in v.EnumerateArray())
				{
					Component comp = go.AddComponent(FindType(c.GetProperty("type").GetString()));
					JsonElement fields;
					if (c.TryGetProperty("fields", out fields))
						foreach (JsonProperty f in fields.EnumerateObject()) Set(comp, f.Name, f.Value, links);
				}
			if (e.TryGetProperty("children", out v))
				foreach (JsonElement c in v.EnumerateArray()) Build(c, links).transform.Attach(go.transform);
			return go;
		}

		static Type FindType(string name)
		{
			Type type;
			if (!s_Types.TryGetValue(name, out type))
				s_Types[name] = type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes()).First(t =>
					typeof(Component).IsAssignableFrom(t) && (t.FullName == name || t.Name == name && s_Namespaces.Contains(t.Namespace)));
			return type;
		}

		static void Set(Component comp, string name, JsonElement json, List<Action<GameObject>> links)
		{
			FieldInfo f = comp.GetType().GetField(name);
			PropertyInfo p = f == null ? comp.GetType().GetProperty(name) : null;
			Type type = f != null ? f.FieldType : p.PropertyType;
			Action<object> set = x => { if (f != null) f.SetValue(comp, x); else p.SetValue(comp, x); };
			Type element = type.IsArray ? type.GetElementType() : type.IsGenericType ? type.GetGenericArguments()[0] : type;
			if (typeof(GameObject).IsAssignableFrom(element) || typeof(Component).IsAssignableFrom(element))
				links.Add(root => set(Value(json, type, root)));
			else
				set(Value(json, type, null));
		}

		// root is the prefab's root, for values that name objects inside it.
		static object Value(JsonElement json, Type type, GameObject root)
		{
			if (json.ValueKind == JsonValueKind.Null) return null;
			if (type == typeof(Vector2) || type == typeof(Vector3) || type == typeof(Color))
			{
				float[] n = { 0, 0, 0, 1 };
				int i = 0;
				foreach (JsonElement x in json.EnumerateArray()) n[i++] = x.GetSingle();
				return type == typeof(Vector2) ? new Vector2(n[0], n[1]) : type == typeof(Vector3) ? (object)new Vector3(n[0], n[1], n[2]) : new Color(n[0], n[1], n[2], n[3]);
			}
			if (type.IsArray || type.IsGenericType && typeof(IList).IsAssignableFrom(type))
			{
				Type et = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
				object[] items = json.EnumerateArray().Select(x => Value(x, et, root)).ToArray();
				IList list = type.IsArray ? Array.CreateInstance(et, items.Length) : (IList)Activator.CreateInstance(type);
				for (int i = 0; i < items.Length; i++)
					if (type.IsArray) list[i] = items[i]; else list.Add(items[i]);
				return list;
			}
			if (root != null)
			{
				Transform t = root.transform;
				foreach (string part in json.GetString().Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries)) t = t.FindChild(part);
				return type == typeof(GameObject) ? (object)t.gameObject : t.gameObject.GetComponent(type);
			}
			if (typeof(Object).IsAssignableFrom(type)) return Load(json.GetString(), type);
			if (type.IsEnum) return json.ValueKind == JsonValueKind.String ? Enum.Parse(type, json.GetString()) : Enum.ToObject(type, json.GetInt32());
			if (json.ValueKind == JsonValueKind.String) return json.GetString();
			if (json.ValueKind == JsonValueKind.True || json.ValueKind == JsonValueKind.False) return json.GetBoolean();
			return Convert.ChangeType(json.GetDouble(), type);
		}
	}
}
