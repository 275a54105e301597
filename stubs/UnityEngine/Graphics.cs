// Stand-in for Unity's drawing parts: an orthographic Camera, Renderer with per-renderer material
// instances, Material, Shader, textures, Collider, and Animation that sends its clip's events.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Camera : Behaviour {
		public float orthographicSize = 1;
		public int cullingMask = -1;

		float aspect { get { return (float)Screen.width / Screen.height; } }

		/// <summary>
		/// Rotation, viewport and the orthographic flag are ignored: points map as for an unrotated
		/// orthographic camera filling the screen, whereas Unity applies the camera's full view and
		/// projection.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3(((p.x - c.x) / (orthographicSize * aspect) + 1) * 0.5f * Screen.width,
				((p.y - c.y) / orthographicSize + 1) * 0.5f * Screen.height, p.z - c.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * orthographicSize * aspect,
				c.y + (p.y / Screen.height * 2 - 1) * orthographicSize, c.z + p.z);
		}
	}

	public class Shader : Object {
		/// <summary>
		/// Any name gives a new Shader here; Unity's Shader.Find gives null for a shader it does
		/// not have.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Texture : Object { }

	public class Texture2D : Texture {
		public int width, height;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Material : Object {
		public Shader shader;
		public Color color = new Color(1, 1, 1, 1);
		public Texture mainTexture;
		[NonSerialized] internal Renderer owner;
		public Material(Shader shader) { this.shader = shader; }
	}

	public class Renderer : Component {
		[SerializeField] Material[] mMaterials = new Material[0];

		/// <summary>Like Unity, a shared material is copied for this renderer on first use,
		/// named "name (Instance)".</summary>
		public Material[] materials {
			get {
				for (int i = 0; i < mMaterials.Length; i++) {
					Material m = mMaterials[i];
					if (m != null && m.owner != this) {
						mMaterials[i] = new Material(m.shader) { name = m.name + " (Instance)", color = m.color, mainTexture = m.mainTexture, owner = this };
					}
				}
				return (Material[])mMaterials.Clone();
			}
			set { mMaterials = (Material[])value.Clone(); }
		}

		public Material material {
			get { return mMaterials.Length == 0 ? null : materials[0]; }
			set {
				if (mMaterials.Length == 0) mMaterials = new Material[1];
				mMaterials[0] = value;
			}
		}
	}

	public class Collider : Component {
		public bool enabled = true;
	}

	public class AnimationEvent {
		public string functionName;
		public float time;
	}

	public class AnimationClip : Object {
		internal List<AnimationEvent> events = new List<AnimationEvent>();
		public void AddEvent(AnimationEvent e) { events.Add(e); }
	}

	/// <summary>Plays its clip from Start; an event is sent to the object when its time passes.</summary>
	public class Animation : Behaviour {
		public AnimationClip clip;
		[NonSerialized] float playTime;

		void Update() {
			float from = playTime;
			playTime += Time.deltaTime;
			if (clip == null) return;
			foreach (AnimationEvent e in clip.events.ToArray()) {
				if ((from == 0 || e.time > from + 1e-6f) && e.time <= playTime + 1e-6f) gameObject.SendMessage(e.functionName, SendMessageOptions.RequireReceiver);
			}
		}
	}
}
