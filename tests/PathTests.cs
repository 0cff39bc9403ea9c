/*
 * Checks the path scene, where a character is driven along a smooth path through five authored
 * points, PATH_POINT/Point0 to Point4, while the camera chases it. It also checks the helpers that
 * add path points and draw the path. Positions are matched to iTween.PointOnPath on the ground
 * plane through Flat, so height is ignored.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PathTests
{
	static Transform[] Authored { get { return Enumerable.Range(0, 5).Select(i => Game.Get<Transform>("PATH_POINT/Point" + i)).ToArray(); } }

	[Fact]
	public void CharacterFollowsThePathOnTheFloorFacingAheadAndTheCameraFollows()
	{
		var game = new Game().Do("load path");
		Transform character = Game.Get<Transform>("Character"), cam = Camera.main.transform;
		float far = Vector3.Distance(cam.position, Game.Get<Transform>("Character/CameraTarget").position);
		game.Lever(640).Do("wait 20");
		Assert.True(int.Parse(Game.Get<GUIText>("GUI/Speed").text) > 100);
		// The path parameter is found by sampling 10001 percents and keeping the one nearest the
		// character; a value above 0.05 means the character has left the start.
		float t = Enumerable.Range(0, 10001).Select(i => i / 10000f)
			.OrderBy(p => Vector3.Distance(Flat(iTween.PointOnPath(Authored, p)), Flat(character.position))).First();
		Assert.True(t > 0.05f);
		Assert.True(Vector3.Distance(Flat(iTween.PointOnPath(Authored, t)), Flat(character.position)) < 0.05f);
		Vector3 ahead = iTween.PointOnPath(Authored, t + 0.01f) - character.position;
		// Atan2(x, z) gives the yaw toward a point 1% ahead, zero along +z as in Unity, shifted
		// into 0–360 to match eulerAngles to the nearest degree.
		Assert.Equal((Mathf.Rad2Deg * System.MathF.Atan2(ahead.x, ahead.z) + 360) % 360, character.eulerAngles.y, 0);
		Assert.Equal(0f, character.eulerAngles.x);
		Assert.True(Vector3.Distance(cam.position, Game.Get<Transform>("Character/CameraTarget").position) < far / 2);
		Vector3 look = Game.Get<Transform>("Character/Target").position - cam.position;
		Assert.True(Vector3.Distance(cam.forward, look.normalized) < 0.01f);
	}

	static Vector3 Flat(Vector3 v) { return new Vector3(v.x, 0, v.z); }

	[Fact]
	public void CharacterStandsOnTheFloorBelowItAndFallsBackToIt()
	{
		var game = new Game().Do("load path").Lever(640);
		Transform character = Game.Get<Transform>("Character");
		float highest = 0;
		for (int i = 0; i < 4000 && character.position.z < 90; i++)
		{
			Engine.Frame();
			// The floor is 1 high for z 30 to 60 and 0 elsewhere; the character must never sink
			// below it, must reach exactly 1 and must end back at 0.
			float floor = character.position.z >= 30 && character.position.z <= 60 ? 1 : 0;
			Assert.True(character.position.y >= floor);
			highest = Mathf.Max(highest, character.position.y);
		}
		Assert.Equal(1f, highest);
		Assert.Equal(0f, character.position.y);
	}

	[Fact]
	public void CreatePointAddsThreeHundredPointsAndBlueLineDrawsTheAuthoredPath()
	{
		new Game().Do("load path");
		Transform points = Game.Get<Transform>("PATH_POINT");
		// 5 authored children plus 300 created ones, the first created being the sixth child.
		Assert.Equal(305, points.childCount);
		Assert.Equal("PathPoint", points.GetChild(5).gameObject.name);
		Assert.Equal("(294.2, 0.0, 2428.4)", points.GetChild(5).position.ToString());
		Assert.Equal("(4181.2, 0.0, 6614.4)", points.GetChild(304).position.ToString());
		Assert.Equal(5, Game.Get<BlueLine>("PATH_POINT").pointPathTab.Length);
		Assert.All(Gizmos.lines, l => Assert.Equal(Color.blue, l.color));
		// Vector3.ToString rounds to one decimal, so the last segment's end is compared as text,
		// which absorbs the spline's float error.
		Assert.Equal(Authored[0].position, Gizmos.lines[0].from);
		Assert.Equal(Authored[4].position.ToString(), Gizmos.lines[Gizmos.lines.Count - 1].to.ToString());
	}
}
