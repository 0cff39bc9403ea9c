// Plain stand-in of the Unity engine: device input. The host queues the device's events; each frame
// reads one. As on the devices the game was made for, the first touch also drives mouse button 0.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { None, Return, Escape, Space, H, KeypadEnter, RightShift, LeftShift, LeftControl }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		static readonly Queue<Action> events = new Queue<Action>();
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static Touch? touch;
		static Vector3 pointer;
		internal static string typed = "";

		/// <summary>A finger down (Began), moved (Moved) or lifted (Ended) on a coming frame.</summary>
		public static void QueueTouch(TouchPhase phase, Vector2 position)
		{
			events.Enqueue(() =>
			{
				touch = new Touch { phase = phase, position = phase == TouchPhase.Ended && touch.HasValue ? touch.Value.position : position };
				pointer = touch.Value.position;
			});
		}

		/// <summary>Keys going down, or up, on a coming frame.</summary>
		public static void QueueKeys(bool isDown, params KeyCode[] keys)
		{
			events.Enqueue(() =>
			{
				if (isDown)
					held.UnionWith(keys);
				else
					held.ExceptWith(keys);
				(isDown ? down : up).UnionWith(keys);
			});
		}

		/// <summary>Text typed into the focused text field on a coming frame.</summary>
		public static void QueueText(string text) { events.Enqueue(() => typed = text); }

		public static bool Pending { get { return events.Count > 0; } }

		internal static void NextFrame()
		{
			down.Clear();
			up.Clear();
			typed = "";
			if (touch.HasValue)
				touch = touch.Value.phase == TouchPhase.Ended ? null : new Touch { phase = TouchPhase.Stationary, position = touch.Value.position };
			if (events.Count > 0)
				events.Dequeue()();
		}

		public static int touchCount { get { return touch.HasValue ? 1 : 0; } }
		public static Touch GetTouch(int index) { return touch.Value; }
		public static Vector3 mousePosition { get { return pointer; } }

		public static bool GetMouseButton(int button) { return button == 0 && touch.HasValue && touch.Value.phase != TouchPhase.Ended; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && touch?.phase == TouchPhase.Began; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && touch?.phase == TouchPhase.Ended; }

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
	}
}
