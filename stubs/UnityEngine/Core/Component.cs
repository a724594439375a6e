// Stand-in for Unity 4's UnityEngine.Component and Behaviour (engine stand-in; no Unity here).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } internal set { go = value; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go != null ? go.name : base.name; } set { if (go != null) go.name = value; else base.name = value; } }
		public bool active { get { return go.activeInHierarchy; } set { go.SetActive(value); } }
		public string tag { get { return go.tag; } set { go.tag = value; } }

		// Hooks the frame loop calls on built-in components (see Engine).
		internal virtual void EngineAwake() { }
		internal virtual void EngineFixedUpdate() { }
		internal virtual void EngineUpdate() { }

		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public Component GetComponent(string type) { return go.GetComponent(type); }
		public Component[] GetComponents(Type type) { return go.GetComponents(type); }
		public T[] GetComponents<T>() where T : Component { return go.GetComponents<T>(); }
		public Component GetComponentInChildren(Type type) { return go.GetComponentInChildren(type); }
		public T GetComponentInChildren<T>() where T : Component { return go.GetComponentInChildren<T>(); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return go.GetComponentsInChildren(type, includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component { return go.GetComponentsInChildren<T>(includeInactive); }
		/// <summary>
		/// In this stub, a tag that is not defined simply gives false, unlike Unity, which reports
		/// an error for an undefined tag.
		/// </summary>
		public bool CompareTag(string t) { return go.tag == t; }
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { go.SendMessage(methodName, value, options); }
		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { go.BroadcastMessage(methodName, value, options); }
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			// The options argument is ignored, and nothing is logged when no object receives the
			// message, unlike Unity's default RequireReceiver, which logs an error.
			for (var t = transform; t != null; t = t.parent) Engine.SendMessage(t.gameObject, methodName, value, SendMessageOptions.DontRequireReceiver);
		}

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

		// A copy for Instantiate: the fields are copied as they are, RemapFields points them into the copied tree.
		internal virtual Component CloneFor(GameObject owner)
		{
			var c = (Component)CloneShallow();
			c.go = owner;
			c.OnCloned();
			return c;
		}
		internal virtual void OnCloned() { }
		/// <summary>
		/// Unity carries over and remaps only serialized fields. Here every non-readonly field,
		/// private ones included, is remapped when it holds an Object or an Object array, but
		/// references inside lists are not.
		/// </summary>
		internal void RemapFields(Dictionary<object, object> map)
		{
			for (var t = GetType(); t != null && t != typeof(Object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.Name == "go" || f.IsInitOnly) continue;
					var v = f.GetValue(this);
					if (v is Object && map.TryGetValue(v, out var nv)) f.SetValue(this, nv);
					else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
					{
						var copy = (Array)a.Clone();
						for (int i = 0; i < copy.Length; i++) { var e = copy.GetValue(i); if (e != null && map.TryGetValue(e, out var ne)) copy.SetValue(ne, i); }
						f.SetValue(this, copy);
					}
				}
		}
	}

	public class Behaviour : Component
	{
		bool enabledFlag = true;
		internal bool enabledState;
		public bool enabled
		{
			get { return enabledFlag; }
			set
			{
				if (enabledFlag == value) return;
				enabledFlag = value;
				Engine.EnabledChanged(this);
			}
		}
		public bool isActiveAndEnabled { get { return enabledFlag && go != null && go.activeInHierarchy; } }
	}
}
