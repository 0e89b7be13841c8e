// Stand-ins for the action camera kit's AS_ActionCamera and AS_RagdollReplace, with the fields that
// Status.CopyTransformsRecurse reads.
using UnityEngine;

public class AS_ActionCamera : MonoBehaviour
{
	public GameObject ObjectLookAtRoot;
	public GameObject ObjectLookAt;
}

public class AS_RagdollReplace : MonoBehaviour
{
	public Transform LootAtObject;
}
