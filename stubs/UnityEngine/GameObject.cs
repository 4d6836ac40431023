// Stands in for the Unity engine: GameObject, a node of the scene holding a Transform and other components.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool mActive = true, keepOnLoad;
		public string tag { get; set; } = "Untagged";
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			EngineHost.objects.Add(this);
		}

		public bool active { get { return mActive; } set { SetActive(value); } }
		public bool activeInHierarchy { get { return mActive && (transform.mParent == null || transform.mParent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value) { mActive = value; EngineHost.Refresh(this); }
		public void SetActiveRecursively(bool state) { SetTree(state); EngineHost.Refresh(this); }
		void SetTree(bool state)
		{
			mActive = state;
			foreach (Transform child in transform.children) child.gameObject.SetTree(state);
		}

		public Component AddComponent(System.Type componentType)
		{
			Component c = (Component)System.Activator.CreateInstance(componentType, true);
			c.gameObject = this;
			components.Add(c);
			EngineHost.components.Add(c);
			if (EngineHost.holdAwake == 0 && activeInHierarchy) EngineHost.Awake(c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(System.Type type) { return components.Find(c => type.IsInstanceOfType(c)); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(string type) { return components.Find(c => c.GetType().Name == type); }

		// Searches this object and its children depth first; Unity 4 looks at active objects only.
		public T GetComponentInChildren<T>() where T : Component
		{
			T[] found = GetComponentsInChildren<T>(false);
			return found.Length > 0 ? found[0] : null;
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component
		{
			List<T> list = new List<T>();
			Collect(list, includeInactive);
			return list.ToArray();
		}
		void Collect<T>(List<T> list, bool includeInactive) where T : Component
		{
			if (!includeInactive && !activeInHierarchy) return;
			foreach (Component c in components) if (c is T t) list.Add(t);
			foreach (Transform child in transform.children) child.gameObject.Collect(list, includeInactive);
		}

		/// <summary>
		/// Unity also accepts a path such as "Parent/Child" and walks the hierarchy, while this
		/// stub compares the whole string with object names only.
		/// </summary>
		public static GameObject Find(string name) { return EngineHost.objects.Find(o => !o.destroyed && o.name == name && o.activeInHierarchy); }
		/// <summary>
		/// An undefined tag makes this return null in this stub, where Unity throws a
		/// UnityException.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return EngineHost.objects.Find(o => !o.destroyed && o.tag == tag && o.activeInHierarchy); }
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return EngineHost.objects.FindAll(o => !o.destroyed && o.tag == tag && o.activeInHierarchy).ToArray();
		}

		public void SendMessage(string methodName) { EngineHost.Send(this, methodName, new object[0]); }
		public void SendMessage(string methodName, object value) { EngineHost.Send(this, methodName, new object[] { value }); }
	}
}
