// Stands in for Unity's Resources (JSON views as prefabs, text assets, blank art) and its asset types.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public sealed class Resources
	{
		static Dictionary<string, Type> sTypes;
		static int sAssemblyCount;

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		internal static Object Load(string path, Type type)
		{
			if (string.IsNullOrEmpty(path)) return null;
			string file = Path.Combine(Host.ResourcesPath, path);
			bool any = type == typeof(Object);
			if (any || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				// Each call parses the view again and builds a new off-scene tree. Unity returns
				// the same cached prefab object on repeat loads.
				var go = File.Exists(file + ".prefab") ? LoadView(file + ".prefab") : null;
				if (go != null && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
				if (go != null || !any) return go;
			}
			if (any || type == typeof(TextAsset))
			{
				var f = new[] { ".xml", ".json", ".txt" }.Select(e => file + e).FirstOrDefault(File.Exists);
				if (f != null) return new TextAsset(File.ReadAllText(f)) { mName = Path.GetFileName(path) };
				if (!any) return null;
			}
			// With no matching file a blank asset is made, a Texture for an untyped load. Unity's
			// Resources.Load returns null when no asset is at the path.
			var o = (Object)Activator.CreateInstance(any ? typeof(Texture) : type, true);
			o.mName = Path.GetFileName(path);
			return o;
		}

		static GameObject LoadView(string file)
		{
			var opt = new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };
			using (var doc = JsonDocument.Parse(File.ReadAllText(file), opt))
			{
				Host.sOffScene++;
				try { return Build(doc.RootElement, null, file); }
				finally { Host.sOffScene--; }
			}
		}

		// A view: {"name", "active", "layer", "tag", "components": [{"type": ..., member: value}], "children": [...]}.
		static GameObject Build(JsonElement v, Transform parent, string file)
		{
			var go = new GameObject(v.TryGetProperty("name", out var n) ? n.GetString() : "GameObject");
			if (v.TryGetProperty("active", out var a)) go.mActive = a.GetBoolean();
			if (v.TryGetProperty("layer", out var l)) go.mLayer = l.GetInt32();
			if (v.TryGetProperty("tag", out var tg) && tg.GetString() != "") go.mTag = tg.GetString();
			if (parent is RectTransform) go.AddComponent(typeof(RectTransform));
			if (parent != null) { go.mTransform.mParent = parent; parent.mChildren.Add(go.mTransform); }
			var listed = new HashSet<Component>();
			if (v.TryGetProperty("components", out var comps))
				foreach (var cv in comps.EnumerateArray())
				{
					var name = cv.GetProperty("type").GetString();
					var type = FindType(name) ?? throw new Exception(file + ": no component type " + name);
					var c = go.mComps.FirstOrDefault(x => x.GetType() == type && !listed.Contains(x)) ?? go.AddComponent(type);
					listed.Add(c);
					foreach (var p in cv.EnumerateObject())
						if (p.Name != "type") Set(c, p.Name, p.Value, file);
				}
			if (v.TryGetProperty("children", out var ch))
				foreach (var cv in ch.EnumerateArray()) Build(cv, go.mTransform, file);
			return go;
		}

		static void Set(Component c, string key, JsonElement v, string file)
		{
			var t = c.GetType();
			var f = t.GetField(key, BindingFlags.Public | BindingFlags.Instance);
			if (f != null) { f.SetValue(c, Convert(v, f.FieldType)); return; }
			var p = t.GetProperties(BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(x => x.Name == key && x.CanWrite);
			if (p != null) p.SetValue(c, Convert(v, p.PropertyType));
			else Debug.LogWarning(file + ": " + t.Name + " has no settable " + key);
		}

		static object Convert(JsonElement v, Type t)
		{
			float F(int i) { return v[i].GetSingle(); }
			int len = v.ValueKind == JsonValueKind.Array ? v.GetArrayLength() : 0;
			if (t == typeof(string)) return v.ValueKind == JsonValueKind.Null ? null : v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
			if (t == typeof(bool)) return v.GetBoolean();
			if (t.IsEnum) return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString()) : Enum.ToObject(t, v.GetInt64());
			if (t.IsPrimitive) return System.Convert.ChangeType(v.GetDouble(), t, CultureInfo.InvariantCulture);
			if (t == typeof(Vector2)) return new Vector2(F(0), F(1));
			if (t == typeof(Vector3)) return new Vector3(F(0), F(1), len > 2 ? F(2) : 0);
			if (t == typeof(Color)) return new Color(F(0), F(1), F(2), len > 3 ? F(3) : 1);
			if (typeof(Object).IsAssignableFrom(t)) return v.ValueKind == JsonValueKind.Null ? null : Load(v.GetString(), t);
			var e = t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
			if (e == null) throw new NotSupportedException("view value of type " + t.Name);
			var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(e));
			foreach (var x in v.EnumerateArray()) list.Add(Convert(x, e));
			if (!t.IsArray) return list;
			var arr = Array.CreateInstance(e, list.Count);
			list.CopyTo(arr, 0);
			return arr;
		}

		// Component types by class name ("Image", "UGUI.UITweenerBase") in every loaded assembly; global namespace first.
		static Type FindType(string name)
		{
			var asms = AppDomain.CurrentDomain.GetAssemblies();
			if (sTypes == null || (!sTypes.ContainsKey(name) && asms.Length != sAssemblyCount))
			{
				sAssemblyCount = asms.Length;
				sTypes = new Dictionary<string, Type>();
				foreach (var asm in asms.Where(x => !x.IsDynamic && !x.FullName.StartsWith("System") && !x.FullName.StartsWith("Microsoft")))
				{
					Type[] types;
					try { types = asm.GetTypes(); }
					catch (ReflectionTypeLoadException ex) { types = ex.Types.Where(x => x != null).ToArray(); }
					foreach (var ty in types.Where(x => typeof(Component).IsAssignableFrom(x) && !x.IsAbstract))
					{
						sTypes[ty.FullName] = ty;
						if (ty.Namespace == null || !sTypes.ContainsKey(ty.Name)) sTypes[ty.Name] = ty;
					}
				}
			}
			return sTypes.TryGetValue(name, out var t) ? t : null;
		}
	}

	public class TextAsset : Object
	{
		readonly string mText;
		public TextAsset(string text) { mText = text; }
		public string text { get { return mText; } }
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class RenderTexture : Texture
	{
		internal RenderTexture() { }
		/// <summary>
		/// The depth argument is ignored, whereas Unity uses it for the depth buffer's bits.
		/// </summary>
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
	}

	public sealed class Sprite : Object { }
	public sealed class AudioClip : Object { }

	public sealed class Shader : Object { }

	public class Material : Object
	{
		readonly Dictionary<string, float> mFloats = new Dictionary<string, float>();
		readonly Dictionary<string, Color> mColors = new Dictionary<string, Color>();
		internal Material() { }
		public Material(Shader shader) { this.shader = shader; }
		public Shader shader { get; set; }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public void SetFloat(string name, float value) { mFloats[name] = value; }
		public float GetFloat(string name) { return mFloats.TryGetValue(name, out var v) ? v : 0; }
		public void SetColor(string name, Color color) { mColors[name] = color; }
		public Color GetColor(string name) { return mColors.TryGetValue(name, out var v) ? v : new Color(1, 1, 1, 1); }

		internal override Object CloneAsset()
		{
			var m = new Material(shader) { mName = mName + "(Clone)" };
			foreach (var kv in mFloats) m.mFloats[kv.Key] = kv.Value;
			foreach (var kv in mColors) m.mColors[kv.Key] = kv.Value;
			return m;
		}
	}
}
