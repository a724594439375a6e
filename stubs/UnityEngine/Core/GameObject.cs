// Stand-in for Unity 4's UnityEngine.GameObject (engine stand-in; no Unity here): components, activity, tags, lookup by name.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Keeps every GameObject in one static list, and the name, tag and component lookups filter it
	/// for scene objects that are not destroyed and are active in the hierarchy. Tags are plain
	/// strings in this stub and no list of defined tags exists.
	/// </summary>
	public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		internal bool activeFlag = true, keepOnLoad, isAsset;
		public int layer;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, new Type[0]) { }
		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			all.Add(this);
			AddComponent(typeof(Transform));
			foreach (var t in types) AddComponent(t);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return activeFlag; } }
		public bool activeInHierarchy { get { return activeFlag && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public void SetActive(bool value)
		{
			if (activeFlag == value) return;
			bool was = activeInHierarchy;
			activeFlag = value;
			Engine.ActivityChanged(this, was);
		}
		public void SetActiveRecursively(bool state)
		{
			bool was = activeInHierarchy;
			foreach (var t in transform.Tree()) t.gameObject.activeFlag = state;
			Engine.ActivityChanged(this, was);
		}

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			c.EngineAwake();
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (var rt in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
					if (rt != null && GetComponent(rt) == null) AddComponent(rt);
			if (activeInHierarchy) Engine.Activate(this);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(string className) { return AddComponent(Engine.FindType(className)); }

		public Component GetComponent(Type type)
		{
			foreach (var c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(string type) { var t = Engine.FindType(type); return t == null ? null : GetComponent(t); }
		public Component[] GetComponents(Type type) { return components.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray(); }
		public T[] GetComponents<T>() where T : Component { return GetComponents(typeof(T)).Cast<T>().ToArray(); }
		public Component GetComponentInChildren(Type type)
		{
			foreach (var t in transform.Tree())
				if (t.gameObject.activeInHierarchy) { var c = t.gameObject.GetComponent(type); if (c != null) return c; }
			return null;
		}
		public T GetComponentInChildren<T>() where T : Component { return (T)GetComponentInChildren(typeof(T)); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			return transform.Tree().Where(t => includeInactive || t.gameObject.activeInHierarchy).SelectMany(t => t.gameObject.GetComponents(type)).ToArray();
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

		/// <summary>
		/// In this stub an undefined tag simply compares unequal, unlike Unity, which raises an
		/// error for a tag not defined in the tag manager.
		/// </summary>
		public bool CompareTag(string t) { return tag == t; }
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			Engine.SendMessage(this, methodName, value, options);
		}
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			// The options argument is ignored here: every object is sent DontRequireReceiver, so
			// no error ever arises. Unity, given RequireReceiver, reports an error when no
			// component handles the message.
			foreach (var t in transform.Tree().ToList()) if (t.gameObject.activeInHierarchy) Engine.SendMessage(t.gameObject, methodName, value, SendMessageOptions.DontRequireReceiver);
		}

		// Scene objects only: no prefabs (assets), no destroyed or inactive objects.
		internal static IEnumerable<GameObject> Live { get { return all.Where(g => !g.destroyed && !g.isAsset && g.activeInHierarchy); } }
		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				var parts = name.TrimStart('/').Split(new[] { '/' }, 2);
				foreach (var g in Live)
					if (g.transform.parent == null && g.name == parts[0])
					{
						if (parts.Length == 1) return g;
						var t = g.transform.Find(parts[1]);
						if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
					}
				return null;
			}
			return Live.FirstOrDefault(g => g.name == name);
		}
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		/// <summary>
		/// An undefined tag gives null in this stub, unlike Unity, which throws for a tag not
		/// defined in the tag manager.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return Live.FirstOrDefault(g => g.tag == tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Live.Where(g => g.tag == tag).ToArray(); }
		/// <summary>
		/// In this stub Cylinder, Plane and Quad all get a BoxCollider. Unity gives Cylinder a
		/// CapsuleCollider and Plane and Quad a MeshCollider. The MeshFilter is also left without a
		/// mesh here.
		/// </summary>
		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			var g = new GameObject(type.ToString());
			g.AddComponent<MeshFilter>();
			g.AddComponent<MeshRenderer>();
			if (type == PrimitiveType.Sphere) g.AddComponent<SphereCollider>();
			else if (type == PrimitiveType.Capsule) g.AddComponent<CapsuleCollider>();
			else g.AddComponent<BoxCollider>();
			return g;
		}

		internal GameObject CloneTree(Transform parent, Dictionary<object, object> map)
		{
			var g = (GameObject)CloneShallow();
			g.components = new List<Component>();
			g.isAsset = false; g.keepOnLoad = false;
			map[this] = g;
			all.Add(g);
			foreach (var c in components.Where(c => !c.destroyed))
			{
				var cc = c.CloneFor(g);
				map[c] = cc;
				g.components.Add(cc);
			}
			var t = g.transform;
			t.children.Clear();
			t.parentT = null;
			if (parent != null) t.SetParentRaw(parent);
			foreach (var child in transform.children.ToList())
				child.gameObject.CloneTree(t, map);
			return g;
		}

		internal override void DestroyNow()
		{
			if (destroyed) return;
			foreach (var t in transform.Tree().Reverse().ToList())
			{
				var g = t.gameObject;
				if (g.activeInHierarchy) Engine.Deactivate(g, false);
				foreach (var c in g.components.ToList()) Engine.DestroyComponent(c);
				g.destroyed = true;
				all.Remove(g);
			}
			if (transform.parent != null) transform.parent.children.Remove(transform);
		}
	}
}
