using UnityEngine;

public class EnemyController : MonoBehaviour
{
	public string id;

	// Tells the spawner with this id that one of its enemies is gone.
	public static event System.Action<string> OnDestroyed;

	void OnDestroy ()
	{
		if (OnDestroyed != null)
			OnDestroyed (id);
	}
}
