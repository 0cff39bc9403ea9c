// Small working replacement of the iTween library, which no registry serves here: only the four
// members the game calls (PointOnPath, MoveUpdate, Hash, DrawPath), written from their callers.
using System;
using System.Collections;
using UnityEngine;

public static class iTween
{
	/// <summary>The point at percent of a smooth (Catmull-Rom) path through the points: 0 is the first point, 1 the last.</summary>
	public static Vector3 PointOnPath(Transform[] path, float percent)
	{
		if (path.Length == 1)
			return path[0].position;
		int segments = path.Length - 1;
		float t = Mathf.Clamp01(percent) * segments;
		int i = Math.Min((int)t, segments - 1);
		float u = t - i;
		Vector3 a = path[Math.Max(i - 1, 0)].position, b = path[i].position, c = path[i + 1].position, d = path[Math.Min(i + 2, segments)].position;
		return 0.5f * (2 * b + (c - a) * u + (2 * a - 5 * b + 4 * c - d) * (u * u) + (3 * b - a - 3 * c + d) * (u * u * u));
	}

	/// <summary>Eases the object a step toward "position" and turns it to "looktarget" (a Transform or a point).</summary>
	public static void MoveUpdate(GameObject target, Hashtable args)
	{
		Transform t = target.transform;
		if (args["position"] is Vector3 to)
			t.position = Vector3.Lerp(t.position, to, Time.deltaTime * 2);
		if (args["looktarget"] is Transform look)
			t.LookAt(look);
		else if (args["looktarget"] is Vector3 point)
			t.LookAt(point);
	}

	/// <summary>A table from name, value pairs.</summary>
	public static Hashtable Hash(params object[] args)
	{
		var table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	/// <summary>Draws the smooth path as short segments in the colour given.</summary>
	public static void DrawPath(Transform[] path, Color color)
	{
		if (path.Length < 2)
			return;
		Gizmos.color = color;
		int steps = path.Length * 10;
		Vector3 from = PointOnPath(path, 0);
		for (int i = 1; i <= steps; i++)
		{
			Vector3 to = PointOnPath(path, (float)i / steps);
			Gizmos.DrawLine(from, to);
			from = to;
		}
	}
}
