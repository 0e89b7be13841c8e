/*
 * Tests for level setup and the countdown. Level builds the game scene for a saved level,
 * optionally without its timer, and returns its levelHandler after one frame. The last test runs a
 * Timer on its own.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
	// The example's game scene, set up for that level; the tutorial holds the clock.
	static levelHandler Level (int level, bool withTimer = true)
	{
		Play.NewScene ();
		SecurePlayerPrefs.SetString ("selectedLevel", level + string.Empty, Global.PASSWORD);
		GameScene.Build ();
		levelHandler handler = GameObject.FindObjectsOfType<levelHandler> ().Single ();
		// Dropping the timer before the first frame lets the second test show that level 12 leaves
		// the timer off without one.
		if (!withTimer)
			handler.timer = null;
		Engine.Frame (0.1f);
		return handler;
	}

	[Fact]
	public void EachLevelPlacesThePlayerAndShowsItsLayout ()
	{
		levelHandler level = Level (2);
		// Level 2 puts the player at its second spawn, turned 50 degrees, and sets the health loss
		// ratio to 1.2.
		Assert.Equal ((level.PlayerPosition2.position, Quaternion.Euler (0, 50, 0), 1.2f), (level.Player.transform.position, level.Player.transform.rotation, Global.playerHealthDecRatio));
		Assert.Equal ((false, true, false), (level.ObjectsShowInLevel1 [0].activeSelf, level.ObjectsShowInLevel2 [0].activeSelf, level.ObjectsShowInLevel4 [0].activeSelf));

		level = Level (5);
		Assert.Equal ((true, false, Vector3.zero), (level.ObjectsShowInLevel1 [0].activeSelf, level.ObjectsShowInLevel2 [0].activeSelf, level.Player.transform.position));

		level = Level (8);
		Assert.True (level.ObjectsShowInLevel4 [0].activeSelf);
		Assert.False (level.ObjectsDestroyInLevel4 [0]);
		Assert.Equal (level.PlayerPosition4.position, level.Player.transform.position);
	}

	[Fact]
	public void TimedLevelsTurnTheTimerOnOnlyWithATimer ()
	{
		levelHandler level = Level (12);
		Assert.True (Global.useTimer);
		Assert.Equal (100, level.timer.targetTime);

		Level (12, false);
		Assert.False (Global.useTimer);

		Global.useTimer = true;
		Level (5);
		Assert.False (Global.useTimer);
	}

	[Fact]
	public void TheTimerCountsDownOnlyWhilePlayedAndEndsTheLevelAtZero ()
	{
		Play.NewScene ();
		Timer timer = new GameObject ("Timer").AddComponent<Timer> ();
		timer.targetTime = 2;
		Global.useTimer = true;

		Play.Seconds (1);
		// The third argument compares to three decimal places.
		Assert.Equal (1, timer.targetTime, 3);
		Global.isPause = true;
		Play.Seconds (1);
		Assert.Equal (1, timer.targetTime, 3);
		Global.isPause = false;
		// The last 1.1 s passes zero, but the time stops at exactly 0 and the game ends.
		Play.Seconds (1.1f);
		Assert.Equal ((0f, true), (timer.targetTime, Global.isGameOver));
	}
}
