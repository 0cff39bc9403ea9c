using UnityEngine;

public static partial class Scenes
{
	public static void Path() { MainCamera(); }
	public static GameObject PathPoint() { return null; }
}
