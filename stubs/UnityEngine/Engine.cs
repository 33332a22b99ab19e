// Stand-in for the Unity engine's player loop; not a Unity API. The host (example/, tests/) registers the scenes,
// loads one through Application.LoadLevel and runs the frames: Start, Update, Invoke and coroutines, triggers, OnGUI, Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		// Every frame is this long in real time; game time moves on by it times Time.timeScale.
		public const float FrameTime = 1f / 30;
		// A box that moves less than this in a frame is swept along its path, so that a bullet cannot skip a soldier
		// between two frames; a longer jump is a teleport.
		const float MaxSweep = 10;

		internal class Timer
		{
			internal MonoBehaviour owner;
			internal string method;
			internal IEnumerator routine;
			internal float at;
			internal Timer(MonoBehaviour owner, string method, IEnumerator routine, float at) { this.owner = owner; this.method = method; this.routine = routine; this.at = at; }
		}

		internal static List<GameObject> scene = new List<GameObject>();
		internal static List<KeyValuePair<GameObject, float>> destroys = new List<KeyValuePair<GameObject, float>>();
		internal static List<Timer> timers = new List<Timer>();
		static Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		// While a scene is built its scripts wait, as in Unity, until the whole scene is there.
		static List<Component> loading;
		static HashSet<Tuple<BoxCollider, BoxCollider>> touching = new HashSet<Tuple<BoxCollider, BoxCollider>>();
		static HashSet<string> labels = new HashSet<string>(), labelsShown = new HashSet<string>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		public static void RegisterScene(int index, Action build) { scenes[index] = build; }

		// A fresh engine: no scene, no saved preferences, time 0 at scale 1.
		public static void Reset()
		{
			Clear();
			PlayerPrefs.DeleteAll();
			Time.time = 0;
			Time.deltaTime = 0;
			Time.timeScale = 1;
			Random.InitState(1);
		}

		static void Clear()
		{
			foreach (GameObject go in scene)
				go.destroyed = true;
			scene.Clear();
			destroys.Clear();
			timers.Clear();
			touching.Clear();
			labelsShown.Clear();
			Input.mouseUp = false;
		}

		internal static void Load(int index)
		{
			Clear();
			loading = new List<Component>();
			scenes[index]();
			List<Component> built = loading;
			loading = null;
			foreach (Component c in built.Where(c => c.gameObject.inScene))
				Wake(c);
			foreach (MonoBehaviour b in Scripts())
				Call(b, "OnLevelWasLoaded", index);
		}

		// Takes the object and its children out of the scene: a prefab, for Instantiate to clone.
		public static void MakePrefab(GameObject go)
		{
			go.inScene = false;
			scene.Remove(go);
			foreach (Transform child in go.transform.children)
				MakePrefab(child.gameObject);
		}

		// One tap on the screen, seen by the next frame.
		public static void Tap() { Input.mouseUp = true; }

		internal static IEnumerable<GameObject> Live() { return scene.Where(g => g.activeInHierarchy); }

		static List<MonoBehaviour> Scripts() { return scene.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList(); }

		static bool Running(MonoBehaviour b) { return !b.gameObject.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

		internal static void Added(Component c)
		{
			if (loading != null)
				loading.Add(c);
			else if (c.gameObject.inScene)
				Wake(c);
		}

		static void Wake(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (ReferenceEquals(b, null))
				return;
			Call(b, "Awake");
			if (b.enabled)
				Call(b, "OnEnable");
		}

		internal static GameObject Clone(GameObject source, List<Component> made)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root = Copy(source, null, map, made);
			foreach (Component c in made)
				Remap(c, map);
			return root;
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map, List<Component> made)
		{
			GameObject go = new GameObject(source.name);
			go.tag = source.tag;
			go.SetActive(source.activeSelf);
			map[source] = go;
			map[source.transform] = go.transform;
			Transform t = go.transform;
			t.parentT = parent;
			if (!ReferenceEquals(parent, null))
				parent.children.Add(t);
			t.localPosition = source.transform.localPosition;
			t.localRotation = source.transform.localRotation;
			t.localScale = source.transform.localScale;
			foreach (Component c in source.components.Where(c => !(c is Transform)))
			{
				Component k = (Component)c.Copy();
				k.gameObject = go;
				go.components.Add(k);
				map[c] = k;
				made.Add(k);
				if (k is MonoBehaviour)
					((MonoBehaviour)k).started = false;
				if (k is BoxCollider)
					((BoxCollider)k).last = null;
			}
			foreach (Transform child in source.transform.children)
				Copy(child.gameObject, t, map, made);
			return go;
		}

		// References of the clone's scripts to parts of the original point at the clone's own parts.
		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t.Assembly != typeof(Engine).Assembly; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(c);
					Object o = v as Object, m;
					Object[] array = v as Object[];
					if (!ReferenceEquals(o, null) && map.TryGetValue(o, out m))
						f.SetValue(c, m);
					else if (array != null && array.Any(e => !ReferenceEquals(e, null) && map.ContainsKey(e)))
					{
						Object[] copy = (Object[])array.Clone();
						for (int i = 0; i < copy.Length; i++)
							if (!ReferenceEquals(copy[i], null) && map.TryGetValue(copy[i], out m))
								copy[i] = m;
						f.SetValue(c, copy);
					}
				}
		}

		public static void Frame()
		{
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			timers.RemoveAll(t => t.owner.gameObject.destroyed);
			List<MonoBehaviour> scripts = Scripts();
			foreach (MonoBehaviour b in scripts.Where(b => Running(b) && !b.started))
			{
				b.started = true;
				Call(b, "Start");
			}
			foreach (MonoBehaviour b in scripts.Where(b => Running(b) && b.started))
				Call(b, "Update");
			foreach (Timer t in timers.Where(t => t.at <= Time.time).ToList())
				if (timers.Remove(t) && !t.owner.gameObject.destroyed)
				{
					if (t.method != null)
						Call(t.owner, t.method);
					else
						Resume(t.owner, t.routine);
				}
			if (Time.deltaTime > 0)
				Physics();
			foreach (MonoBehaviour b in Scripts().Where(Running))
				Call(b, "OnGUI");
			Input.mouseUp = false;
			HashSet<string> shown = labelsShown;
			labelsShown = labels;
			labels = shown;
			labels.Clear();
			foreach (KeyValuePair<GameObject, float> d in destroys.Where(d => d.Value <= Time.time).ToList())
			{
				destroys.Remove(d);
				Kill(d.Key);
			}
		}

		static void Kill(GameObject go)
		{
			if (go.destroyed)
				return;
			go.destroyed = true;
			scene.Remove(go);
			foreach (Transform child in go.transform.children.ToList())
				Kill(child.gameObject);
		}

		internal static void Resume(MonoBehaviour owner, IEnumerator routine)
		{
			Guard(() =>
			{
				if (routine.MoveNext())
				{
					WaitForSeconds wait = routine.Current as WaitForSeconds;
					timers.Add(new Timer(owner, null, routine, Time.time + (wait != null ? wait.seconds : 0)));
				}
			});
		}

		// The first frame two enabled boxes overlap, OnTriggerEnter goes to the scripts of both.
		static void Physics()
		{
			List<BoxCollider> boxes = Live().SelectMany(g => g.components).OfType<BoxCollider>().Where(c => c.enabled).ToList();
			Vector3[] lo = new Vector3[boxes.Count], hi = new Vector3[boxes.Count];
			for (int i = 0; i < boxes.Count; i++)
			{
				Vector3 p = boxes[i].transform.position, h = boxes[i].size / 2;
				h = new Vector3(Math.Abs(h.x), Math.Abs(h.y), Math.Abs(h.z));
				Vector3 from = boxes[i].last.HasValue && Vector3.Distance(boxes[i].last.Value, p) < MaxSweep ? boxes[i].last.Value : p;
				lo[i] = new Vector3(Math.Min(p.x, from.x), Math.Min(p.y, from.y), Math.Min(p.z, from.z)) - h;
				hi[i] = new Vector3(Math.Max(p.x, from.x), Math.Max(p.y, from.y), Math.Max(p.z, from.z)) + h;
				boxes[i].last = p;
			}
			HashSet<Tuple<BoxCollider, BoxCollider>> now = new HashSet<Tuple<BoxCollider, BoxCollider>>();
			List<Tuple<BoxCollider, BoxCollider>> entered = new List<Tuple<BoxCollider, BoxCollider>>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
					if (lo[i].x <= hi[j].x && lo[j].x <= hi[i].x && lo[i].y <= hi[j].y && lo[j].y <= hi[i].y && lo[i].z <= hi[j].z && lo[j].z <= hi[i].z)
					{
						Tuple<BoxCollider, BoxCollider> pair = Tuple.Create(boxes[i], boxes[j]);
						now.Add(pair);
						if (!touching.Contains(pair))
							entered.Add(pair);
					}
			touching = now;
			foreach (Tuple<BoxCollider, BoxCollider> pair in entered)
			{
				Trigger(pair.Item1, pair.Item2);
				Trigger(pair.Item2, pair.Item1);
			}
		}

		static void Trigger(BoxCollider self, BoxCollider other)
		{
			if (!self.enabled || !other.enabled || self.gameObject.destroyed || other.gameObject.destroyed)
				return;
			foreach (MonoBehaviour b in self.gameObject.components.OfType<MonoBehaviour>().Where(Running).ToList())
				Call(b, "OnTriggerEnter", other);
		}

		// GUI.Label: the text is written out once, the frame it appears on the screen.
		internal static void Show(string text)
		{
			if (labels.Add(text) && !labelsShown.Contains(text))
				Console.WriteLine(text);
		}

		// Calls the script's method of that name, public or not, when it takes these arguments.
		internal static void Call(MonoBehaviour b, string name, params object[] args)
		{
			MethodInfo m = Method(b.GetType(), name, args.Length);
			if (m != null && m.GetParameters().Length == args.Length)
				Guard(() => m.Invoke(b, args));
		}

		// SendMessage: to every script of the object, with the value or, where the method takes none, without it.
		internal static void Send(GameObject go, string name, bool hasValue, object value)
		{
			bool received = false;
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
			{
				MethodInfo m = Method(b.GetType(), name, hasValue ? 1 : 0);
				if (m == null)
					continue;
				received = true;
				ParameterInfo[] ps = m.GetParameters();
				object arg = ps.Length == 1 && value is IConvertible && ps[0].ParameterType.IsPrimitive ? Convert.ChangeType(value, ps[0].ParameterType) : value;
				Guard(() => m.Invoke(b, ps.Length == 1 ? new[] { arg } : null));
			}
			if (!received)
				Debug.Log("SendMessage " + name + " has no receiver!");
		}

		static MethodInfo Method(Type type, string name, int args)
		{
			string key = type.FullName + "." + name + "/" + args;
			MethodInfo found;
			if (!methods.TryGetValue(key, out found))
			{
				List<MethodInfo> all = new List<MethodInfo>();
				for (Type t = type; t.Assembly != typeof(Engine).Assembly; t = t.BaseType)
					all.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(m => m.Name == name && m.GetParameters().Length <= 1));
				found = all.FirstOrDefault(m => m.GetParameters().Length == args) ?? all.FirstOrDefault();
				methods[key] = found;
			}
			return found;
		}

		// As in Unity, an exception in a script is logged and the frame goes on.
		static void Guard(Action a)
		{
			try
			{
				a();
			}
			catch (Exception e)
			{
				Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
				Console.WriteLine(inner.GetType().Name + ": " + inner.Message + "\n" + inner.StackTrace?.Split('\n')[0]);
			}
		}
	}
}
