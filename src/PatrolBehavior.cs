/*
 * When enabled, plays a randomly picked clip from patrolWalkAnimationList, if it has any; each
 * frame, WalkHandle.Step moves the object toward walkPoints[pointIndex] and cycles to the next
 * point.
 */
using UnityEngine;

public class PatrolBehavior : MonoBehaviour
{
	public Transform[] walkPoints;
	public AnimationClip[] patrolWalkAnimationList;
	public float patrolWalkSpeed = 1;
	public bool isRunnign;
	private int pointIndex = 0;

	void OnEnable ()
	{
		if (patrolWalkAnimationList.Length > 0)
			GetComponent<Animation> ().Play (patrolWalkAnimationList [Random.Range (0, patrolWalkAnimationList.Length)].name);
	}

	void Update ()
	{
		pointIndex = WalkHandle.Step (transform, walkPoints, pointIndex, patrolWalkSpeed);
	}
}
