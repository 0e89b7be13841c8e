using UnityEngine;

/// <summary>
/// The level's shared state, read and written by every script of the scene.
/// </summary>
public class Global
{
	public static int score;
	public static int gold;
	public static int totalKill;
	public static int headShots;
	public static int targetKill;
	public static int targetHeadShots;

	public static bool isPause;
	public static bool isGameOver;
	public static bool isSuccess;
	public static bool isGameStart;
	public static bool genObjs;
	public static bool useTimer;

	// On a 0–100 scale; GamePlay hands playerHealth / 100 to the bar.
	public static float playerHealth = 100;
	public static float playerHealthDecRatio = 1;

	public static string PASSWORD = "shooter-prefs";
	public static string MarkeetLink = "market://details?id=com.example.shooter";
}
