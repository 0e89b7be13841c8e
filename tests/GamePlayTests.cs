/*
 * Tests for the game scene's HUD, dialogs, rewards and ads. Scene saves a level and a tutorial
 * flag, builds the scene and plays one tenth-second frame. Tests then read this frame's draws
 * through Drawn, act with Tap and Escape, and check values saved under Global.PASSWORD.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GamePlayTests
{
	static GamePlay Scene (int level = 1, bool tutorialSeen = true)
	{
		Play.NewScene ();
		SecurePlayerPrefs.SetString ("selectedLevel", level + string.Empty, Global.PASSWORD);
		if (tutorialSeen)
			SecurePlayerPrefs.SetString ("showTutorial", "false", Global.PASSWORD);
		GamePlay game = GameScene.Build ();
		Engine.Frame (0.1f);
		return game;
	}

	static string Saved (string key)
	{
		return SecurePlayerPrefs.GetString (key, null, Global.PASSWORD);
	}

	static GUI.Drawn Drawn (string styleOrText)
	{
		// Matches the style, text or texture of this frame's draws and returns the first match, or
		// null when nothing matches.
		return GUI.drawn.FirstOrDefault (d => d.style == styleOrText || d.text == styleOrText || d.texture == styleOrText);
	}

	// Taps the middle of what was drawn in that style, then plays the frame that takes the tap and
	// the one that shows what it did; returns a scene asked for.
	static string Tap (string style)
	{
		Rect r = Drawn (style).rect;
		Engine.Tap (new Vector3 (r.x + r.width / 2, r.y + r.height / 2, 0));
		string scene = Engine.Frame (0.1f);
		Engine.Frame (0.1f);
		return scene;
	}

	static void Escape ()
	{
		Engine.PressKey (KeyCode.Escape);
		Engine.Frame (0.1f);
	}

	[Fact]
	public void TheTutorialShowsOnAFirstStartUntilATap ()
	{
		Scene (1, false);
		Assert.Equal ("tutorial", GUI.drawn [0].texture);
		Assert.False (Global.isGameStart);

		Tap ("tutorial");
		Assert.True (Global.isGameStart);
		Assert.Equal ("false", Saved ("showTutorial"));
		// Engine.Clear, unlike Play.NewScene, leaves saved values in place, so the rebuilt scene
		// reads the saved false and goes straight to the HUD.
		Engine.Clear ();
		GameScene.Build ();
		Engine.Frame (0.1f);
		Assert.Null (Drawn ("tutorial"));
		Assert.NotNull (Drawn ("pause"));
	}

	[Fact]
	public void TheHudShowsTheSavedGunItsAmmoTheScoresAndTheHealth ()
	{
		Play.NewScene ();
		SecurePlayerPrefs.SetString ("selectedGunIndex", "1", Global.PASSWORD);
		GamePlay game = GameScene.Build ();
		// The tutorial flag is saved after Build but before the first frame, and the test still
		// expects the HUD rather than the tutorial.
		SecurePlayerPrefs.SetString ("showTutorial", "false", Global.PASSWORD);
		Global.targetKill = 8;
		Engine.Frame (0.1f);

		Assert.Same (game.gunHanddle.Guns [1], game.gunHanddle.CurrentGun);
		Assert.Equal ((false, true), (game.gunHanddle.Guns [0].gameObject.activeSelf, game.gunHanddle.Guns [1].gameObject.activeSelf));
		Assert.NotNull (Drawn ("m21-gun"));
		Assert.Equal ("50/120", Drawn ("ammo").text);
		Assert.Equal (new [] { "Score: 0", "Best: 0", "Total Hits: 0 / 8", "Head Shots: 0" }, GUI.drawn.Where (d => d.style == "score").Select (d => d.text));

		Global.targetHeadShots = 5;
		Global.playerHealth = 50;
		Global.score = 30;
		Engine.Frame (0.1f);
		Assert.NotNull (Drawn ("Head Shots: 0 / 5"));
		Assert.Equal (0.5f, game.energyBar.ValueF);
		Assert.Equal ("30", Saved ("bestScore"));
	}

	[Fact]
	public void EscapeOrThePauseButtonPausesAndTheDialogResumesRestartsOrGoesToTheMenu ()
	{
		Scene ();
		Escape ();
		Assert.NotNull (Drawn ("Paused"));
		Escape ();
		Assert.Null (Drawn ("Paused"));
		Assert.False (Global.isPause);

		Tap ("pause");
		Tap ("resume");
		Assert.False (Global.isPause);
		Tap ("pause");
		Assert.Equal ("GameScene1", Tap ("restart"));

		Scene ();
		Escape ();
		Assert.Equal ("MenuLoadLevel", Tap ("menu"));
	}

	[Theory]
	[InlineData (false)]
	[InlineData (true)]
	public void RateUsThanksForOneToThreeStarsAndOpensTheStoreForFourToFive (bool levelCleared)
	{
		Scene ();
		StringWriter output = new StringWriter ();
		Console.SetOut (output);
		// Runs once with the level cleared and once paused, checking that the rating choices
		// behave the same over both.
		Global.isSuccess = levelCleared;
		Global.isPause = !levelCleared;
		Engine.Frame (0.1f);

		Tap ("rate us");
		Assert.Equal (new [] { "1 to 3 Stars", "4 to 5 Stars" }, GUI.drawn.Select (d => d.text));
		Tap ("rate 1 to 3");
		// The thanks message is still alone on screen 1.8 s after the tap's frames and gone 0.3 s
		// later.
		Play.Seconds (1.8f);
		Assert.Equal ("Thanks! for feedback.", GUI.drawn.Single ().text);
		Play.Seconds (0.3f);
		Assert.NotNull (Drawn ("rate us"));

		Tap ("rate us");
		Tap ("rate 4 to 5");
		Assert.Contains ("OpenURL " + Global.MarkeetLink, output.ToString ());
	}

	[Fact]
	public void AtNoHealthTheGameOverDialogShowsOverAllAndThePlayerFalls ()
	{
		GamePlay game = Scene (2);
		// Pause and success are both set too, yet only the game-over title and two untitled draws
		// appear.
		Global.isPause = Global.isSuccess = true;
		Global.playerHealth = 0;
		Engine.Frame (0.1f);

		Assert.Equal (new [] { "Game Over", "", "" }, GUI.drawn.Select (d => d.text));
		Assert.False (game.Player);
		Transform body = GameObject.FindObjectsOfType<Transform> ().Single (t => t.name == "deadPlayer");
		Assert.Equal (new Vector3 (5, 0, -5), body.position);
		Assert.DoesNotContain (game.gunHanddle.Guns, g => g.gameObject.activeSelf);
		Assert.Equal ("2", Saved ("totalIntertitialShown"));
	}

	[Theory]
	[InlineData (3, "3", "4", "ACHIVEMENT_1", "GameScene1")]
	[InlineData (8, "12", "12", "ACHIVEMENT_3", "GameScene2")]
	[InlineData (18, "18", "19", "ACHIVEMENT_5", null)]
	public void ClearingALevelUnlocksPaysAndMovesOn (int level, string unlock, string unlocked, string achievement, string nextScene)
	{
		GamePlay game = Scene (level);
		SecurePlayerPrefs.SetString ("unlockLevel", unlock, Global.PASSWORD);
		SecurePlayerPrefs.SetString ("totalGold", "100", Global.PASSWORD);
		// The 30.9 s left count as 30 whole seconds at five points each, plus seven per level:
		// level 3 scores 40 + 150 + 21 = 211.
		game.timer.targetTime = 30.9f;
		Global.gold = 15;
		Global.score = 40;
		Global.isSuccess = true;
		Engine.Frame (0.1f);

		// The saved unlock only rises: 3 becomes 4 and 18 becomes 19, but 12 stays after clearing
		// 8. Gold adds 15 to the saved 100.
		Assert.Equal ((unlocked, "115", "True"), (Saved ("unlockLevel"), Saved ("totalGold"), Saved (achievement)));
		Assert.Equal (40 + 30 * 5 + level * 7, Global.score);
		Assert.Equal (Global.score + string.Empty, Saved ("bestScore"));
		Assert.NotNull (Drawn ("Level Cleared"));
		if (nextScene == null) {
			Assert.Null (Drawn ("resume"));
		} else {
			Assert.Equal (nextScene, Tap ("resume"));
			Assert.Equal (level + 1 + string.Empty, Saved ("selectedLevel"));
		}
	}

	[Fact]
	public void AHitShowsAFadingOverlayForThreeSecondsAndTheVoiceAtMostOnceInFive ()
	{
		GamePlay game = Scene ();
		Play.Seconds (5.1f);

		GamePlay.playerHited ();
		Engine.Frame (0.1f);
		float alpha = Drawn ("hit overlay").alpha;
		Assert.True (game.hitSound.isPlaying);
		Play.Seconds (2.8f);
		Assert.InRange (Drawn ("hit overlay").alpha, 0, alpha - 0.01f);
		GamePlay.playerHited ();
		Engine.Frame (0.1f);
		// A second hit about 2.9 s after the first brings no voice, being within five seconds of
		// it.
		Assert.False (game.hitSound.isPlaying);
		Play.Seconds (3);
		Assert.Null (Drawn ("hit overlay"));
	}

	[Fact]
	public void PausesShowAdsAtTheirPaceAndRetryWhenNoneIsReady ()
	{
		Scene ();
		StringWriter output = new StringWriter ();
		Console.SetOut (output);
		Func<int, string> pauses = n => string.Concat (Enumerable.Range (0, n).Select (i => {
			int before = output.ToString ().Length;
			Escape ();
			Escape ();
			string shown = output.ToString ().Substring (before);
			return shown.Contains ("Google") ? "G" : shown.Contains ("Chartboost interstitial") ? "I" : shown.Contains ("more apps") ? "M" : "-";
		}));

		Assert.Equal ("-GI--I", pauses (6));
		// With auto caching off, the more-apps ad comes only at the sixth pause, and caching it by
		// hand makes the next pause show it at once.
		ChartboostSDK.Chartboost.setAutoCacheAds (false);
		Assert.Equal ("--I--M----", pauses (10));
		ChartboostSDK.Chartboost.cacheMoreApps (ChartboostSDK.CBLocation.Default);
		Assert.Equal ("M", pauses (1));
	}
}
