// Stand-in for the Unity engine's player loop. Not Unity's API: the example and the tests call it to
// register scene builders, run frames and set the input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Host
	{
		class Routine { public MonoBehaviour owner; public IEnumerator steps; public object wait; public double until; public int frame; }
		class Repeat { public MonoBehaviour owner; public string method; public double next; public float period; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<Repeat> repeats = new List<Repeat>();
		static readonly List<(Object obj, double due)> doomed = new List<(Object, double)>();
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
		static double now;
		static int frame;
		static bool building;
		internal static string levelToLoad;

		public static string scene { get; private set; }
		public static bool quit;
		public static IReadOnlyList<GameObject> Objects { get { return objects; } }
		public static IDictionary<string, object> Prefs { get { return PlayerPrefs.prefs; } }

		public static void Register(string name, Action build)
		{
			scenes[name] = build;
		}

		internal static bool Has(string name)
		{
			return scenes.ContainsKey(name);
		}

		// Every object of the scene goes, the builder makes the new one, then Awake runs on it.
		public static void Load(string name)
		{
			foreach (GameObject o in objects) {
				o.destroyed = true;
			}
			objects.Clear();
			routines.Clear();
			repeats.Clear();
			doomed.Clear();
			touching.Clear();
			scene = name;
			building = true;
			scenes[name]();
			building = false;
			foreach (GameObject o in objects.ToList()) {
				Wake(o);
			}
		}

		public static void Hold(float x, float y)
		{
			Input.mousePosition = new Vector3(x, y, 0f);
			Input.fire1 = true;
		}

		public static void Release()
		{
			Input.fire1 = false;
		}

		public static void Press(KeyCode key)
		{
			Input.down.Add(key);
		}

		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			now += deltaTime;
			frame++;
			List<MonoBehaviour> live = Behaviours();
			foreach (MonoBehaviour b in live.Where(b => !b.started)) {
				b.started = true;
				b.Call("Start");
			}
			Contacts();
			foreach (MonoBehaviour b in Behaviours().Where(b => b.started)) {
				b.Call("Update");
			}
			foreach (Repeat r in repeats.ToList()) {
				if (!r.owner.gameObject) {
					repeats.Remove(r);
				} else if (now >= r.next) {
					r.next += r.period;
					r.owner.Call(r.method);
				}
			}
			foreach (Routine r in routines.ToList()) {
				// Here only a destroyed object ends its routines. Unity also stops them when the
				// object is deactivated or when the behaviour itself is destroyed.
				if (!r.owner.gameObject) {
					routines.Remove(r);
				} else if (r.frame < frame && (r.wait is WaitForSeconds ? now >= r.until : !(r.wait is WWW w) || w.isDone)) {
					Step(r);
				}
			}
			foreach (var d in doomed.Where(d => d.due <= now + 1e-6).ToList()) {
				doomed.Remove(d);
				Kill(d.obj);
			}
			Input.down.Clear();
			if (levelToLoad != null) {
				string name = levelToLoad;
				levelToLoad = null;
				Load(name);
			}
		}

		static List<MonoBehaviour> Behaviours()
		{
			return objects.Where(o => o && o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled && b).ToList();
		}

		// Two enabled 2D colliders whose boxes (position +/- localScale / 2) start to overlap each get
		// OnTriggerEnter2D with the other's collider.
		static void Contacts()
		{
			List<Collider2D> all = objects.Where(o => o && o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();
			HashSet<(Collider2D, Collider2D)> overlapping = new HashSet<(Collider2D, Collider2D)>();
			List<(Collider2D a, Collider2D b)> entered = new List<(Collider2D, Collider2D)>();
			for (int i = 0; i < all.Count; i++) {
				for (int j = i + 1; j < all.Count; j++) {
					Transform a = all[i].transform, b = all[j].transform;
					// The box ignores rotation and the collider's own size and offset, unlike
					// Unity's BoxCollider2D. No Rigidbody2D or trigger flag is needed either,
					// whereas Unity requires both for trigger messages.
					if (Math.Abs(a.position.x - b.position.x) * 2 < a.localScale.x + b.localScale.x
						&& Math.Abs(a.position.y - b.position.y) * 2 < a.localScale.y + b.localScale.y) {
						overlapping.Add((all[i], all[j]));
						if (!touching.Contains((all[i], all[j]))) {
							entered.Add((all[i], all[j]));
						}
					}
				}
			}
			touching = overlapping;
			foreach (var (a, b) in entered) {
				if (a && b) {
					a.gameObject.SendMessage("OnTriggerEnter2D", b);
					// Only the entering message is sent. Unity also sends OnTriggerStay2D and
					// OnTriggerExit2D.
					b.gameObject.SendMessage("OnTriggerEnter2D", a);
				}
			}
		}

		// Awake runs once for each behaviour of an active object, children included.
		internal static void Wake(GameObject g)
		{
			if (building || !g.activeInHierarchy) {
				return;
			}
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList()) {
				b.awoken = true;
				b.Call("Awake");
			}
			foreach (Transform child in g.transform.children.ToList()) {
				Wake(child.gameObject);
			}
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
		{
			Routine r = new Routine { owner = owner, steps = steps };
			routines.Add(r);
			Step(r);
		}

		static void Step(Routine r)
		{
			bool more = false;
			try {
				more = r.steps.MoveNext();
			} catch (Exception e) {
				Console.Error.WriteLine(e);
			}
			if (!more) {
				routines.Remove(r);
				return;
			}
			r.wait = r.steps.Current;
			r.frame = frame;
			if (r.wait is WaitForSeconds w) {
				r.until = now + w.seconds - 1e-6;
			}
		}

		internal static void InvokeRepeating(MonoBehaviour owner, string method, float time, float period)
		{
			repeats.Add(new Repeat { owner = owner, method = method, next = now + time - 1e-6, period = period });
		}

		internal static void Destroy(Object obj, float t)
		{
			doomed.Add((obj, now + t));
		}

		// A destroyed object takes its children with it.
		static void Kill(Object obj)
		{
			if (obj is Component c) {
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			} else if (obj is GameObject g && g) {
				foreach (Transform child in g.transform.children.ToList()) {
					Kill(child.gameObject);
				}
				g.destroyed = true;
				g.transform.parent = null;
				objects.Remove(g);
			}
		}
	}
}
