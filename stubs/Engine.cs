// Stand-in for the engine's player: the frame loop that runs the scripts (Awake, OnEnable, Start,
// Update, OnDisable, Invoke, coroutines, tweens, 2D triggers), deferred destroys, scene loads,
// prefabs and taps. host/ registers the scenes and prefabs and drives it; nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>Each frame advances game time by this step times Time.timeScale.</summary>
		public const float Step = 1f / 30f;
		public static double time;
		public static string scene;
		/// <summary>What happened (scene loads, popups, logs, links, ads, errors), for the host to print.</summary>
		public static readonly List<string> Output = new List<string>();

		internal class Timer { public MonoBehaviour owner; public string method; public double at; }
		class Routine { public MonoBehaviour owner; public IEnumerator body; public double until; public long frame; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		internal static readonly List<Timer> invokes = new List<Timer>();
		internal static int building;
		internal static bool prefab;
		internal static string sceneToLoad;
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
		static long frame;

		public static void Print(string line) => Output.Add(line);

		public static IEnumerable<GameObject> Objects => objects.ToArray();

		public static void AddScene(string name, Action build) => scenes[name] = build;

		/// <summary>Builds a prefab or asset once, outside every scene, for Resources.Load to find.</summary>
		public static void AddResource(string path, Func<Object> build)
		{
			building++;
			prefab = true;
			try { resources[path] = build(); }
			finally { building--; prefab = false; }
		}

		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds / Step); i++) Frame();
		}

		public static void Frame()
		{
			frame++;
			// Every frame gets the same fixed deltaTime here, whereas Unity measures it from the
			// last frame.
			Time.deltaTime = Step * Time.timeScale;
			time += Time.deltaTime;
			Starts();
			foreach (MonoBehaviour behaviour in Behaviours())
				if (behaviour.started && behaviour.enabled && !behaviour.destroyed && behaviour.gameObject.activeInHierarchy)
					Call(behaviour, "Update", null);
			List<Timer> due = invokes.Where(timer => timer.at <= time).OrderBy(timer => timer.at).ToList();
			invokes.RemoveAll(due.Contains);
			foreach (Timer timer in due)
				if (!timer.owner.destroyed) Call(timer.owner, timer.method, null);
			foreach (Routine routine in routines.ToArray())
				if (routine.owner.destroyed) routines.Remove(routine);
				else if (routine.until <= time && routine.frame < frame) Advance(routine);
			DG.Tweening.Tweener.UpdateAll(Time.deltaTime);
			Triggers();
			EndFrame();
		}

		/// <summary>Runs Start on each active behaviour that has not run it: before a frame, a tap or a look at the buttons.</summary>
		static void Starts()
		{
			foreach (MonoBehaviour behaviour in Behaviours())
				if (!behaviour.started && behaviour.enabled)
				{
					behaviour.started = true;
					Call(behaviour, "Start", null);
				}
		}

		static List<MonoBehaviour> Behaviours() =>
			objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<MonoBehaviour>()).Where(b => b.awoken).ToList();

		/// <summary>Destroys what was asked for during the frame, then loads the scene asked for.</summary>
		public static void EndFrame()
		{
			while (toDestroy.Count > 0)
			{
				Object[] batch = toDestroy.ToArray();
				toDestroy.Clear();
				foreach (Object obj in batch) DestroyNow(obj);
			}
			if (sceneToLoad == null) return;
			string name = sceneToLoad;
			sceneToLoad = null;
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent is null && !go.kept) DestroyNow(go);
			int first = objects.Count;
			building++;
			try { scenes[name](); }
			finally { building--; }
			scene = name;
			Print("scene: " + name);
			foreach (GameObject go in objects.Skip(first).ToArray())
				if (go.transform.parent is null && go.active) Activated(go, true);
		}

		/// <summary>Destroys everything, kept objects too, and clears time and pending work.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) DestroyNow(go);
			invokes.Clear();
			routines.Clear();
			toDestroy.Clear();
			touching.Clear();
			DG.Tweening.Tweener.all.Clear();
			Output.Clear();
			sceneToLoad = null;
			time = 0;
			Time.timeScale = 1;
			// Reseeding with 1 makes every run give the same random numbers, whereas Unity seeds
			// its generator differently from run to run.
			Random.generator = new System.Random(1);
		}

		/// <summary>
		/// Buttons that a tap reaches: active, with their collider, if any, enabled, and not beneath a
		/// popup's backing. A backing is an enabled collider that is no button: it takes every tap on
		/// what was made before it, its own children aside.
		/// </summary>
		public static IEnumerable<tk2dUIItem> Buttons()
		{
			Starts();
			List<GameObject> active = objects.Where(go => go.activeInHierarchy).ToList();
			int top = active.FindLastIndex(go => go.GetComponent<tk2dUIItem>() == null && go.GetComponent<BoxCollider>() != null && go.GetComponent<BoxCollider>().enabled);
			return active.Where((go, i) => i >= top || Within(go.transform, active[top].transform))
				.Select(go => go.GetComponent<tk2dUIItem>())
				.Where(item => item != null && (item.GetComponent<BoxCollider>() == null || item.GetComponent<BoxCollider>().enabled)).ToList();
		}

		static bool Within(Transform transform, Transform root) =>
			!(transform is null) && (ReferenceEquals(transform, root) || Within(transform.parent, root));

		/// <summary>Taps the newest reachable button of that name; the tap's frame then runs.</summary>
		public static bool Tap(string name)
		{
			tk2dUIItem item = Buttons().LastOrDefault(button => button.gameObject.name == name);
			if (item is null) return false;
			if (item.target != null)
				foreach (Component component in item.target.components.ToArray())
					if (component is MonoBehaviour behaviour) Call(behaviour, item.message, item);
			Frame();
			return true;
		}

		internal static void Destroy(Object obj)
		{
			if (!(obj is null) && !toDestroy.Contains(obj)) toDestroy.Add(obj);
		}

		/// <summary>
		/// No OnDestroy is ever called here, and a component destroyed on its own gets no
		/// OnDisable, whereas Unity sends OnDisable and then OnDestroy to a behaviour it destroys.
		/// </summary>
		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				if (go.activeInHierarchy) Activated(go, false);
				go.transform.SetParent(null);
				Kill(go);
			}
			else if (obj is Component component)
			{
				component.destroyed = true;
				component.gameObject.components.Remove(component);
			}
			else obj.destroyed = true;
		}

		static void Kill(GameObject go)
		{
			go.destroyed = true;
			objects.Remove(go);
			foreach (Component component in go.components) component.destroyed = true;
			foreach (Transform child in go.transform.children.ToArray()) Kill(child.gameObject);
		}

		internal static Object Instantiate(Object original, Vector3? position)
		{
			if (!(original is GameObject source)) return original.Copy();
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			building++;
			GameObject clone;
			try { clone = CloneTree(source, null, map); }
			finally { building--; }
			foreach (Object copy in map.Values)
				if (copy is Component component && !(copy is Transform)) Remap(component, map);
			if (position.HasValue) clone.transform.position = position.Value;
			if (clone.active) Activated(clone, true);
			return clone;
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name) { tag = source.tag, active = source.active };
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.SetParent(parent);
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localScale = source.transform.localScale;
			go.transform.eulerAngles = source.transform.eulerAngles;
			foreach (Component component in source.components)
				if (!(component is Transform))
				{
					Component copy = (Component)component.Copy();
					go.Attach(copy);
					map[component] = copy;
				}
			foreach (Transform child in source.transform.children) CloneTree(child.gameObject, go.transform, map);
			return go;
		}

		/// <summary>Points the clone's references into the prefab at the clone's own objects, arrays included.</summary>
		static void Remap(Component component, Dictionary<Object, Object> map)
		{
			for (Type type = component.GetType(); type != typeof(Object); type = type.BaseType)
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = field.GetValue(component);
					if (value is Object reference && map.TryGetValue(reference, out Object mapped)) field.SetValue(component, mapped);
					else if (value is Object[] array)
					{
						Array copy = (Array)array.Clone();
						for (int i = 0; i < array.Length; i++)
							if (!(array[i] is null) && map.TryGetValue(array[i], out Object item)) copy.SetValue(item, i);
						field.SetValue(component, copy);
					}
				}
		}

		internal static void Wake(MonoBehaviour behaviour)
		{
			if (behaviour.awoken || !behaviour.gameObject.activeInHierarchy) return;
			behaviour.awoken = true;
			Call(behaviour, "Awake", null);
			if (behaviour.enabled) Call(behaviour, "OnEnable", null);
		}

		/// <summary>An object and its active children became active or inactive.</summary>
		internal static void Activated(GameObject go, bool on)
		{
			foreach (Component component in go.components.ToArray())
			{
				if (!(component is MonoBehaviour behaviour)) continue;
				if (on && !behaviour.awoken) Wake(behaviour);
				else if (on && behaviour.enabled) Call(behaviour, "OnEnable", null);
				else if (!on && behaviour.awoken && behaviour.enabled)
				{
					Call(behaviour, "OnDisable", null);
					routines.RemoveAll(routine => ReferenceEquals(routine.owner, behaviour));
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.active) Activated(child.gameObject, on);
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine routine = new Routine { owner = owner, body = body };
			routines.Add(routine);
			Advance(routine);
		}

		static void Advance(Routine routine)
		{
			routine.frame = frame;
			bool more = false;
			try { more = routine.body.MoveNext(); }
			catch (Exception error) { Report(error, routine.owner, "coroutine"); }
			if (!more) routines.Remove(routine);
			else routine.until = routine.body.Current is WaitForSeconds wait ? time + wait.seconds : time;
		}

		/// <summary>Calls a script's method by name, private ones too, with the argument when it takes one.</summary>
		internal static void Call(MonoBehaviour behaviour, string name, object argument)
		{
			Type type = behaviour.GetType();
			if (!methods.TryGetValue((type, name), out MethodInfo method))
			{
				for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
				methods[(type, name)] = method;
			}
			if (method == null) return;
			try { method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { argument }); }
			catch (TargetInvocationException error) { Report(error.InnerException, behaviour, name); }
		}

		internal static void Report(Exception error, Object where, string what)
		{
			string at = error.StackTrace?.Split('\n')[0].Trim();
			Print("error: " + error.GetType().Name + ": " + error.Message + " in " + where.GetType().Name + "." + what + " " + at);
		}

		/// <summary>Calls OnTriggerEnter2D on both objects when two active colliders come to overlap.</summary>
		static void Triggers()
		{
			List<Collider2D> colliders = objects.Where(go => go.activeInHierarchy).Select(go => go.GetComponent<Collider2D>())
				.Where(c => c != null && c.enabled).ToList();
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider2D a = colliders[i], b = colliders[j];
					Vector3 d = a.transform.position - b.transform.position;
					// Each collider counts as a circle of its radius, and overlap alone fires the
					// call. Unity needs a Rigidbody2D on one side and a trigger collider, and it
					// also sends OnTriggerStay2D and OnTriggerExit2D, which never come here.
					if (d.x * d.x + d.y * d.y > (a.radius + b.radius) * (a.radius + b.radius)) continue;
					now.Add((a, b));
					if (touching.Contains((a, b))) continue;
					foreach (var (to, other) in new[] { (a, b), (b, a) })
						foreach (Component component in to.gameObject.components.ToArray())
							if (component is MonoBehaviour behaviour && !to.destroyed) Call(behaviour, "OnTriggerEnter2D", other);
				}
			touching = now;
		}
	}
}
