// Plain stand-in of the Unity engine: the player loop, scenes, prefabs, coroutines and trigger
// messages. The host registers the scenes in build order and the prefabs, then steps frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>Scenes in build order: name and the code that builds it, as the editor would load it.</summary>
		public static readonly List<KeyValuePair<string, Action>> Scenes = new List<KeyValuePair<string, Action>>();
		/// <summary>Prefabs that Resources.Load finds under "Prefabs/".</summary>
		public static readonly Dictionary<string, Func<GameObject>> Prefabs = new Dictionary<string, Func<GameObject>>();
		public static event Action<string> SceneLoaded;
		public static string SceneName { get; private set; }

		internal static List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static bool building, asset;
		internal static int pendingLoad = -1;
		internal static AsyncOperation pendingAsync;
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		public static IEnumerable<GameObject> Objects { get { return objects.Where(o => !o.destroyed); } }

		internal static int SceneIndex(string name)
		{
			int i = Scenes.FindIndex(s => s.Key == name);
			if (i < 0)
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
			return i;
		}

		public static void Frame()
		{
			Time.frameCount++;
			if (pendingLoad >= 0)
				Load(pendingLoad);
			else if (pendingAsync != null && pendingAsync.allowSceneActivation)
			{
				AsyncOperation op = pendingAsync;
				Load(op.scene);
				op.isDone = true;
			}
			Input.NextFrame();
			foreach (var b in Behaviours())
				if (!b.started && b.enabled)
				{
					b.started = true;
					Call(b, "Start");
				}
			Physics.Step();
			Broadcast("Update");
			foreach (var c in coroutines.ToArray())
				if (!c.owner || !c.owner.gameObject.activeInHierarchy)
					c.done = true;
				else if (!c.done && c.frame != Time.frameCount && Time.time + 1e-4f >= c.resumeAt)
					Step(c);
			coroutines.RemoveAll(c => c.done);
			Broadcast("LateUpdate");
			GUI.BeginFrame();
			Broadcast("OnGUI");
			Gizmos.lines.Clear();
			Broadcast("OnDrawGizmos");
			foreach (var o in destroyQueue.ToArray())
				DestroyNow(o);
			destroyQueue.Clear();
		}

		static void Load(int index)
		{
			pendingLoad = -1;
			pendingAsync = null;
			foreach (var o in objects)
			{
				o.destroyed = true;
				o.components.ForEach(c => c.destroyed = true);
			}
			objects = new List<GameObject>();
			coroutines.Clear();
			destroyQueue.Clear();
			Physics.touching.Clear();
			SceneName = Scenes[index].Key;
			building = true;
			try
			{
				Scenes[index].Value();
			}
			finally
			{
				building = false;
			}
			// The hook fires before any Awake of the new scene's objects, whereas Unity's
			// sceneLoaded callback comes after Awake and OnEnable.
			SceneLoaded?.Invoke(SceneName);
			foreach (var go in objects.ToArray())
				if (go.activeInHierarchy)
					go.components.OfType<MonoBehaviour>().ToList().ForEach(Awake);
		}

		/// <summary>Runs the prefab's builder outside the scene and returns its root.</summary>
		internal static GameObject BuildAsset(string name)
		{
			asset = true;
			try
			{
				return Prefabs[name]();
			}
			finally
			{
				asset = false;
			}
		}

		internal static GameObject Clone(GameObject original)
		{
			var map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(original, null, map);
			foreach (var pair in map)
				if (pair.Key is Component c && !(c is Transform))
					foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
						f.SetValue(pair.Value, Remap(f.GetValue(c), map));
			copy.name = original.name + "(Clone)";
			if (!building && copy.activeInHierarchy)
				AwakeTree(copy);
			return copy;
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(source.name) { tag = source.tag, active = source.active };
			go.transform.SetParent(parent);
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localScale = source.transform.localScale;
			go.transform.eulerAngles = source.transform.eulerAngles;
			map[source] = go;
			map[source.transform] = go.transform;
			foreach (var c in source.components.Skip(1))
			{
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(copy);
				map[c] = copy;
			}
			foreach (Transform child in source.transform)
				CloneTree(child.gameObject, go.transform, map);
			return go;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o && map.TryGetValue(o, out Object mapped))
				return mapped;
			if (value is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
			{
				var copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++)
					copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			return value;
		}

		/// <summary>
		/// No OnDestroy or OnDisable is called here or when Load drops a scene, unlike Unity, which
		/// sends both to the behaviours it destroys.
		/// </summary>
		static void DestroyNow(Object o)
		{
			o.destroyed = true;
			if (o is GameObject go)
			{
				go.transform.SetParent(null);
				foreach (var t in DescendantsAndSelf(go))
				{
					t.destroyed = true;
					t.components.ForEach(c => c.destroyed = true);
					objects.Remove(t);
				}
			}
			else if (o is Component c)
				c.gameObject.components.Remove(c);
		}

		static IEnumerable<GameObject> DescendantsAndSelf(GameObject go)
		{
			yield return go;
			foreach (Transform child in go.transform)
				foreach (var d in DescendantsAndSelf(child.gameObject))
					yield return d;
		}

		internal static void AwakeTree(GameObject go)
		{
			if (building || asset)
				return;
			foreach (var d in DescendantsAndSelf(go).Where(d => d.activeInHierarchy).ToList())
				d.components.OfType<MonoBehaviour>().ToList().ForEach(Awake);
		}

		internal static void Awake(Component c)
		{
			if (c is MonoBehaviour b && !b.awoken)
			{
				b.awoken = true;
				Call(b, "Awake");
			}
		}

		/// <summary>Enabled behaviours of active objects, in creation order, as they are now.</summary>
		internal static List<MonoBehaviour> Behaviours()
		{
			return objects.Where(o => !o.destroyed && o.activeInHierarchy)
				.SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
		}

		/// <summary>Calls the message on each behaviour that has had its Start.</summary>
		static void Broadcast(string message)
		{
			foreach (var b in Behaviours())
				if (b.started && !b.destroyed && b.enabled && b.gameObject.activeInHierarchy)
					Call(b, message);
		}

		internal static MethodInfo FindMethod(Type type, string name, int parameters)
		{
			var key = (type, name, parameters);
			if (!methods.TryGetValue(key, out MethodInfo m))
			{
				for (Type t = type; m == null && t != null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == parameters);
				methods[key] = m;
			}
			return m;
		}

		/// <summary>Calls a message on a behaviour, whatever its access; an exception is logged, as the engine does.</summary>
		internal static bool Call(MonoBehaviour b, string message, params object[] args)
		{
			MethodInfo m = FindMethod(b.GetType(), message, args.Length);
			if (m == null)
				return false;
			try
			{
				m.Invoke(b, args.Length == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
			return true;
		}

		internal static void Step(Coroutine c)
		{
			c.frame = Time.frameCount;
			try
			{
				if (!c.routine.MoveNext())
				{
					c.done = true;
					return;
				}
			}
			catch (Exception e)
			{
				c.done = true;
				Debug.LogError(e);
				return;
			}
			// Any yielded value other than WaitForSeconds resumes on the next frame, so yielding
			// another Coroutine does not wait for it to finish as it would in Unity.
			c.resumeAt = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal string name;
		internal IEnumerator routine;
		internal float resumeAt;
		internal int frame;
		internal bool done;
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
