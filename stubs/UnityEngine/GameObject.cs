// Stand-in for Unity's GameObject: a named node holding components, with activation and SendMessage.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class GameObject : Object {
		[NonSerialized] internal List<Component> components = new List<Component>();
		[NonSerialized] internal bool inScene;
		internal bool activeSelfField = true;
		public int layer;
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool place) {
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			if (place && !Engine.building) Engine.Load(this);
		}

		public bool activeSelf { get { return activeSelfField; } }
		public bool activeInHierarchy {
			get { return activeSelfField && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Only Awake can follow activation here; Unity also sends OnEnable and OnDisable, which
		/// this stub never calls.
		/// </summary>
		public void SetActive(bool value) {
			activeSelfField = value;
			if (value && inScene) Engine.Awaken(this);
		}

		public T AddComponent<T>() where T : Component {
			T c = (T)Activator.CreateInstance(typeof(T), true);
			c.gameObject = this;
			components.Add(c);
			if (inScene && activeInHierarchy) Engine.Awaken(this);
			return c;
		}

		public T GetComponent<T>() where T : Component {
			foreach (Component c in components) {
				if (c is T t) return t;
			}
			return null;
		}

		/// <summary>
		/// Here an object's own components are returned even when the object is inactive; Unity
		/// returns only components on objects active in the hierarchy.
		/// </summary>
		public T GetComponentInChildren<T>() where T : Component {
			T found = GetComponent<T>();
			foreach (Transform child in transform.children) {
				if (found != null) break;
				if (child.gameObject.activeSelf) found = child.gameObject.GetComponentInChildren<T>();
			}
			return found;
		}

		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		public void SendMessage(string methodName, object value, SendMessageOptions options) {
			bool received = false;
			if (activeInHierarchy) {
				foreach (Component c in components.ToArray()) {
					MethodInfo m = Engine.Find(c.GetType(), methodName);
					if (m == null) continue;
					received = true;
					Engine.Invoke(c, m, m.GetParameters().Length == 1 ? new[] { value } : null);
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver) {
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}
	}
}
