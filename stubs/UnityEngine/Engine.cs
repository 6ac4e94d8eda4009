// The host's part of the engine stand-in (not Unity API): the scene, the frame loop, coroutines, Invoke and the error log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static readonly List<Routine> coroutines = new List<Routine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		private static readonly List<string> errors = new List<string>();
		private static int frame;

		internal class Routine : Coroutine
		{
			public MonoBehaviour owner;
			public string methodName;
			public IEnumerator body;
			public int readyFrame;
			public float resumeTime;
			public bool endOfFrame;
			public Routine waitingFor;
			public bool done;
		}

		internal class Invocation
		{
			public MonoBehaviour owner;
			public string methodName;
			public float due;
		}

		/// <summary>Errors logged (Debug.LogError, exceptions in callbacks) since the last Clear.</summary>
		public static IList<string> Errors { get { return errors.AsReadOnly(); } }

		/// <summary>Registers the asset that Resources.Load hands out for a path.</summary>
		public static void AddResource(string path, Object asset) { resources[path] = asset; }

		/// <summary>Empties the scene and resets time and the host's settings.</summary>
		public static void Clear()
		{
			foreach (GameObject go in objects) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
			objects.Clear(); pendingDestroy.Clear(); coroutines.Clear(); invokes.Clear(); resources.Clear(); errors.Clear();
			frame = 0;
			Time.Reset(); Input.Reset(); Application.Reset(); Screen.Reset(); QualitySettings.Reset(); PlayerPrefs.DeleteAll(); Cursor.Reset();
			Physics.Reset(); Shader.Reset();
		}

		/// <summary>Runs frames of deltaTime for the given number of seconds.</summary>
		public static void Run(float seconds, float deltaTime)
		{
			int frames = (int)Math.Round(seconds / deltaTime);
			for (int i = 0; i < frames; i++) Frame(deltaTime);
		}

		/// <summary>Runs one frame: Start, FixedUpdate, Update, coroutines, Invokes, LateUpdate, animation and audio time, end of frame, Destroy.</summary>
		public static void Frame(float deltaTime)
		{
			frame++;
			Time.Advance(deltaTime);
			foreach (MonoBehaviour mb in Live<MonoBehaviour>())
				if (mb.awoken && !mb.started && mb.enabled) { mb.started = true; Message(mb, "Start"); }
			// FixedUpdate is called exactly once per frame here, with the same Time.deltaTime as
			// Update. Unity calls it zero or more times per frame on its own fixed timestep.
			foreach (string message in new[] { "FixedUpdate", "Update" })
				foreach (MonoBehaviour mb in Live<MonoBehaviour>())
					if (mb.started && mb.enabled && !mb.destroyed) Message(mb, message);
			foreach (Routine r in coroutines.ToList())
				if (!Alive(r.owner)) coroutines.Remove(r);
				else if (!r.endOfFrame && r.readyFrame <= frame && Time.time >= r.resumeTime && (r.waitingFor == null || r.waitingFor.done)) Step(r);
			foreach (Invocation i in invokes.Where(i => Time.time >= i.due).OrderBy(i => i.due).ToList())
			{
				invokes.Remove(i);
				if (Alive(i.owner)) Message(i.owner, i.methodName);
			}
			foreach (MonoBehaviour mb in Live<MonoBehaviour>())
				if (mb.started && mb.enabled && !mb.destroyed) Message(mb, "LateUpdate");
			foreach (Animation a in Live<Animation>()) a.Advance(Time.deltaTime);
			foreach (AudioSource a in Live<AudioSource>()) a.Advance(Time.deltaTime);
			foreach (Routine r in coroutines.ToList())
				if (r.endOfFrame) { r.endOfFrame = false; Step(r); }
			DestroyPending();
			Input.EndFrame();
		}

		private static List<T> Live<T>() where T : Component
		{
			return Object.FindObjectsOfType(typeof(T)).Cast<T>().ToList();
		}

		private static bool Alive(MonoBehaviour mb) { return !mb.destroyed && mb.gameObject.inScene && mb.gameObject.activeInHierarchy; }

		private static void DestroyPending()
		{
			while (pendingDestroy.Count > 0)
			{
				Object o = pendingDestroy[0];
				pendingDestroy.RemoveAt(0);
				if (o.destroyed) continue;
				GameObject go = o as GameObject;
				if (go != null)
				{
					foreach (GameObject g in go.Hierarchy().ToList())
					{
						foreach (Component c in g.components.ToList()) DestroyComponent(c);
						g.destroyed = true;
						objects.Remove(g);
					}
					if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				}
				else if (o is Component && !(o is Transform)) { DestroyComponent((Component)o); ((Component)o).gameObject.components.Remove((Component)o); }
				else o.destroyed = true;
			}
		}

		private static void DestroyComponent(Component c)
		{
			if (c is MonoBehaviour && c.awoken) Message((MonoBehaviour)c, "OnDestroy");
			c.destroyed = true;
			coroutines.RemoveAll(r => r.owner == c);
			invokes.RemoveAll(i => i.owner == c);
		}

		internal static MethodInfo FindMethod(Type type, string name, object arg)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo[] found = t.GetMethods(flags).Where(m => m.Name == name && m.GetParameters().Length <= 1).ToArray();
				if (found.Length == 0) continue;
				MethodInfo one = found.FirstOrDefault(m => m.GetParameters().Length == 1 && (arg == null ? !m.GetParameters()[0].ParameterType.IsValueType : m.GetParameters()[0].ParameterType.IsInstanceOfType(arg)));
				MethodInfo none = found.FirstOrDefault(m => m.GetParameters().Length == 0);
				return arg != null ? one ?? none : none ?? one;
			}
			return null;
		}

		internal static void Message(MonoBehaviour mb, string name)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, null);
			if (m != null) Call(mb, m, null);
		}

		internal static void Call(MonoBehaviour mb, MethodInfo m, object arg)
		{
			try
			{
				object result = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg });
				if (result is IEnumerator) StartCoroutine(mb, (IEnumerator)result, m.Name);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			catch (ArgumentException e) { Debug.LogException(e); }
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body, string methodName)
		{
			var r = new Routine { owner = owner, body = body, methodName = methodName };
			coroutines.Add(r);
			Step(r);
			return r;
		}

		private static void Step(Routine r)
		{
			bool more;
			try { more = r.body.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); more = false; }
			if (!more || !coroutines.Contains(r)) { r.done = true; coroutines.Remove(r); return; }
			object y = r.body.Current;
			r.readyFrame = frame + 1;
			r.resumeTime = 0;
			r.waitingFor = null;
			if (y is WaitForSeconds) { r.resumeTime = Time.time + ((WaitForSeconds)y).seconds; r.readyFrame = 0; }
			else if (y is WaitForEndOfFrame) r.endOfFrame = true;
			else if (y is Routine) r.waitingFor = (Routine)y;
			else if (y is IEnumerator) r.waitingFor = (Routine)StartCoroutine(r.owner, (IEnumerator)y, null);
		}

		internal static void LogError(string message) { errors.Add(message); }
	}
}
