// Stand-in for Unity 4's UnityEngine.Object (engine stand-in; no Unity here): names, clones, destruction, scene queries.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Instantiate deep-copies a GameObject tree and remaps fields that point inside it, but any
	/// other object gets only a memberwise shallow copy. A destroyed object compares equal to null.
	/// </summary>
	public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSave = 4, NotEditable = 8, HideAndDontSave = 13 }

	public class Object
	{
		static int nextId = 1;
		int id = nextId++;
		internal bool destroyed;
		string objectName;
		public virtual string name { get { return objectName; } set { objectName = value; } }
		public HideFlags hideFlags;

		public int GetInstanceID() { return id; }
		public override string ToString() { return (name ?? "") + " (" + GetType().FullName + ")"; }
		public override int GetHashCode() { return id; }
		public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && destroyed); }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		// Instantiate: GameObjects and components copy their whole object tree, fields that point inside the tree point at the copy.
		public static Object Instantiate(Object original)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			var go = original as GameObject;
			var comp = original as Component;
			if (go == null && comp == null)
			{
				var copy = original.CloneShallow();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var root = go ?? comp.gameObject;
			var map = new Dictionary<object, object>();
			var clone = root.CloneTree(null, map);
			clone.name = root.name + "(Clone)";
			foreach (var pair in map.ToList())
				if (pair.Value is Component c) c.RemapFields(map);
			clone.transform.parent = null;
			clone.transform.position = root.transform.position;
			clone.transform.rotation = root.transform.rotation;
			Engine.Activate(clone);
			return go != null ? clone : (Object)map[comp];
		}
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var o = Instantiate(original);
			var t = o is GameObject g ? g.transform : o is Component c ? c.transform : null;
			if (t != null) { t.position = position; t.rotation = rotation; }
			return o;
		}
		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

		internal virtual Object CloneShallow()
		{
			var copy = (Object)MemberwiseClone();
			copy.id = nextId++;
			return copy;
		}

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			Engine.ScheduleDestroy(obj, t);
		}
		public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) obj.DestroyNow(); }
		/// <summary>
		/// allowDestroyingAssets is ignored in this stub, so an asset is destroyed anyway. Unity
		/// refuses to destroy an asset unless this argument is true.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { DestroyImmediate(obj); }
		internal virtual void DestroyNow() { destroyed = true; }
		public static void DontDestroyOnLoad(Object target)
		{
			var go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}

		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
		public static Object[] FindObjectsOfType(Type type)
		{
			var list = new List<Object>();
			foreach (var go in GameObject.all.ToArray())
			{
				if (go.destroyed || go.isAsset || !go.activeInHierarchy) continue;
				if (type.IsAssignableFrom(typeof(GameObject))) list.Add(go);
				foreach (var c in go.components)
					if (!c.destroyed && type.IsInstanceOfType(c)) list.Add(c);
			}
			var result = Array.CreateInstance(type, list.Count);
			for (int i = 0; i < list.Count; i++) result.SetValue(list[i], i);
			return (Object[])result;
		}
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
	}
}
