/*
 * Tests for the enemy spawner and the path walkers, each on a fresh scene. Spawner gives one enemy
 * prefab with its patrol switched off, two roots at x = -10 and x = 10, and limits of two alive
 * and three in all. The tests then play tenth-second frames and count the EnemyController objects
 * present.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests
{
	static GeneratePoints Spawner ()
	{
		Play.NewScene ();
		GameObject enemy = new GameObject ("Enemy");
		enemy.AddComponent<EnemyController> ();
		enemy.AddComponent<PatrolBehavior> ().enabled = false;
		Animation animation = enemy.AddComponent<Animation> ();
		GeneratePoints spawner = new GameObject ("Spawner").AddComponent<GeneratePoints> ();
		spawner.generateObjects = new [] { Engine.Prefab (enemy) };
		spawner.objId = "a";
		spawner.maxObsAtATime = 2;
		spawner.TotalObjectGen = 3;
		spawner.walkAnimationList = Play.Clips (animation, "walk1", "walk2");
		spawner.runAnimationList = Play.Clips (animation, "run");
		spawner.objectRoot = new [] { Root (-10), Root (10) };
		return spawner;
	}

	/// <summary>
	/// A gate at z = 20 and two one-point paths at z = 10 and z = 5, all sharing the gate's x.
	/// </summary>
	static GeneratePoints.ObjectRoot Root (float x)
	{
		return new GeneratePoints.ObjectRoot {
			generatePoint = Play.Object ("Gate", x, 0, 20).transform,
			walkPoints = new [] {
				new GeneratePoints.WalkPoints { points = new [] { Play.Object ("A", x, 0, 10).transform } },
				new GeneratePoints.WalkPoints { points = new [] { Play.Object ("B", x, 0, 5).transform } } }
		};
	}

	static EnemyController[] Enemies ()
	{
		return GameObject.FindObjectsOfType<EnemyController> ();
	}

	[Fact]
	public void ItSpawnsOneASecondWhileBelowTheLimitAndStopsAfterTheTotal ()
	{
		GeneratePoints spawner = Spawner ();

		// Ticks come at 0.1 s, 1.1 s, 2.1 s ...; each check falls between two.
		Play.Seconds (0.5f);
		Assert.Single (Enemies ());
		Play.Seconds (1);
		Assert.Equal (2, Enemies ().Length);
		Play.Seconds (2);
		Assert.Equal (2, Enemies ().Length);

		// An enemy with id b lives only until the end of this frame. A second later the count is
		// still two, and no third spawn comes while two are alive.
		EnemyController other = new GameObject ("Other").AddComponent<EnemyController> ();
		other.id = "b";
		Object.Destroy (other.gameObject);
		Play.Seconds (1);
		Assert.Equal (2, Enemies ().Length);

		// Freeing a place lets the third and last spawn in within a second. Once a second enemy is
		// removed, two more seconds bring no fourth, leaving one.
		Object.Destroy (Enemies () [0].gameObject);
		Play.Seconds (1);
		Assert.Equal (2, Enemies ().Length);
		Object.Destroy (Enemies () [0].gameObject);
		Play.Seconds (2);
		Assert.Single (Enemies ());
	}

	[Fact]
	public void NoneSpawnWhilePausedOverOrTurnedOff ()
	{
		Spawner ();
		// Each one-second window holds one tick (0.1, 1.1 and 2.1 s), so each of the three
		// switches alone must block a spawn.
		Global.isPause = true;
		Play.Seconds (1);
		Global.isPause = false;
		Global.isGameOver = true;
		Play.Seconds (1);
		Global.isGameOver = false;
		Global.genObjs = false;
		Play.Seconds (1);
		Assert.Empty (Enemies ());
	}

	[Fact]
	public void EachSpawnStartsAtARootAndWalksOrRunsOneOfItsPaths ()
	{
		GeneratePoints spawner = Spawner ();
		// Raising both limits to 20 lets 19.5 s of ticks, at 0.1 to 19.1 s, spawn twenty enemies.
		spawner.maxObsAtATime = spawner.TotalObjectGen = 20;

		Play.Seconds (19.5f);

		Assert.Equal (20, Enemies ().Length);
		foreach (EnemyController enemy in Enemies ()) {
			PatrolBehavior patrol = enemy.GetComponent<PatrolBehavior> ();
			// The root is found by matching x, since a path's point shares its root's x. The
			// enemy's path array must then be one of that root's two.
			GeneratePoints.ObjectRoot root = spawner.objectRoot.Single (r => r.generatePoint.position.x == patrol.walkPoints [0].position.x);
			Assert.Contains (patrol.walkPoints, root.walkPoints.Select (p => p.points));
			Assert.Equal ("a", enemy.id);
			Assert.True (patrol.enabled);
			AnimationClip[] clips = patrol.isRunnign ? spawner.runAnimationList : spawner.walkAnimationList;
			Assert.Equal (patrol.isRunnign ? 2 : 1, patrol.patrolWalkSpeed);
			Assert.Same (clips, patrol.patrolWalkAnimationList);
			Assert.Contains (clips, c => enemy.GetComponent<Animation> ().IsPlaying (c.name));
		}
		Assert.Contains (Enemies (), e => e.GetComponent<PatrolBehavior> ().isRunnign);
		Assert.Contains (Enemies (), e => !e.GetComponent<PatrolBehavior> ().isRunnign);
	}

	[Fact]
	public void PatrolAndWalkHandleGoFromPointToPointAtTheirSpeed ()
	{
		Play.NewScene ();
		Transform[] points = { Play.Object ("A", 0, 0, 3).transform, Play.Object ("B", 4, 0, 3).transform };
		GameObject enemy = new GameObject ("Enemy");
		Animation animation = enemy.AddComponent<Animation> ();
		PatrolBehavior patrol = enemy.AddComponent<PatrolBehavior> ();
		patrol.walkPoints = points;
		patrol.patrolWalkSpeed = 2;
		patrol.patrolWalkAnimationList = Play.Clips (animation, "walk");
		WalkHandle group = new GameObject ("Group").AddComponent<WalkHandle> ();
		group.patrolPoints = points;
		group.patrolWalkSpeed = 2;

		// From the origin at speed 2, one second reaches (0, 0, 2). The next second spends half
		// reaching A at (0, 0, 3) and half going one unit toward B.
		Play.Seconds (1);
		Near.Equal (new Vector3 (0, 0, 2), enemy.transform.position);
		Near.Equal (new Vector3 (0, 0, 2), group.transform.position);
		Assert.True (animation.IsPlaying ("walk"));
		Play.Seconds (1);
		Near.Equal (new Vector3 (1, 0, 3), enemy.transform.position);
		Near.Equal (new Vector3 (1, 0, 3), group.transform.position);
	}
}
