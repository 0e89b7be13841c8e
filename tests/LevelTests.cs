using UnityEngine;
using Xunit;

public class LevelTests
{
	static GameObject[] Layout (string name)
	{
		GameObject layout = new GameObject (name);
		layout.SetActive (false);
		return new [] { layout };
	}

	static levelHandler Level (int level, bool withTimer = true)
	{
		Play.NewScene ();
		Global.isGameStart = false;
		SecurePlayerPrefs.SetString ("selectedLevel", level + string.Empty, Global.PASSWORD);
		levelHandler handler = new GameObject ("Level").AddComponent<levelHandler> ();
		handler.Player = Play.Object ("Player", 0, 0, 0);
		handler.PlayerPosition2 = Play.Object ("Position2", 2, 0, 0).transform;
		handler.PlayerPosition3 = Play.Object ("Position3", 3, 0, 0).transform;
		handler.PlayerPosition4 = Play.Object ("Position4", 4, 0, 0).transform;
		handler.PlayerPosition5 = Play.Object ("Position5", 5, 0, 0).transform;
		handler.ObjectsShowInLevel1 = Layout ("Layout1");
		handler.ObjectsShowInLevel2 = Layout ("Layout2");
		handler.ObjectsShowInLevel3 = Layout ("Layout3");
		handler.ObjectsShowInLevel4 = Layout ("Layout4");
		handler.ObjectsShowInLevel5 = Layout ("Layout5");
		handler.ObjectsDestroyInLevel4 = new [] { new GameObject ("Wall") };
		if (withTimer)
			handler.timer = new GameObject ("Timer").AddComponent<Timer> ();
		Engine.Frame (0.1f);
		return handler;
	}

	[Fact]
	public void EachLevelPlacesThePlayerAndShowsItsLayout ()
	{
		levelHandler level = Level (2);
		Assert.Equal ((new Vector3 (2, 0, 0), Quaternion.Euler (0, 50, 0), 1.2f), (level.Player.transform.position, level.Player.transform.rotation, Global.playerHealthDecRatio));
		Assert.Equal ((false, true, false), (level.ObjectsShowInLevel1 [0].activeSelf, level.ObjectsShowInLevel2 [0].activeSelf, level.ObjectsShowInLevel4 [0].activeSelf));

		level = Level (5);
		Assert.Equal ((true, false, Vector3.zero), (level.ObjectsShowInLevel1 [0].activeSelf, level.ObjectsShowInLevel2 [0].activeSelf, level.Player.transform.position));

		level = Level (8);
		Assert.True (level.ObjectsShowInLevel4 [0].activeSelf);
		Assert.False (level.ObjectsDestroyInLevel4 [0]);
		Assert.Equal (new Vector3 (4, 0, 0), level.Player.transform.position);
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
		Assert.Equal (1, timer.targetTime, 3);
		Global.isPause = true;
		Play.Seconds (1);
		Assert.Equal (1, timer.targetTime, 3);
		Global.isPause = false;
		Play.Seconds (1.1f);
		Assert.Equal ((0f, true), (timer.targetTime, Global.isGameOver));
	}
}
