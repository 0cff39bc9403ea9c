// Plain stand-in of the Unity engine: box triggers and ray casts against box colliders.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
	}

	public static class Physics
	{
		internal static readonly HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

		static List<BoxCollider> Colliders()
		{
			return Engine.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<BoxCollider>())
				.Where(c => c.enabled && !c.destroyed).ToList();
		}

		/// <summary>OnTriggerEnter on the first overlapping frame, OnTriggerStay after, OnTriggerExit when they part.</summary>
		internal static void Step()
		{
			var all = Colliders();
			var boxes = all.Select(c => (c, min: c.Min, max: c.Max)).ToList();
			var now = new HashSet<(BoxCollider, BoxCollider)>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
				{
					var (a, b) = (boxes[i], boxes[j]);
					// No Rigidbody is needed for trigger messages here, unlike Unity, where at
					// least one of the two objects must have one.
					if ((a.c.isTrigger || b.c.isTrigger) && a.min.x < b.max.x && b.min.x < a.max.x
						&& a.min.y < b.max.y && b.min.y < a.max.y && a.min.z < b.max.z && b.min.z < a.max.z)
						now.Add(a.c.id < b.c.id ? (a.c, b.c) : (b.c, a.c));
				}
			foreach (var pair in now)
				Send(pair, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach (var pair in touching.Where(p => !now.Contains(p)).ToList())
				if (all.Contains(pair.Item1) && all.Contains(pair.Item2))
					Send(pair, "OnTriggerExit");
			touching.Clear();
			touching.UnionWith(now);
		}

		static void Send((BoxCollider a, BoxCollider b) pair, string message)
		{
			foreach (var (self, other) in new[] { (pair.a, pair.b), (pair.b, pair.a) })
				foreach (var b in self.gameObject.components.OfType<MonoBehaviour>().ToList())
					if (b.enabled && !b.destroyed && self.gameObject.activeInHierarchy)
						Engine.Call(b, message, other);
		}

		/// <summary>Hits the nearest box along the ray, within maxDistance.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = float.MaxValue;
			foreach (var c in Colliders())
			{
				float near = 0, far = maxDistance;
				float[] o = { origin.x, origin.y, origin.z }, dir = { d.x, d.y, d.z };
				float[] min = { c.Min.x, c.Min.y, c.Min.z }, max = { c.Max.x, c.Max.y, c.Max.z };
				for (int k = 0; k < 3 && near <= far; k++)
				{
					if (dir[k] == 0)
					{
						if (o[k] < min[k] || o[k] > max[k])
							far = -1;
						continue;
					}
					float t1 = (min[k] - o[k]) / dir[k], t2 = (max[k] - o[k]) / dir[k];
					near = Mathf.Max(near, Mathf.Min(t1, t2));
					far = Mathf.Min(far, Mathf.Max(t1, t2));
				}
				// A ray starting inside a box hits it at distance 0 here, while Unity's Raycast
				// skips colliders that contain the origin.
				if (near <= far && near < best)
				{
					best = near;
					hitInfo = new RaycastHit { point = origin + d * near, distance = near, collider = c };
				}
			}
			return best != float.MaxValue;
		}
	}
}
