// Stands in for the Unity engine's player loop: the host's API to load a scene, run frames on a virtual clock,
// queue input, send messages and empty the world; also the lifecycle, Invoke, coroutine and destroy machinery.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal class Invocation
		{
			internal MonoBehaviour owner;
			internal string name;
			internal MethodInfo method;
			internal double due;
			internal float rate;
		}

		const double Eps = 1e-5;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, double>> pendingDestroys = new List<KeyValuePair<Object, double>>();
		static readonly List<KeyCode> pendingKeys = new List<KeyCode>();
		static readonly List<UnityEngine.Touch> pendingTouches = new List<UnityEngine.Touch>();
		static readonly Dictionary<(System.Type, string, int), MethodInfo> methods = new Dictionary<(System.Type, string, int), MethodInfo>();
		internal static int holdAwake;
		static bool inFrame;
		static double fixedTime;

		// Unloads the current scene (all but DontDestroyOnLoad roots), runs build, then every pending Awake in creation order.
		public static void LoadScene(System.Action build)
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.mParent == null && !go.keepOnLoad) DestroyNow(go);
			Time.levelLoad = Time.now;
			holdAwake++;
			try { build(); }
			finally { holdAwake--; }
			foreach (Component c in components.ToArray())
				if (!c.awoken && !c.destroyed && c.gameObject.activeInHierarchy) Awake(c);
		}

		public static void Frame(float delta = 1f / 60)
		{
			inFrame = true;
			try
			{
				Time.frameCount++;
				Time.now += delta;
				Time.deltaTime = delta;
				Input.keys.AddRange(pendingKeys);
				Input.touches.AddRange(pendingTouches);
				if (pendingTouches.Count > 0) Input.mousePosition = pendingTouches[pendingTouches.Count - 1].position;
				pendingKeys.Clear();
				pendingTouches.Clear();

				foreach (Component c in components.ToArray())
					if (!c.started && Runs(c))
					{
						c.started = true;
						if (Lifecycle(c, "Start") is IEnumerator routine && c is MonoBehaviour mb) mb.StartCoroutine(routine);
					}
				// Unlike Unity, which caps catch-up through Time.maximumDeltaTime, nothing limits
				// the FixedUpdate steps here: with fixedDeltaTime 0.02, Frame(1f) runs 50 of them.
				while (fixedTime + Time.fixedDeltaTime <= Time.now + Eps)
				{
					fixedTime += Time.fixedDeltaTime;
					Time.deltaTime = Time.fixedDeltaTime;
					Phase("FixedUpdate");
				}
				Time.deltaTime = delta;
				Phase("Update");
				RunInvokes();
				RunCoroutines();
				Phase("LateUpdate");
				// Unity calls OnGUI several times a frame, with a Layout event before Repaint and
				// one call per input event; here it runs once, with a Repaint event only.
				Event.current = new Event { type = EventType.Repaint };
				Phase("OnGUI");
				Event.current = null;
				foreach (KeyValuePair<Object, double> p in pendingDestroys.ToArray())
					if (p.Value <= Time.now + Eps) { pendingDestroys.Remove(p); DestroyNow(p.Key); }
			}
			finally
			{
				inFrame = false;
				Input.keys.Clear();
				Input.touches.Clear();
				objects.RemoveAll(o => o.destroyed);
				components.RemoveAll(c => c.destroyed);
			}
		}

		// Frames of 1/60 s of virtual time.
		public static void Run(float seconds)
		{
			for (int i = (int)System.Math.Round(seconds * 60); i > 0; i--) Frame(1f / 60);
		}

		public static void KeyDown(KeyCode key) { pendingKeys.Add(key); }
		public static void Touch(float x, float y) { pendingTouches.Add(new UnityEngine.Touch { position = new Vector2(x, y), phase = TouchPhase.Began }); }

		// SendMessage on the first object of that name (inactive ones too); false when there is none.
		public static bool Call(string objectName, string method, params string[] args)
		{
			GameObject go = FindAny(objectName);
			if (go == null) return false;
			Send(go, method, args);
			return true;
		}

		public static GameObject FindAny(string name) { return objects.Find(o => !o.destroyed && o.name == name); }
		public static List<GameObject> AllObjects { get { return objects.FindAll(o => !o.destroyed); } }

		// Destroys everything and resets the clock, input, invokes and coroutines; PlayerPrefs stay.
		public static void Clear()
		{
			foreach (GameObject go in objects.ToArray()) DestroyNow(go);
			objects.Clear();
			components.Clear();
			invokes.Clear();
			coroutines.Clear();
			pendingDestroys.Clear();
			pendingKeys.Clear();
			pendingTouches.Clear();
			Input.keys.Clear();
			Input.touches.Clear();
			Input.mousePosition = Vector3.zero;
			Input.acceleration = Vector3.zero;
			Time.now = Time.levelLoad = fixedTime = 0;
			Time.deltaTime = 0;
			Time.frameCount = 0;
			Event.current = null;
			holdAwake = 0;
			inFrame = false;
			AndroidJavaClass.Reset();
		}

		// ---- machinery used by the engine types ----

		static bool Runs(Component c)
		{
			return !c.destroyed && c.awoken && c.gameObject.activeInHierarchy && (!(c is Behaviour b) || b.enabled);
		}

		static void Phase(string method)
		{
			foreach (Component c in components.ToArray())
				if (c.started && Runs(c)) Lifecycle(c, method);
		}

		internal static void Awake(Component c)
		{
			c.awoken = true;
			Lifecycle(c, "Awake");
		}

		static object Lifecycle(Component c, string method)
		{
			MethodInfo m = FindMethod(c.GetType(), method, 0);
			return m == null ? null : Exec(c, m, null);
		}

		// An exception in a called method is logged and the frame goes on, as in Unity.
		static object Exec(Object target, MethodInfo m, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException); return null; }
		}

		// An instance method of any access declared on the type or a base, with argc parameters.
		static MethodInfo FindMethod(System.Type type, string name, int argc)
		{
			MethodInfo found;
			if (methods.TryGetValue((type, name, argc), out found)) return found;
			for (System.Type t = type; found == null && t != null && t != typeof(Object); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == argc) { found = m; break; }
			return methods[(type, name, argc)] = found;
		}

		// Awakes what became active; stops the coroutines of what became inactive.
		internal static void Refresh(GameObject go)
		{
			// No OnEnable or OnDisable is sent when activity changes, though Unity sends both.
			if (holdAwake == 0 && go.activeInHierarchy) Wake(go);
			foreach (Coroutine co in coroutines)
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) co.done = true;
		}

		static void Wake(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (!c.awoken && !c.destroyed && go.activeInHierarchy) Awake(c);
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeInHierarchy) Wake(child.gameObject);
		}

		// Calls the method on every MonoBehaviour of go; a string argument is converted to the parameter's type.
		internal static void Send(GameObject go, string method, object[] args)
		{
			bool received = false;
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour mb) || c.destroyed) continue;
				MethodInfo m = FindMethod(c.GetType(), method, args.Length) ?? FindMethod(c.GetType(), method, 0);
				if (m == null) continue;
				received = true;
				ParameterInfo[] ps = m.GetParameters();
				object[] values = new object[ps.Length];
				for (int i = 0; i < ps.Length; i++)
					values[i] = args[i] is string s && ps[i].ParameterType != typeof(string)
						? System.Convert.ChangeType(s, ps[i].ParameterType, CultureInfo.InvariantCulture) : args[i];
				if (Exec(c, m, values) is IEnumerator routine) mb.StartCoroutine(routine);
			}
			if (!received) Debug.LogError("SendMessage " + method + " has no receiver!");
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeatRate)
		{
			MethodInfo m = FindMethod(owner.GetType(), method, 0);
			if (m == null) { Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + method + " couldn't be called."); return; }
			invokes.Add(new Invocation { owner = owner, name = method, method = m, due = Time.now + time, rate = repeatRate });
		}

		static void RunInvokes()
		{
			foreach (Invocation inv in invokes.ToArray())
			{
				if (!invokes.Contains(inv)) continue;
				if (inv.owner.destroyed) { invokes.Remove(inv); continue; }
				if (inv.due > Time.now + Eps) continue;
				if (inv.rate > 0) inv.due += inv.rate;
				else invokes.Remove(inv);
				Exec(inv.owner, inv.method, null);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { owner = owner };
			co.stack.Push(routine);
			coroutines.Add(co);
			Step(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine co in coroutines) if (ReferenceEquals(co.owner, owner)) co.done = true;
		}

		// Runs the coroutine to its next yield and notes what it waits for.
		static void Step(Coroutine co)
		{
			while (co.stack.Count > 0)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (System.Exception e) { Debug.LogError(e); break; }
				if (!more) { co.stack.Pop(); continue; }
				object y = top.Current;
				co.nextFrame = Time.frameCount + 1;
				co.resumeAt = 0;
				co.waitFor = null;
				if (y is WWW www) www.WaitDone();
				else if (y is WaitForSeconds w) co.resumeAt = Time.now + w.seconds;
				else if (y is Coroutine other) co.waitFor = other;
				else if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
				return;
			}
			co.done = true;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done) continue;
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
				if (Time.frameCount >= co.nextFrame && Time.now + Eps >= co.resumeAt && (co.waitFor == null || co.waitFor.done)) Step(co);
			}
			coroutines.RemoveAll(co => co.done);
		}

		internal static void Destroy(Object obj, float t)
		{
			if ((object)obj == null) return;
			if (t <= 0 && !inFrame) DestroyNow(obj);
			else pendingDestroys.Add(new KeyValuePair<Object, double>(obj, Time.now + t));
		}

		// Unity refuses to destroy a Transform on its own; a GameObject goes with its children and components.
		internal static void DestroyNow(Object obj)
		{
			// A Transform is skipped silently here, where Unity logs an error.
			if ((object)obj == null || obj.destroyed || obj is Transform) return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				// OnDisable and OnDestroy are never called on these components, unlike Unity,
				// which calls them when an object is destroyed.
				foreach (Component c in go.components) c.destroyed = true;
				if (go.transform.mParent != null) go.transform.mParent.children.Remove(go.transform);
			}
			else if (obj is Component c) c.gameObject.components.Remove(c);
			obj.destroyed = true;
		}
	}
}
