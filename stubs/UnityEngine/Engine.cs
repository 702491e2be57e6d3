// Stand-in for the Unity engine's player loop (a plain stand-in, not a rebuilt engine): it wakes the
// scene, runs frames (Start, Update, Invoke, coroutines, trigger contacts of circle colliders) and sends
// the application's messages to the behaviours by name.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> roots = new List<GameObject>();
		static bool awake;
		static float time;
		static List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
		static List<(MonoBehaviour owner, IEnumerator routine, float at)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
		static HashSet<(CircleCollider2D, CircleCollider2D)> touching = new HashSet<(CircleCollider2D, CircleCollider2D)>();
		static Dictionary<(System.Type, string), MethodInfo> methods = new Dictionary<(System.Type, string), MethodInfo>();

		public static bool HasQuit { get; private set; }

		public static void Reset()
		{
			foreach (GameObject go in roots.ToList()) Object.Destroy(go);
			awake = false;
			HasQuit = false;
			time = 0;
			Time.frameCount = 0;
			invokes.Clear();
			routines.Clear();
			touching.Clear();
		}

		// A prefab is an asset: it stays out of the scene and only its clones wake.
		public static void Prefab(GameObject go)
		{
			go.prefab = true;
			roots.Remove(go);
		}

		public static void Wake()
		{
			awake = true;
			foreach (GameObject go in roots.ToList()) WakeTree(go);
		}

		internal static void WakeTree(GameObject go)
		{
			if (!awake || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToList()) Wake(c);
			foreach (Transform child in go.transform) WakeTree(child.gameObject);
		}

		internal static void Wake(Component c)
		{
			if (awake && c is MonoBehaviour b && !b.awoken && c.gameObject.activeInHierarchy)
			{
				b.awoken = true;
				Send(b, "Awake");
			}
		}

		/// <summary>
		/// Trigger contacts are checked last here, after Update, invokes and coroutines, while
		/// Unity runs its physics step and trigger messages before Update.
		/// </summary>
		public static void Step(float deltaTime, bool tap = false, bool back = false)
		{
			Time.deltaTime = deltaTime;
			Time.frameCount++;
			time += deltaTime;
			Input.mouseDown = tap;
			Input.escapeDown = back;
			List<MonoBehaviour> all = Active<MonoBehaviour>();
			foreach (MonoBehaviour b in all)
			{
				if (!b.started && b.gameObject.activeInHierarchy)
				{
					b.started = true;
					Send(b, "Start");
				}
			}
			foreach (MonoBehaviour b in all) if (b.gameObject.activeInHierarchy) Send(b, "Update");
			foreach (var i in invokes.Where(i => i.at <= time).ToList())
			{
				invokes.Remove(i);
				if (i.owner) Send(i.owner, i.method);
			}
			foreach (var r in routines.Where(r => r.at <= time).ToList())
			{
				routines.Remove(r);
				if (r.owner && r.owner.gameObject.activeInHierarchy) StartCoroutine(r.owner, r.routine);
			}
			Contacts();
			Input.mouseDown = Input.escapeDown = false;
		}

		/// <summary>
		/// This stub tests only circle pairs, by the distance between object positions against the
		/// summed radii, needs no Rigidbody2D and sends only OnTriggerEnter2D. Unity needs a
		/// Rigidbody2D and also sends stay and exit messages.
		/// </summary>
		static void Contacts()
		{
			List<CircleCollider2D> colliders = Active<CircleCollider2D>();
			var now = new HashSet<(CircleCollider2D, CircleCollider2D)>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					CircleCollider2D a = colliders[i], b = colliders[j];
					if (Vector3.Distance(a.transform.position, b.transform.position) >= a.radius + b.radius) continue;
					now.Add((a, b));
					if (touching.Contains((a, b))) continue;
					Message(a.gameObject, "OnTriggerEnter2D", b);
					Message(b.gameObject, "OnTriggerEnter2D", a);
				}
			}
			touching = now;
		}

		internal static void Invoke(MonoBehaviour owner, string method, float delay)
		{
			invokes.Add((owner, method, time + delay));
		}

		/// <summary>
		/// Only a WaitForSeconds yield delays a routine here. Any other value, a nested coroutine
		/// included, is due at once, unlike Unity, which waits a frame or for the nested routine to
		/// end.
		/// </summary>
		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext())
				routines.Add((owner, routine, time + (routine.Current is WaitForSeconds w ? w.seconds : 0)));
		}

		public static void Broadcast(string method, params object[] args)
		{
			foreach (MonoBehaviour b in Active<MonoBehaviour>()) Send(b, method, args);
		}

		internal static bool Message(GameObject go, string method, params object[] args)
		{
			bool received = false;
			foreach (Component c in go.components.ToList()) received |= Send(c, method, args);
			return received;
		}

		public static void Quit()
		{
			Broadcast("OnApplicationQuit");
			HasQuit = true;
		}

		static bool Send(Component target, string method, params object[] args)
		{
			System.Type type = target.GetType();
			if (!methods.TryGetValue((type, method), out MethodInfo m))
			{
				for (System.Type t = type; m == null && t != null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
				methods[(type, method)] = m;
			}
			m?.Invoke(target, args);
			return m != null;
		}

		static List<T> Active<T>() where T : Component
		{
			var list = new List<T>();
			foreach (GameObject go in roots.ToList()) Collect(go, list);
			return list;
		}

		static void Collect<T>(GameObject go, List<T> list) where T : Component
		{
			if (!go.activeInHierarchy) return;
			list.AddRange(go.components.OfType<T>().Where(c => !(c is MonoBehaviour b) || b.awoken));
			foreach (Transform child in go.transform) Collect(child.gameObject, list);
		}
	}
}
