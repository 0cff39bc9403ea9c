// Plain stand-in of the Unity engine: objects, game objects, components and transforms.
// Written from what the game's scripts call; no rendering, no editor.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;
		internal readonly int id = ++lastId;
		internal bool destroyed;

		public string name { get; set; }

		static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		public static bool operator ==(Object a, Object b) { return Alive(a) ? ReferenceEquals(a, b) : !Alive(b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return Alive(o); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return id; }

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			if (obj)
				Engine.destroyQueue.Add(obj);
		}

		public static Object Instantiate(Object original)
		{
			// Only a GameObject can be cloned here: a Component as original throws
			// InvalidCastException, where Unity clones its object and returns the copied
			// component.
			return Engine.Clone((GameObject)original);
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;

		public string tag { get; set; } = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			Attach(new Transform());
			if (!Engine.asset)
				Engine.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			bool wasActive = activeInHierarchy;
			active = value;
			// Neither OnEnable nor OnDisable is ever sent when activation changes, unlike Unity;
			// only the first Awake of newly active behaviours runs.
			if (!wasActive && activeInHierarchy)
				Engine.AwakeTree(this);
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.type) == null)
					AddComponent(r.type);
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			if (!Engine.building && !Engine.asset && activeInHierarchy)
				Engine.Awake(c);
			return c;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
		}

		/// <summary>Calls the named method, whatever its access, on every behaviour of this object.</summary>
		public void SendMessage(string methodName, SendMessageOptions options)
		{
			bool received = false;
			foreach (var b in components.OfType<MonoBehaviour>().ToArray())
				received |= Engine.Call(b, methodName);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>Only active objects; a name with '/' is a path from a root object.</summary>
		public static GameObject Find(string name)
		{
			string[] parts = name.Split('/');
			foreach (var go in Engine.objects)
			{
				if (go.destroyed || !go.activeInHierarchy || go.name != parts[0])
					continue;
				if (parts.Length == 1)
					return go;
				if (go.transform.parent != null)
					continue;
				Transform t = go.transform;
				for (int i = 1; t != null && i < parts.Length; i++)
					t = t.FindChild(parts[i]);
				if (t != null && t.gameObject.activeInHierarchy)
					return t.gameObject;
			}
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public GUITexture guiTexture { get { return gameObject.guiTexture; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		/// <summary>Runs the coroutine to its first yield at once.</summary>
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Engine.FindMethod(GetType(), methodName, value == null ? 0 : 1);
			var c = new Coroutine { owner = this, name = methodName };
			c.routine = (IEnumerator)m.Invoke(this, value == null ? null : new[] { value });
			Engine.coroutines.Add(c);
			Engine.Step(c);
			return c;
		}

		public void StopCoroutine(string methodName)
		{
			foreach (var c in Engine.coroutines)
				if (c.owner == this && c.name == methodName)
					c.done = true;
		}

		public static void print(object message) { Debug.Log(message); }
	}

	/// <summary>Parent offset and scale apply to positions; the rotation of parents is ignored.</summary>
	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Vector3 eulerAngles { get; set; }

		internal Vector3 lossyScale { get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); } }

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + Vector3.Scale(parent.lossyScale, localPosition); }
			set
			{
				if (parent == null)
				{
					localPosition = value;
					return;
				}
				Vector3 d = value - parent.position, s = parent.lossyScale;
				localPosition = new Vector3(s.x == 0 ? d.x : d.x / s.x, s.y == 0 ? d.y : d.y / s.y, s.z == 0 ? d.z : d.z / s.z);
			}
		}

		/// <summary>Setting the parent keeps the world position.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				SetParent(value);
				position = world;
			}
		}

		internal void SetParent(Transform value)
		{
			if (parentTransform != null)
				parentTransform.children.Remove(this);
			parentTransform = value;
			if (value != null)
				value.children.Add(this);
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		/// <summary>Finds a direct child by name, inactive ones too.</summary>
		public Transform FindChild(string name) { return children.FirstOrDefault(c => c.gameObject.name == name); }

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		public Vector3 forward
		{
			get
			{
				float yaw = eulerAngles.y * Mathf.Deg2Rad, pitch = eulerAngles.x * Mathf.Deg2Rad;
				return new Vector3(MathF.Sin(yaw) * MathF.Cos(pitch), -MathF.Sin(pitch), MathF.Cos(yaw) * MathF.Cos(pitch));
			}
		}

		public Vector3 right
		{
			get
			{
				float yaw = eulerAngles.y * Mathf.Deg2Rad;
				return new Vector3(MathF.Cos(yaw), 0, -MathF.Sin(yaw));
			}
		}

		public Vector3 up { get { return Vector3.Cross(forward, right); } }

		public void LookAt(Transform target) { LookAt(target.position); }

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d.magnitude == 0)
				return;
			float yaw = MathF.Atan2(d.x, d.z) * Mathf.Rad2Deg, pitch = -MathF.Asin(d.y / d.magnitude) * Mathf.Rad2Deg;
			eulerAngles = new Vector3((pitch + 360) % 360, (yaw + 360) % 360, 0);
		}
	}
}
