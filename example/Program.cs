using System;
using UnityEngine;

/// <summary>
/// Plays the game scene from commands on standard input: frames N, key Escape, tap X Y, quit.
/// </summary>
public static class Program
{
	public static void Main (string[] args)
	{
		// What the menu scene, which is not part of this code, would do.
		if (args.Length > 0) {
			SecurePlayerPrefs.SetString ("selectedLevel", args [0], Global.PASSWORD);
			PlayerPrefs.Save ();
		}
		GameScene.Build ();
		string line;
		while ((line = Console.ReadLine ()) != null && line.Trim () != "quit") {
			string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length < 2)
				continue;
			if (words [0] == "key")
				Engine.PressKey (Enum.Parse<KeyCode> (words [1]));
			if (words [0] == "tap")
				Engine.Tap (new Vector3 (float.Parse (words [1]), float.Parse (words [2]), 0));
			for (int i = words [0] == "frames" ? int.Parse (words [1]) : 0; i > 0; i--) {
				string scene = Engine.Frame (1 / 30f);
				if (scene == "MenuLoadLevel") {
					Console.WriteLine ("The menu is not part of this project.");
					return;
				}
				if (scene != null)
					GameScene.Build ();
			}
			foreach (GUI.Drawn drawn in GUI.drawn)
				Console.WriteLine (drawn);
			foreach (EnemyController enemy in GameObject.FindObjectsOfType<EnemyController> ())
				Console.WriteLine ("enemy at " + enemy.transform.position + " playing " + Playing (enemy.GetComponent<Animation> ()));
		}
	}

	static string Playing (Animation animation)
	{
		foreach (AnimationState state in animation)
			if (animation.IsPlaying (state.name))
				return state.name;
		return "nothing";
	}
}
