// The host's part: the path scene, where a character follows a smooth path as the train moves,
// and the PathPoint prefab that CreatePoint copies.
using UnityEngine;

public static partial class Scenes
{
	static void Floor(string name, float y, float z, float length)
	{
		// The box's top lies at y: it is centred 1 below with height 2, spans z to z + length and
		// is 400 across, so "Floor" covers z -50 to 250 at height 0.
		Obj(name, null, 0, y - 1, z + length / 2).AddComponent<BoxCollider>().size = new Vector3(400, 2, length);
	}

	public static void Path()
	{
		// Raises the camera from y 2 to 8 and keeps its z of -20.
		MainCamera(-20).transform.position = new Vector3(0, 8, -20);
		GameObject points = Obj("PATH_POINT");
		// Rows are x, z pairs; every point sits at y 2, swinging left and right of x 0 every 50
		// along z.
		float[,] authored = { { 0, 0 }, { 20, 50 }, { 0, 100 }, { -20, 150 }, { 0, 200 } };
		for (int i = 0; i < authored.GetLength(0); i++)
			Obj("Point" + i, points.transform, authored[i, 0], 2, authored[i, 1]);
		points.AddComponent<BlueLine>();
		Floor("Floor", 0, -50, 300);
		Floor("Bridge", 1, 30, 30);

		GameObject character = Obj("Character", null, 0, 0, 0);
		Transform gui = Obj("GUI").transform;
		var move = Obj("Move").AddComponent<Move>();
		move.character = character.transform;
		move.target = Obj("Target", character.transform, 0, 1, 0).transform;
		move.targetPosition = Obj("CameraTarget", character.transform, 0, 6, -15).transform;
		move.speedInfo = Text("Speed", gui, 0.5f, 0.92f).gameObject;
		move.debugInfo = true;
		Lever(gui);
		Obj("CreatePoint").AddComponent<CreatePoint>();
	}

	public static GameObject PathPoint()
	{
		return Obj("PathPoint");
	}
}
