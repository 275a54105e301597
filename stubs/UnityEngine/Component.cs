// Stand-in for Unity's Component, Behaviour and MonoBehaviour: the parts scripts are made of,
// with Invoke timers and coroutines run by the Engine's frame loop.
using System;
using System.Collections;

namespace UnityEngine {
	public class Component : Object {
		[NonSerialized] internal GameObject gameObjectField;
		[NonSerialized] internal bool awoken;

		public GameObject gameObject { get { return gameObjectField; } internal set { gameObjectField = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
	}

	public class Behaviour : Component {
		[SerializeField] bool mEnabled = true;
		[NonSerialized] internal bool started;
		public bool enabled { get { return mEnabled; } set { mEnabled = value; } }
		internal bool isLive { get { return !destroyed && mEnabled && gameObject.inScene && gameObject.activeInHierarchy; } }
	}

	public class Coroutine {
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal object wait;
		internal int frame;
	}

	public class MonoBehaviour : Behaviour {
		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0); }

		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			Engine.timers.Add(new Engine.Timer { owner = this, method = methodName, at = Engine.now + time, rate = repeatRate });
		}

		public void CancelInvoke(string methodName) { Engine.timers.RemoveAll(t => t.owner == this && t.method == methodName); }

		public bool IsInvoking(string methodName) { return Engine.timers.Exists(t => t.owner == this && t.method == methodName); }

		/// <summary>
		/// On an inactive object the routine is dropped here without running; Unity logs an error
		/// and does not start it.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine) {
			var c = new Coroutine { routine = routine, owner = this };
			Engine.coroutines.Add(c);
			Engine.Advance(c);
			return c;
		}
	}
}
