// Stand-in for Unity's UnityEngine.Object: names, Unity's null rules for destroyed objects,
// Instantiate (a deep copy of a GameObject tree) and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		[NonSerialized] internal bool destroyed;
		[SerializeField] string mName = "";

		public virtual string name { get { return mName; } set { mName = value; } }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b) {
			bool aNull = !a, bNull = !b;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static Object Instantiate(Object original) {
			// Only GameObjects and Components can be copied here; any other Object fails the cast,
			// while Unity also clones assets such as materials.
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(source, null, map);
			copy.name = source.name + "(Clone)";
			foreach (var pair in map) {
				if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
			}
			if (!Engine.building) Engine.Load(copy);
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map) {
			var copy = new GameObject(source.name, false);
			copy.layer = source.layer;
			copy.activeSelfField = source.activeSelfField;
			map[source] = copy;
			foreach (Component c in source.components) {
				Component cc = c is Transform ? copy.transform : (Component)Activator.CreateInstance(c.GetType(), true);
				cc.gameObject = copy;
				if (!(c is Transform)) copy.components.Add(cc);
				map[c] = cc;
			}
			copy.transform.SetParent(parent, false);
			foreach (Transform child in source.transform.children) CloneTree(child.gameObject, copy.transform, map);
			return copy;
		}

		static void CopyFields(object from, object to, Dictionary<Object, Object> map) {
			for (Type t = from.GetType(); t != typeof(Object) && t != typeof(object); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					bool serialized = f.IsPublic || f.IsDefined(typeof(SerializeField), false);
					if (!serialized || f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() != typeof(List<>)) continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
			}
		}

		static object CopyValue(object value, Dictionary<Object, Object> map) {
			if (value == null) return null;
			if (value is Object o) return map.TryGetValue(o, out Object copy) ? copy : o;
			Type t = value.GetType();
			if (value is Array array) {
				Array a = Array.CreateInstance(t.GetElementType(), array.Length);
				for (int i = 0; i < a.Length; i++) a.SetValue(CopyValue(array.GetValue(i), map), i);
				return a;
			}
			if (value is IList list) {
				var l = (IList)Activator.CreateInstance(t);
				foreach (object e in list) l.Add(CopyValue(e, map));
				return l;
			}
			if (t.IsClass && t != typeof(string) && t.IsDefined(typeof(SerializableAttribute), false)) {
				object c = Activator.CreateInstance(t, true);
				CopyFields(value, c, map);
				return c;
			}
			return value;
		}

		public static void Destroy(Object obj) {
			if (obj) Engine.pendingDestroy.Add(obj);
		}

		public static void DestroyImmediate(Object obj) {
			if (!obj) return;
			if (obj is GameObject go) {
				foreach (Transform child in go.transform.children.ToArray()) DestroyImmediate(child.gameObject);
				foreach (Component c in go.components.ToArray()) DestroyImmediate(c);
				go.transform.SetParent(null, false);
				go.transform.destroyed = true;
				Engine.scene.Remove(go);
			} else if (obj is Component c && !(obj is Transform)) {
				if (c.awoken) Engine.Call(c, "OnDestroy");
				c.gameObject.components.Remove(c);
			}
			// A Transform passed on its own is only marked destroyed here, and its object stays in
			// the scene; Unity refuses and logs an error instead.
			obj.destroyed = true;
		}

		public override string ToString() { return name; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }
}
