// Stand-in for UnityEngine.Object (UnityEngine.dll): a destroyed object compares equal to null and is false;
// Destroy is deferred to the end of the frame; Instantiate deep-copies a GameObject tree the way Unity's
// serializer does (fields of engine types, public and [SerializeField] fields of game types) and points
// references into the copied tree at the copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
	[Flags]
	public enum HideFlags { HideAndDontSave = 61 }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	public class Object
	{
		[NonSerialized] internal bool m_Dead;
		string m_Name = "";

		public virtual string name { get => m_Name; set => m_Name = value; }
		public HideFlags hideFlags { get; set; }

		internal static bool IsNull(Object o) => (object)o == null || o.m_Dead;
		public static bool operator ==(Object a, Object b) { bool an = IsNull(a), bn = IsNull(b); return an || bn ? an && bn : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !IsNull(o);
		public override string ToString() => m_Dead ? "null" : name + " (" + GetType().FullName + ")";

		public static void Destroy(Object o) => Engine.Destroy(o);
		public static void DestroyObject(Object o) => Engine.Destroy(o);
		/// <summary>
		/// The flag is set on a child object too. Unity applies DontDestroyOnLoad only to root
		/// objects and logs a warning for a child.
		/// </summary>
		public static void DontDestroyOnLoad(Object o)
		{
			var go = o as GameObject ?? (o as Component)?.gameObject;
			if (go != null) go.m_DontDestroy = true;
		}
		public static Object FindObjectOfType(Type type)
		{
			foreach (var go in Engine.SceneObjects(false))
				foreach (var c in go.m_Components)
					if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public static Object Instantiate(Object original) => Cloner.Clone(original, null, null);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloner.Clone(original, position, rotation);
		public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null, null);

		internal Object ShallowCopy() => (Object)MemberwiseClone();
	}

	public class ScriptableObject : Object { }

	static class Cloner
	{
		static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			var srcGo = original as GameObject ?? (original as Component)?.gameObject;
			// An object outside any GameObject, such as a ScriptableObject, is copied member by
			// member, so lists and other reference fields are shared with the original. Unity's
			// serializer gives the copy its own copies of serialized fields.
			if (srcGo == null) { var copy = original.ShallowCopy(); copy.name = original.name + "(Clone)"; return copy; }

			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			var go = CloneTree(srcGo, null, map);
			foreach (var pair in map)
				if (pair.Key is Component sc) CopyFields(sc, pair.Value, map, 0);
			var t = go.transform;
			t.localScale = srcGo.transform.localScale;
			t.position = position ?? srcGo.transform.position;
			t.rotation = rotation ?? srcGo.transform.rotation;
			go.name = srcGo.name + "(Clone)";
			go.SetActive(srcGo.activeSelf);
			return map[original];
		}

		// Built inactive; the caller activates the root, which sends Awake to the copy.
		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name, src.transform.GetType(), parent != null && src.activeSelf) { layer = src.layer, tag = src.tag, hideFlags = src.hideFlags };
			map[src] = go;
			map[src.transform] = go.transform;
			if (parent != null) go.transform.SetParent(parent, false);
			foreach (var c in src.m_Components)
				if (!(c is Transform)) map[c] = go.Attach((Component)Activator.CreateInstance(c.GetType(), true));
			foreach (var child in src.transform.m_Children) CloneTree(child.gameObject, go.transform, map);
			return go;
		}

		static FieldInfo[] Fields(Type type)
		{
			if (s_Fields.TryGetValue(type, out var list)) return list;
			var result = new List<FieldInfo>();
			for (var t = type; t != null && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsInitOnly) continue;
					// Engine types keep all their state; game types only what Unity serializes.
					bool engine = t.Assembly == typeof(Object).Assembly;
					if (engine || ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serializable(f.FieldType))) result.Add(f);
				}
			return s_Fields[type] = result.ToArray();
		}

		static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
		/// <summary>
		/// Nested containers pass this check, since an array of arrays or a list of lists recurses
		/// into an element type that is itself accepted. Unity does not serialize nested containers
		/// and would not copy such a field.
		/// </summary>
		static bool Serializable(Type t) =>
			t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || typeof(UnityEventBase).IsAssignableFrom(t)
			|| (t.IsArray && t.GetArrayRank() == 1 && Serializable(t.GetElementType()))
			|| (IsList(t) && Serializable(t.GetGenericArguments()[0])) || UserClass(t);
		static bool UserClass(Type t) => t.IsClass && t.IsSerializable && t.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(t);

		static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
		{
			foreach (var f in Fields(src.GetType())) f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
		{
			switch (v)
			{
				// A null field stays null in the copy. Unity's serializer does not keep null for a
				// field of a serializable class and fills it with a new instance instead.
				case null: return null;
				case Object o: return map.TryGetValue(o, out var c) ? c : o;
				case UnityEventBase ev: return ev.CloneFor(map);
				case Array a when a.Rank == 1:
					var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++) arr.SetValue(CopyValue(a.GetValue(i), map, depth), i);
					return arr;
				case IList l when IsList(v.GetType()):
					var list = (IList)Activator.CreateInstance(v.GetType());
					foreach (var x in l) list.Add(CopyValue(x, map, depth));
					return list;
			}
			var t = v.GetType();
			if (depth < 7 && UserClass(t))
			{
				var copy = Activator.CreateInstance(t, true);
				CopyFields(v, copy, map, depth + 1);
				return copy;
			}
			return v;
		}
	}
}
