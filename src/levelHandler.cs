/*
 * Sets up the scene for the level number read from SecurePlayerPrefs, in a single pass during
 * Awake. The number picks one branch, which may move Player to a spawn transform with a fixed yaw,
 * activates one of five per-level object arrays, and sometimes sets Global.playerHealthDecRatio or
 * destroys extra objects. Levels 1 to 9 use the five layouts without a countdown. Levels 10 to 18
 * use similar layouts with timer.targetTime set to 75, 90 or 100. Any number outside 1 to 18 only
 * clears Global.useTimer.
 */
using UnityEngine;
using UnityEngine.UI;

public class levelHandler : MonoBehaviour
{
	/// <summary>
	/// Spawn points for layouts 2 to 5. Branches that use layout 1 never move Player, so it stays
	/// where the scene placed it.
	/// </summary>
	public Transform PlayerPosition2;
	public Transform PlayerPosition3;
	public Transform PlayerPosition4;
	public Transform PlayerPosition5;
	public GameObject Player;
	/// <summary>
	/// These arrays are only ever activated here, never deactivated, so anything in them that is
	/// already active stays active in every level.
	/// </summary>
	public GameObject[] ObjectsShowInLevel1;
	public GameObject[] ObjectsShowInLevel2;
	public GameObject[] ObjectsShowInLevel3;
	public GameObject[] ObjectsShowInLevel4;
	/// <summary>
	/// Destroyed only in levels 8 and 17. Unity's Destroy takes effect at the end of the frame, not
	/// immediately.
	/// </summary>
	public GameObject[] ObjectsDestroyInLevel4;
	public GameObject[] ObjectsShowInLevel5;
	/// <summary>
	/// Optional. When unassigned, the timed levels run with Global.useTimer left false and no
	/// targetTime set.
	/// </summary>
	public Timer timer;

	/// <summary>
	/// Overwritten first thing in Awake, so the initializer of 1 matters only before that.
	/// </summary>
	private int selectedLevel = 1;

	public string playerTag = "Player";

	void Awake ()
	{
		// Get selected level
		selectedLevel = SecurePlayerPrefs.GetInt("selectedLevel", "1", Global.PASSWORD);

		// Reset before branching so that a true value left in the static Global by an earlier
		// timed level does not carry into an untimed one.
		Global.useTimer = false;

		// If level is 1
		if(selectedLevel == 1)
		{
			// Only levels 1, 2, 3 and 7 assign this ratio. Every other level keeps whatever value
			// Global already holds.
			Global.playerHealthDecRatio = 0.4f;
			if(ObjectsShowInLevel1 != null)
			{
				foreach(GameObject g in ObjectsShowInLevel1)
				{
					g.SetActive(true);
				}
			}

		}
		else if(selectedLevel == 2)
		{
			Global.playerHealthDecRatio = 1.2f;
			// Copies only the spawn point's position. The facing comes from the Euler angle below,
			// a yaw of 50 degrees about the Y axis.
			Player.transform.position = PlayerPosition2.transform.position;
			Player.transform.rotation = Quaternion.Euler(0, 50, 0);

			if(ObjectsShowInLevel2 != null)
			{
				foreach(GameObject g in ObjectsShowInLevel2)
				{
					g.SetActive(true);
				}
			}
		}
		else if(selectedLevel == 3)
		{
			Global.playerHealthDecRatio = 2.1f;
			Player.transform.position = PlayerPosition3.transform.position;
			Player.transform.rotation = Quaternion.Euler(0, 10, 0);

			if(ObjectsShowInLevel3 != null)
			{
				foreach(GameObject g in ObjectsShowInLevel3)
				{
					g.SetActive(true);
				}
			}
		}
		else if(selectedLevel == 4)
		{
			Player.transform.position = PlayerPosition4.transform.position;
			Player.transform.rotation = Quaternion.Euler(0, 270, 0);
			if(ObjectsShowInLevel4 != null)
			{
				foreach(GameObject g in ObjectsShowInLevel4)
				{
					g.SetActive(true);
				}
			}
		}
		else if(selectedLevel == 5)
		{
			// Level 5 reuses layout 1 like level 1, but it leaves the health ratio unchanged.
			if(ObjectsShowInLevel1 != null)
			{
				foreach(GameObject g in ObjectsShowInLevel1)
				{
					g.SetActive(true);
				}
			}
		}
		else if(selectedLevel == 6)
		{
			// Same spawn point as level 2, but with a yaw of 316 degrees instead of 50.
			Player.transform.position = PlayerPosition2.transform.position;
			Player.transform.rotation = Quaternion.Euler(0, 316, 0);

			if(ObjectsShowInLevel2 != null)
			{
				foreach(GameObject g in ObjectsShowInLevel2)
				{
					g.SetActive(true);
				}
			}
		}
		else if(selectedLevel == 7)
		{
			Global.playerHealthDecRatio = 3.0f;
			Player.transform.position = PlayerPosition3.transform.position;
			Player.transform.rotation = Quaternion.Euler(0, 0, 0);

			if(ObjectsShowInLevel3 != null)
			{
				foreach(GameObject g in ObjectsShowInLevel3)
				{
					g.SetActive(true);
				}
			}
		}
		else if(selectedLevel == 8)
		{
			Player.transform.position = PlayerPosition4.transform.position;
			Player.transform.rotation = Quaternion.Euler(0, 316, 0);
			if(ObjectsShowInLevel4 != null)
			{
				foreach(GameObject g in ObjectsShowInLevel4)
				{
					g.SetActive(true);
				}
			}

			// Runs after the activation loop, so an object listed in both level-4 arrays is
			// activated and then still removed.
			if(ObjectsDestroyInLevel4 != null)
			{
				foreach(GameObject g in ObjectsDestroyInLevel4)
				{
					Destroy(g);
				}
			}

		}
		else if(selectedLevel == 9)
		{
			Player.transform.position = PlayerPosition5.transform.position;
			Player.transform.rotation = Quaternion.Euler(0, 0, 0);

			if(ObjectsShowInLevel5 != null)
			{
				foreach(GameObject g in ObjectsShowInLevel5)
				{
					g.SetActive(true);
				}
			}
			
		}
		else if(selectedLevel == 10)
		{
			// Global.useTimer is set only together with targetTime, so a timed level with no Timer
			// plays untimed. For example, levels 10 and 11 give 90, and levels 12, 13, 16 and 18
			// give 100.
			if(timer != null)
			{
				Global.useTimer = true;
				timer.targetTime = 90;
			}
			if(ObjectsShowInLevel1 != null)
			{
				foreach(GameObject g in ObjectsShowInLevel1)
				{
					g.SetActive(true);
				}
			}
		}
		else if(selectedLevel == 11)
		{
			if(timer != null)
			{
				Global.useTimer = true;
				timer.targetTime = 90;
			}
			Player.transform.position = PlayerPosition2.transform.position;
			Player.transform.rotation = Quaternion.Euler(0, 50, 0);

			if(ObjectsShowInLevel2 != null)
			{
				foreach(GameObject g in ObjectsShowInLevel2)
				{
					g.SetActive(true);
				}
			}
		}
		else if(selectedLevel == 12)
		{
			if(timer != null)
			{
				Global.useTimer = true;
				timer.targetTime = 100;
			}
			Player.transform.position = PlayerPosition3.transform.position;
			Player.transform.rotation = Quaternion.Euler(0, 10, 0);

			if(ObjectsShowInLevel3 != null)
			{
				foreach(GameObject g in ObjectsShowInLevel3)
				{
					g.SetActive(true);
				}
			}
		}
		else if(selectedLevel == 13)
		{
			if(timer != null)
			{
				Global.useTimer = true;
				timer.targetTime = 100;
			}
			Player.transform.position = PlayerPosition4.transform.position;
			Player.transform.rotation = Quaternion.Euler(0, 250, 0);
			if(ObjectsShowInLevel4 != null)
			{
				foreach(GameObject g in ObjectsShowInLevel4)
				{
					g.SetActive(true);
				}
			}
		}
		else if(selectedLevel == 14)
		{
			if(timer != null)
			{
				Global.useTimer = true;
				// Levels 14, 15 and 17 get the shortest countdown, 75, on the same layouts as
				// levels 10, 11 and 13.
				timer.targetTime = 75;
			}
			if(ObjectsShowInLevel1 != null)
			{
				foreach(GameObject g in ObjectsShowInLevel1)
				{
					g.SetActive(true);
				}
			}
		}
		else if(selectedLevel == 15)
		{
			if(timer != null)
			{
				Global.useTimer = true;
				timer.targetTime = 75;
			}
			Player.transform.position = PlayerPosition2.transform.position;
			Player.transform.rotation = Quaternion.Euler(0, 316, 0);

			if(ObjectsShowInLevel2 != null)
			{
				foreach(GameObject g in ObjectsShowInLevel2)
				{
					g.SetActive(true);
				}
			}
		}
		else if(selectedLevel == 16)
		{
			if(timer != null)
			{
				Global.useTimer = true;
				timer.targetTime = 100;
			}
			Player.transform.position = PlayerPosition3.transform.position;
			Player.transform.rotation = Quaternion.Euler(0, 0, 0);

			if(ObjectsShowInLevel3 != null)
			{
				foreach(GameObject g in ObjectsShowInLevel3)
				{
					g.SetActive(true);
				}
			}
		}
		else if(selectedLevel == 17)
		{
			if(timer != null)
			{
				Global.useTimer = true;
				timer.targetTime = 75;
			}
			Player.transform.position = PlayerPosition4.transform.position;
			Player.transform.rotation = Quaternion.Euler(0, 316, 0);
			if(ObjectsShowInLevel4 != null)
			{
				foreach(GameObject g in ObjectsShowInLevel4)
				{
					g.SetActive(true);
				}
			}
			
			if(ObjectsDestroyInLevel4 != null)
			{
				foreach(GameObject g in ObjectsDestroyInLevel4)
				{
					Destroy(g);
				}
			}
		}
		else if(selectedLevel == 18)
		{
			if(timer != null)
			{
				Global.useTimer = true;
				timer.targetTime = 100;
			}
			// Level 18 is level 9's layout and spawn with a 100 countdown added.
			Player.transform.position = PlayerPosition5.transform.position;
			Player.transform.rotation = Quaternion.Euler(0, 0, 0);
			
			if(ObjectsShowInLevel5 != null)
			{
				foreach(GameObject g in ObjectsShowInLevel5)
				{
					g.SetActive(true);
				}
			}
			
		}
	}
}
