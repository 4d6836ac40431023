// Stands in for the Unity engine: Object, the base of every engine object (a destroyed one compares equal to null).
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		public Object() { }

		static bool Alive(Object o) { return (object)o != null && !o.destroyed; }
		public static implicit operator bool(Object o) { return Alive(o); }
		public static bool operator ==(Object a, Object b) { return Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return base.Equals(o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static void Destroy(Object obj) { EngineHost.Destroy(obj, 0); }
		public static void Destroy(Object obj, float t) { EngineHost.Destroy(obj, t); }
		public static void DestroyImmediate(Object obj) { EngineHost.DestroyNow(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if ((object)go != null) go.keepOnLoad = true;
		}

		// A GameObject is copied with its children and components; fields pointing into the copied hierarchy point
		// to the copies. Awake runs on the copies after every field is set, as in Unity.
		public static Object Instantiate(Object original)
		{
			GameObject go = original as GameObject;
			// A non-GameObject gets only a shallow field copy here, unlike Unity, where
			// instantiating a component clones its whole GameObject and returns the matching
			// component of the clone.
			if ((object)go == null) return (Object)original.MemberwiseClone();
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy;
			EngineHost.holdAwake++;
			try
			{
				copy = CloneTree(go, map);
				foreach (KeyValuePair<Object, Object> kv in map)
					if (kv.Key is Component c && !(c is Transform)) CopyFields(c, (Component)kv.Value, map);
			}
			finally { EngineHost.holdAwake--; }
			copy.name = go.name + "(Clone)";
			copy.transform.localPosition = go.transform.position;
			EngineHost.Refresh(copy);
			return copy;
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject dst = new GameObject(src.name) { tag = src.tag, mActive = src.mActive };
			map[src] = dst;
			map[src.transform] = dst.transform;
			dst.transform.localPosition = src.transform.localPosition;
			dst.transform.localScale = src.transform.localScale;
			dst.transform.localEulerAngles = src.transform.localEulerAngles;
			foreach (Component c in src.components)
				if (!(c is Transform)) map[c] = dst.AddComponent(c.GetType());
			foreach (Transform child in src.transform.children)
			{
				Transform t = CloneTree(child.gameObject, map).transform;
				t.mParent = dst.transform;
				dst.transform.children.Add(t);
			}
			return dst;
		}

		// Copies what Unity serializes: every field but [NonSerialized] ones, which keep their initial values.
		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			if (src is Behaviour b) ((Behaviour)dst).enabled = b.enabled;
			// Private fields are copied here unless marked [NonSerialized], whereas Unity's
			// Instantiate carries private fields over only when they are marked [SerializeField].
			for (System.Type t = src.GetType(); t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsDefined(typeof(System.NonSerializedAttribute), false)) f.SetValue(dst, CopyValue(f.GetValue(src), map));
		}

		static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o) return map.TryGetValue(o, out Object copy) ? copy : o;
			if (v is System.Array a && a.Rank == 1)
			{
				System.Array r = (System.Array)a.Clone();
				for (int i = 0; i < r.Length; i++) r.SetValue(CopyValue(a.GetValue(i), map), i);
				return r;
			}
			if (v is IList l && v.GetType().GetConstructor(System.Type.EmptyTypes) != null)
			{
				IList r = (IList)System.Activator.CreateInstance(v.GetType());
				foreach (object e in l) r.Add(CopyValue(e, map));
				return r;
			}
			return v;
		}
	}
}
