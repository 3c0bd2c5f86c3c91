// Stand-in for the Unity engine's runtime: scene loading, the component lifecycle (Awake, OnEnable,
// Start, Update, OnDisable, OnDestroy), Instantiate, deferred Destroy, Invoke, coroutines and fixed
// frames. The player registers the scenes and drives the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Each Frame adds this fixed step to time in this stub, unlike Unity, where deltaTime is
		/// the measured length of the last frame.
		/// </summary>
		public static float deltaTime = 1f / 30f;
		public static float time;
		public static int frameCount;
		public static TextWriter Out = Console.Out;
		public static bool quitRequested;
		public static bool prefabMode;
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static readonly List<Action<float>> frameHooks = new List<Action<float>>();

		internal static List<GameObject> objects = new List<GameObject>();
		static List<Object> destroyQueue = new List<Object>();
		static List<KeyValuePair<float, Action>> timers = new List<KeyValuePair<float, Action>>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static string pendingLevel;
		static bool building;
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		/// <summary>Forgets every object and timer and starts time from zero.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) MarkDestroyed(go);
			objects.Clear(); destroyQueue.Clear(); timers.Clear(); coroutines.Clear();
			time = 0; frameCount = 0; pendingLevel = null; quitRequested = false;
			Input.Clear();
			Social.Reset();
		}

		internal static void Register(GameObject go)
		{
			go.isPrefab = prefabMode;
			if (!prefabMode) objects.Add(go);
		}

		internal static void Added(Component c)
		{
			if (!building && !c.gameObject.isPrefab && c.gameObject.activeInHierarchy) Wake(c);
		}

		static void Wake(Component c)
		{
			if (c.awoken || c.destroyed || !(c is MonoBehaviour)) return;
			c.awoken = true;
			Send(c, "Awake");
			if (((Behaviour)c).enabled && c.gameObject.activeInHierarchy) Send(c, "OnEnable");
		}

		internal static void ActivationChanged(GameObject go, bool nowActive)
		{
			if (building || go.isPrefab) return;
			if (nowActive) WakeEnable(go);
			else Disable(go);
		}

		/// <summary>Wakes the components not yet awake; enables the others again.</summary>
		static void WakeEnable(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
			{
				if (!c.awoken) Wake(c);
				else if (c is MonoBehaviour && ((Behaviour)c).enabled) Send(c, "OnEnable");
			}
			foreach (Transform child in go.transform) WakeEnable(child.gameObject);
		}

		static void Disable(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (c.awoken && c is MonoBehaviour && ((Behaviour)c).enabled) Send(c, "OnDisable");
			foreach (Transform child in go.transform)
				if (child.gameObject.activeSelf) Disable(child.gameObject);
		}

		// ---- messages ----
		static MethodInfo Find(Type type, string name, int args)
		{
			string key = type.FullName + "." + name + "/" + args;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == args) { found = m; break; }
			methods[key] = found;
			return found;
		}

		internal static object Call(Component c, string name, params object[] args)
		{
			MethodInfo m = Find(c.GetType(), name, args.Length);
			// As in Unity, a message method may leave out the message's parameters.
			if (m == null && args.Length > 0) { m = Find(c.GetType(), name, 0); args = null; }
			if (m == null) return null;
			try { return m.Invoke(c, args); }
			catch (TargetInvocationException e)
			{
				Out.WriteLine("EXCEPTION in " + c.GetType().Name + "." + name + ": " + e.InnerException);
				return null;
			}
		}

		public static void Send(Component c, string name, params object[] args)
		{
			if (c is MonoBehaviour) Call(c, name, args);
		}

		/// <summary>Sends a message to every component of every active object.</summary>
		public static void Broadcast(string name, params object[] args)
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.activeInHierarchy)
					foreach (Component c in go.components.ToArray()) Send(c, name, args);
		}

		// ---- instantiate and destroy ----
		internal static Object Instantiate(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>();
			bool wasBuilding = building;
			building = true;
			GameObject clone = CloneTree(source, null, map);
			foreach (object copy in map.Values) if (copy is Component && !(copy is Transform)) Remap(copy, map);
			building = wasBuilding;
			clone.name = source.name + "(Clone)";
			clone.transform.localPosition = source.transform.position;
			if (!building) WakeEnable(clone);
			return original is GameObject ? (Object)clone : (Object)map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(src.name, src.transform is RectTransform);
			go.SetActive(src.activeSelf);
			map[src] = go;
			map[src.transform] = go.transform;
			Transform t = go.transform, s = src.transform;
			if (parent != null) t.SetParent(parent);
			t.localPosition = s.localPosition; t.localScale = s.localScale; t.localRotation = s.localRotation;
			if (s is RectTransform) ((RectTransform)t).sizeDelta = ((RectTransform)s).sizeDelta;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				// Every field is copied shallowly here, serialized or not, so a List on a
				// component is shared with the original's. Unity, by contrast, copies only
				// serialized fields and gives the clone its own lists.
				Component copy = (Component)c.CloneMembers();
				copy.gameObject = go; copy.awoken = false; copy.started = false;
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in s) CloneTree(child.gameObject, t, map);
			return go;
		}

		/// <summary>References into the copied hierarchy point at the copies.</summary>
		static void Remap(object copy, Dictionary<object, object> map)
		{
			for (Type t = copy.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(copy), mapped;
					if (v is Events.UnityEvent) f.SetValue(copy, ((Events.UnityEvent)v).Copy(map));
					else if (v is Object[])
					{
						// Only arrays of objects are remapped. References inside a List still
						// point into the original hierarchy, unlike Unity, which remaps them as
						// well.
						Array a = (Array)((Array)v).Clone();
						for (int i = 0; i < a.Length; i++)
							if (a.GetValue(i) != null && map.TryGetValue(a.GetValue(i), out mapped)) a.SetValue(mapped, i);
						f.SetValue(copy, a);
					}
					else if (v != null && map.TryGetValue(v, out mapped)) f.SetValue(copy, mapped);
				}
		}

		internal static void Destroy(Object obj)
		{
			if (obj != null && !destroyQueue.Contains(obj)) destroyQueue.Add(obj);
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			Component c = obj as Component;
			// An asset such as a texture is only marked destroyed.
			if (go == null && c == null) { obj.destroyed = true; return; }
			if (go == null)
			{
				SendDestroy(c, c.gameObject.activeInHierarchy);
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			CallDestroy(go, go.activeInHierarchy);
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			MarkDestroyed(go);
		}

		static void CallDestroy(GameObject go, bool active)
		{
			active = active && go.activeSelf;
			foreach (Component c in go.components.ToArray()) SendDestroy(c, active);
			foreach (Transform child in go.transform) CallDestroy(child.gameObject, active);
		}

		static void SendDestroy(Component c, bool active)
		{
			if (!c.awoken) return;
			if (active && ((c as Behaviour)?.enabled ?? false)) Send(c, "OnDisable");
			Send(c, "OnDestroy");
		}

		static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			objects.Remove(go);
			foreach (Component c in go.components) c.destroyed = true;
			foreach (Transform child in go.transform) MarkDestroyed(child.gameObject);
		}

		// ---- timers, invokes and coroutines ----
		/// <summary>Runs an action after a delay, at the frame's timer step.</summary>
		public static void After(float seconds, Action action)
		{
			timers.Add(new KeyValuePair<float, Action>(time + seconds, action));
		}

		internal static void Invoke(MonoBehaviour owner, string name, float delay)
		{
			After(delay, () => { if (owner != null) Call(owner, name); });
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			co.steppedFrame = frameCount;
			co.endOfFrame = false;
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { Out.WriteLine("EXCEPTION in coroutine: " + e); more = false; }
			if (!more) { coroutines.Remove(co); return; }
			object y = co.routine.Current;
			if (y is WaitForSeconds) co.waitUntil = time + ((WaitForSeconds)y).seconds;
			// Yielding any other value, a Coroutine included, resumes on the next frame, unlike
			// Unity, which waits for a yielded Coroutine to finish.
			co.endOfFrame = y is WaitForEndOfFrame;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.owner == null || !co.owner.gameObject.activeInHierarchy) { coroutines.Remove(co); continue; }
				if (endOfFrame ? co.endOfFrame : !co.endOfFrame && co.steppedFrame != frameCount && time >= co.waitUntil - 1e-4f) Step(co);
			}
		}

		// ---- scenes and frames ----
		public static void LoadLevel(string name) { pendingLevel = name; }

		/// <summary>Builds a registered scene, wires it, then wakes its components.</summary>
		public static void BuildScene(string name)
		{
			Application.loadedLevelName = name;
			int first = objects.Count;
			building = true;
			try { scenes[name](); }
			finally { building = false; }
			foreach (GameObject go in objects.GetRange(first, objects.Count - first))
				if (go.transform.parent == null) WakeEnable(go);
		}

		public static void Frame()
		{
			frameCount++;
			time += deltaTime;
			Input.BeginFrame();
			Component[] all = AllComponents();
			foreach (Component c in all)
				if (c.awoken && !c.started && !c.destroyed && ((Behaviour)c).isActiveAndEnabled) { c.started = true; Send(c, "Start"); }
			foreach (Component c in all)
				if (c.started && !c.destroyed && ((Behaviour)c).isActiveAndEnabled) Send(c, "Update");
			foreach (Action<float> hook in frameHooks.ToArray()) hook(deltaTime);
			foreach (KeyValuePair<float, Action> timer in timers.ToArray())
				if (time >= timer.Key - 1e-4f) { timers.Remove(timer); timer.Value(); }
			RunCoroutines(false);
			Input.Clear();
			RunCoroutines(true);
			while (destroyQueue.Count > 0)
			{
				Object obj = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				DestroyNow(obj);
			}
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				foreach (GameObject go in objects.ToArray())
					if (go.transform.parent == null && !go.kept && !go.destroyed) DestroyNow(go);
				BuildScene(level);
			}
		}

		static Component[] AllComponents()
		{
			List<Component> all = new List<Component>();
			foreach (GameObject go in objects)
				foreach (Component c in go.components) if (c is MonoBehaviour) all.Add(c);
			return all.ToArray();
		}
	}
}
