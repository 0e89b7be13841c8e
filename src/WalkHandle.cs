using UnityEngine;

public class WalkHandle : MonoBehaviour
{
	public Transform[] patrolPoints;
	public float patrolWalkSpeed = 1;
	private int pointIndex = 0;

	void Update ()
	{
		pointIndex = Step (transform, patrolPoints, pointIndex, patrolWalkSpeed);
	}

	/// <summary>
	/// Moves t toward points[index] at speed units a second and returns the point to head for next:
	/// the following one once this is reached, and the first after the last.
	/// </summary>
	public static int Step (Transform t, Transform[] points, int index, float speed)
	{
		if (points.Length == 0)
			return index;
		t.position = Vector3.MoveTowards (t.position, points [index].position, speed * Time.deltaTime);
		if (t.position == points [index].position)
			index = (index + 1) % points.Length;
		return index;
	}
}
