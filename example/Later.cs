using UnityEngine;

public static partial class Scenes
{
	public static void Questions() { MainCamera(); }
	public static void Score() { MainCamera(); }
	public static void Interest() { MainCamera(); }
	public static void Inscription() { MainCamera(); }
	public static void Path() { MainCamera(); }
	public static GameObject PathPoint() { return null; }
}
