/*
 * Builds one playable scene out of blank objects and returns its GamePlay. It picks the scene
 * index from the saved level, then creates the player, the GamePlay object with its skin, sounds,
 * guns, bar and timer, the level handler with its points and layouts, and an enemy spawner. Every
 * field is set before the next Engine.Frame runs Awake, OnEnable and Start on these components.
 * The enemy and dead-player objects are made into prefabs and serve only as templates.
 */
using System;
using UnityEngine;

/// <summary>
/// Builds the game scene as GameScene1 and GameScene2 hold it, with blank placeholder art, and
/// sets it up for the level saved as "selectedLevel".
/// </summary>
public static class GameScene
{
	// What GamePlay draws with each of its skin's custom styles.
	static readonly string[] styles = { "tutorial", "score", "bonus", "game over", "resume", "restart", "menu", "pause", "unused 8", "ammo",
		"unused 10", "unused 11", "rate us", "unused 13", "title", "rate 1 to 3", "rate 4 to 5" };

	/// <summary>
	/// Creates every object anew on each call; the host calls it again after Engine.Frame reports a
	/// level load, once Engine.Clear has removed the old objects.
	/// </summary>
	public static GamePlay Build ()
	{
		// The order gives the scene indices, with 0 for the menu and 1 and 2 for the game scenes,
		// which LoadLevel(int) and the index Engine.Frame stores in loadedLevel go by.
		Application.levels = new [] { "MenuLoadLevel", "GameScene1", "GameScene2" };
		// With nothing saved, the default string gives level 1; a saved value that is not a whole
		// number makes int.Parse throw.
		int level = SecurePlayerPrefs.GetInt ("selectedLevel", "1", Global.PASSWORD);
		// Levels 5 to 9 and 14 upward count as GameScene2, the rest as GameScene1: level 7 gives
		// 2, level 12 gives 1, level 14 gives 2.
		Application.loadedLevel = (level >= 5 && level <= 9) || level >= 14 ? 2 : 1;

		GameObject player = new GameObject ("Player");
		player.tag = "Player";
		player.AddComponent<AudioSource> ().clip = new AudioClip { name = "steps", length = 1 };

		GameObject game = new GameObject ("GamePlay");
		GamePlay gamePlay = game.AddComponent<GamePlay> ();
		game.AddComponent<AudioSource> ().clip = new AudioClip { name = "click", length = 0.2f };
		gamePlay.buttonClick = game.GetComponent<AudioSource> ().clip;
		// customStyles[i] is named styles[i], so GUI.Drawn output shows which entry a script drew
		// with.
		gamePlay.guiSkin = new GUISkin { customStyles = Array.ConvertAll (styles, s => new GUIStyle { name = s }) };
		gamePlay.texTutorial = new Texture { name = "tutorial" };
		gamePlay.texHited = new Texture { name = "hit overlay" };
		gamePlay.hitSound = new GameObject ("HitVoice").AddComponent<AudioSource> ();
		gamePlay.hitSound.clip = new AudioClip { name = "hit voice", length = 1 };
		gamePlay.gamePause = "Paused";
		gamePlay.gameOver = "Game Over";
		gamePlay.gameSuccess = "Level Cleared";
		gamePlay.PlayerAudioSource = player.GetComponent<AudioSource> ();
		gamePlay.Player = player;
		// Engine.Prefab takes the object out of the scene, so it never gets Awake or Update and
		// only serves as a template for Instantiate.
		gamePlay.deadPlayer = Engine.Prefab (new GameObject ("deadPlayer"));
		GunHanddle guns = game.AddComponent<GunHanddle> ();
		guns.Guns = new [] { Gun ("m21", 30, 10, 60, 10), Gun ("ak", 20, 30, 90, 30) };
		gamePlay.energyBar = new GameObject ("HealthBar").AddComponent<EnergyBar> ();
		gamePlay.timer = new GameObject ("Timer").AddComponent<Timer> ();

		levelHandler levels = new GameObject ("LevelHandler").AddComponent<levelHandler> ();
		levels.Player = player;
		levels.PlayerPosition2 = Point ("PlayerPosition2", 5, 0, -5);
		levels.PlayerPosition3 = Point ("PlayerPosition3", -5, 0, -5);
		levels.PlayerPosition4 = Point ("PlayerPosition4", 0, 2, -8);
		levels.PlayerPosition5 = Point ("PlayerPosition5", 0, 0, 5);
		levels.ObjectsShowInLevel1 = Layout ("Layout1");
		levels.ObjectsShowInLevel2 = Layout ("Layout2");
		levels.ObjectsShowInLevel3 = Layout ("Layout3");
		levels.ObjectsShowInLevel4 = Layout ("Layout4");
		levels.ObjectsShowInLevel5 = Layout ("Layout5");
		levels.ObjectsDestroyInLevel4 = new [] { new GameObject ("Barrier") };
		levels.timer = gamePlay.timer;

		GeneratePoints spawner = new GameObject ("GeneratePoints").AddComponent<GeneratePoints> ();
		spawner.objId = "soldiers";
		spawner.maxObsAtATime = 3;
		spawner.TotalObjectGen = 10;
		spawner.generateObjects = new [] { Enemy () };
		spawner.walkAnimationList = new [] { new AnimationClip { name = "walk" } };
		spawner.runAnimationList = new [] { new AnimationClip { name = "run" } };
		spawner.objectRoot = new [] { Root (-10), Root (10) };
		return gamePlay;
	}

	static Gun Gun (string name, int ammoPackMax, int bullets, int ammoPack, int clip)
	{
		Gun gun = new GameObject (name).AddComponent<Gun> ();
		gun.AmmoPackMax = ammoPackMax;
		gun.currentBulletsInMagazine = bullets;
		gun.AmmoPack = ammoPack;
		gun.Clip = clip;
		return gun;
	}

	static Transform Point (string name, float x, float y, float z)
	{
		GameObject point = new GameObject (name);
		point.transform.position = new Vector3 (x, y, z);
		return point.transform;
	}

	static GameObject[] Layout (string name)
	{
		GameObject layout = new GameObject (name);
		// Each layout starts inactive, so its components get no Awake and it is not found by tag
		// until something activates it.
		layout.SetActive (false);
		return new [] { layout };
	}

	static GameObject Enemy ()
	{
		GameObject enemy = new GameObject ("Enemy");
		Animation animation = enemy.AddComponent<Animation> ();
		foreach (string clip in new [] { "idle", "walk", "run", "dead", "hit" })
			animation.AddClip (new AnimationClip { name = clip }, clip);
		Status status = enemy.AddComponent<Status> ();
		status.deadAnimations = new [] { new AnimationClip { name = "dead" } };
		status.hitedAnimations = new [] { new AnimationClip { name = "hit" } };
		status.explosionPosition = Point ("Chest", 0, 1.5f, 0);
		// Parenting keeps Chest 1.5 above the enemy as it moves, and Instantiate points each
		// copy's explosionPosition at that copy's own Chest.
		status.explosionPosition.parent = enemy.transform;
		status.deadPartical = Engine.Prefab (new GameObject ("Blood"));
		enemy.AddComponent<EnemyController> ();
		// Disabled before any Awake, so it gets no OnEnable at startup and runs Update only once
		// something enables it.
		enemy.AddComponent<PatrolBehavior> ().enabled = false;
		enemy.AddComponent<Rigidbody> ().freezeRotation = true;
		return Engine.Prefab (enemy);
	}

	static GeneratePoints.ObjectRoot Root (float x)
	{
		// For Root(-10): spawn at (-10, 0, 30), one route (-10, 0, 20) then (-5, 0, 10), the other
		// (-10, 0, 15) then (-15, 0, 10).
		return new GeneratePoints.ObjectRoot {
			generatePoint = Point ("GeneratePoint", x, 0, 30),
			walkPoints = new [] {
				new GeneratePoints.WalkPoints { points = new [] { Point ("Walk", x, 0, 20), Point ("Walk", x + 5, 0, 10) } },
				new GeneratePoints.WalkPoints { points = new [] { Point ("Walk", x, 0, 15), Point ("Walk", x - 5, 0, 10) } } }
		};
	}
}
