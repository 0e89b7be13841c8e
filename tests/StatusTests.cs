/*
 * Tests for Status, an enemy's hit and death handling. Enemy builds one at (1, 0, 2) with dead,
 * hit and walk clips, a rotation-frozen Rigidbody, a chest point at (1, 1.5, 2) and a blood
 * prefab, then plays a frame. The tests call its methods and read Global's counters.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StatusTests
{
	static Status Enemy ()
	{
		Play.NewScene ();
		GameObject go = Play.Object ("Enemy", 1, 0, 2);
		Status status = go.AddComponent<Status> ();
		Animation animation = go.AddComponent<Animation> ();
		status.deadAnimations = Play.Clips (animation, "dead");
		status.hitedAnimations = Play.Clips (animation, "hit");
		Play.Clips (animation, "walk");
		go.AddComponent<Rigidbody> ().freezeRotation = true;
		status.explosionPosition = Play.Object ("Chest", 1, 1.5f, 2).transform;
		status.explosionPosition.parent = go.transform;
		status.deadPartical = Engine.Prefab (new GameObject ("Blood"));
		Play.Seconds (0.1f);
		return status;
	}

	[Fact]
	public void HeadShotKillScoresAndRemovesTheEnemyAfterSixSeconds ()
	{
		Status enemy = Enemy ();
		Animation animation = enemy.GetComponent<Animation> ();

		// A single 100-point head hit kills: 20 points, 10 gold, one head shot and one kill.
		enemy.ApplyDamage (100, Vector3.zero, "hit_head");

		Assert.Equal ((20, 10, 1, 1), (Global.score, Global.gold, Global.headShots, Global.totalKill));
		Assert.True (animation.IsPlaying ("dead"));
		Assert.Equal ((13, 0.7f), (animation ["dead"].layer, animation ["dead"].speed));
		Assert.False (enemy.GetComponent<Rigidbody> ().freezeRotation);
		GameObject blood = GameObject.FindObjectsOfType<Transform> ().Single (t => t.name == "Blood").gameObject;
		Assert.Equal (("Blood", new Vector3 (1, 1.5f, 2)), (blood.name, blood.transform.position));
		// The blood is gone 3.1 s after the kill, while the body is still there at 5.8 s and gone
		// at 6.1 s.
		Play.Seconds (3.1f);
		Assert.False (blood);
		Play.Seconds (2.7f);
		Assert.True (enemy);
		Play.Seconds (0.3f);
		Assert.False (enemy);
	}

	/// <summary>
	/// Per tag: a body kill scores 10 and 3 gold, an untagged one 5 and 2, a Heli none, and a
	/// prisoner none but ends the game.
	/// </summary>
	[Theory]
	[InlineData ("hit_body", 10, 3, 0, false)]
	[InlineData ("prisoner", 0, 0, 0, true)]
	[InlineData ("Heli", 0, 0, 0, false)]
	[InlineData ("Untagged", 5, 2, 0, false)]
	public void EachHitTagScoresItsOwnWayAndEveryDeathCountsAKill (string tag, int score, int gold, int headShots, bool gameOver)
	{
		Status enemy = Enemy ();

		// Going by the counts, the two 60-point hits kill. The head hit after death adds no score,
		// gold or head shot, and the kill is counted only once.
		enemy.ApplyDamage (60, Vector3.zero, tag);
		enemy.ApplyDamage (60, Vector3.zero, tag);
		enemy.ApplyDamage (60, Vector3.zero, "hit_head");

		Assert.Equal ((score, gold, headShots, 1, gameOver), (Global.score, Global.gold, Global.headShots, Global.totalKill, Global.isGameOver));
	}

	[Fact]
	public void AHitPlaysAHitClipThenTheEarlierAnimationOnePointFiveSecondsAfterTheFirstHit ()
	{
		Status enemy = Enemy ();
		Animation animation = enemy.GetComponent<Animation> ();
		animation.Play ("walk");

		enemy.ApplyDamage (30, Vector3.zero, "hit_body");
		Assert.True (animation.IsPlaying ("hit"));
		Play.Seconds (1);
		enemy.ApplyDamage (30, Vector3.zero, "hit_body");
		// The second hit at 1 s does not extend the first. The walk clip is back between 1.4 and
		// 1.6 s, 1.5 s after the first hit, and 60 damage kills nothing.
		Play.Seconds (0.4f);
		Assert.True (animation.IsPlaying ("hit"));
		Play.Seconds (0.2f);
		Assert.True (animation.IsPlaying ("walk"));
		Assert.Equal (0, Global.totalKill);
	}

	[Fact]
	public void CopyTransformsRecurseCopiesSameNamedChildrenDownTheTree ()
	{
		Status enemy = Enemy ();
		Transform source = Play.Object ("Ragdoll", 5, 0, 0).transform;
		Transform sourceArm = Play.Object ("Arm", 6, 1, 0).transform;
		sourceArm.parent = source;
		Play.Object ("Hand", 7, 1, 0).transform.parent = sourceArm;
		source.rotation = sourceArm.rotation = sourceArm.Find ("Hand").rotation = Quaternion.Euler (0, 90, 0);
		GameObject arm = Play.Object ("Arm", 0, 1, 0);
		arm.transform.parent = enemy.transform;
		GameObject hand = Play.Object ("Hand", 0, 2, 0);
		hand.transform.parent = arm.transform;
		GameObject leg = Play.Object ("Leg", 0, -1, 0);
		leg.transform.parent = enemy.transform;

		// Same-named children are matched level by level: the root goes to the ragdoll's place,
		// and Arm and Hand go to theirs, with Hand taking its rotation too.
		enemy.CopyTransformsRecurse (source, enemy.gameObject);

		Assert.Equal ((new Vector3 (5, 0, 0), new Vector3 (6, 1, 0), new Vector3 (7, 1, 0)), (enemy.transform.position, arm.transform.position, hand.transform.position));
		Assert.Equal (Quaternion.Euler (0, 90, 0), hand.transform.rotation);
		// The leg keeps its place on the body, which moved by (4, 0, -2).
		Assert.Equal ((new Vector3 (4, -1, -2), Quaternion.identity), (leg.transform.position, leg.transform.rotation));
	}
}
