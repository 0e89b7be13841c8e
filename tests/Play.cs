using UnityEngine;
using Xunit;

// Global, PlayerPrefs and the engine clock are static, so tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

static class Play
{
	// An empty scene, no saved values, and Global as a fresh start leaves it.
	public static void NewScene ()
	{
		Engine.Clear ();
		PlayerPrefs.DeleteAll ();
		Global.score = Global.gold = Global.totalKill = Global.headShots = Global.targetKill = Global.targetHeadShots = 0;
		Global.isPause = Global.isGameOver = Global.isSuccess = Global.useTimer = false;
		Global.isGameStart = Global.genObjs = true;
	}

	public static void Seconds (float seconds)
	{
		for (int i = 0; i < System.Math.Round (seconds * 10); i++)
			Engine.Frame (0.1f);
	}

	public static GameObject Object (string name, float x, float y, float z)
	{
		GameObject go = new GameObject (name);
		go.transform.position = new Vector3 (x, y, z);
		return go;
	}

	public static AnimationClip[] Clips (Animation animation, params string[] names)
	{
		return System.Array.ConvertAll (names, n => {
			animation.AddClip (null, n);
			return new AnimationClip { name = n };
		});
	}
}

static class Near
{
	public static void Equal (Vector3 expected, Vector3 actual)
	{
		Assert.True (System.MathF.Abs (expected.x - actual.x) + System.MathF.Abs (expected.y - actual.y) + System.MathF.Abs (expected.z - actual.z) < 0.001f, expected + " != " + actual);
	}
}
