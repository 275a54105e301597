// Stand-in for Unity's Transform: local and world position and scale in a parent tree. Rotation is
// kept as Euler angles and does not move children.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Transform : Component {
		[SerializeField] Vector3 mLocalPosition;
		[SerializeField] Vector3 mLocalScale = Vector3.one;
		[SerializeField] Quaternion mLocalRotation = Quaternion.identity;
		[NonSerialized] Transform mParent;
		[NonSerialized] internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get { return mLocalPosition; } set { mLocalPosition = value; } }
		public Vector3 localScale { get { return mLocalScale; } set { mLocalScale = value; } }
		public Quaternion localRotation { get { return mLocalRotation; } set { mLocalRotation = value; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public Transform parent { get { return mParent; } set { SetParent(value, true); } }

		internal void SetParent(Transform value, bool keepWorld) {
			Vector3 world = position;
			if (mParent != null) mParent.children.Remove(this);
			mParent = value;
			if (value != null) value.children.Add(this);
			// Only the world position is kept; Unity's parent setter also adjusts local scale and
			// rotation to keep the world ones.
			if (keepWorld) position = world;
			if (gameObject.inScene) Engine.Awaken(gameObject);
		}

		Vector3 lossyScale {
			get {
				Vector3 s = mParent == null ? Vector3.one : mParent.lossyScale;
				return new Vector3(s.x * mLocalScale.x, s.y * mLocalScale.y, s.z * mLocalScale.z);
			}
		}

		public Vector3 position {
			get {
				if (mParent == null) return mLocalPosition;
				Vector3 s = mParent.lossyScale;
				Vector3 p = mParent.position;
				return new Vector3(p.x + s.x * mLocalPosition.x, p.y + s.y * mLocalPosition.y, p.z + s.z * mLocalPosition.z);
			}
			set {
				if (mParent == null) { mLocalPosition = value; return; }
				Vector3 s = mParent.lossyScale;
				Vector3 d = value - mParent.position;
				mLocalPosition = new Vector3(Divide(d.x, s.x), Divide(d.y, s.y), Divide(d.z, s.z));
			}
		}

		static float Divide(float a, float b) { return b == 0 ? 0 : a / b; }
	}
}
