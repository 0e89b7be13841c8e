/*
 * Spawns enemy prefabs on a repeating timer, keeping at most maxObsAtATime alive and stopping
 * after TotalObjectGen spawns. Each spawn picks a random root, a random prefab at that root's
 * generate point, and a random route from that root, then sets up whichever of PatrolBehavior,
 * WalkHandle and EnemyController the prefab has. Enemies are tagged with objId, and the
 * OnDestroyed event hands that id back so the alive count drops and a later tick can spawn again.
 */
using UnityEngine;
using UnityEngine.UI;

public class GeneratePoints : MonoBehaviour
{
	[System.Serializable]
	public class WalkPoints
	{
		public Transform[] points;
	}

	[System.Serializable]
	public class ObjectRoot{
		public WalkPoints[] walkPoints;
		public Transform generatePoint;
	}

	public GameObject[] generateObjects;
	public string objId;
	public int maxObsAtATime = 1;					//Total objs at time
	public int TotalObjectGen = 3;				//Total ooject gen
	/// <summary>
	/// Reaching TotalObjectGen cancels the timer for good; later deaths do not restart it.
	/// </summary>
	private int totalObjsGenerated = 0;

	public ObjectRoot[] objectRoot;
	public float walkSpeed = 1;
	public AnimationClip[] walkAnimationList;

	public float runSpeed = 2;
	public AnimationClip[] runAnimationList;

	/// <summary>
	/// Raised on each spawn and lowered by ObjDestroyed; compared against maxObsAtATime.
	/// </summary>
	private int aliveObjs = 0;
	
	void Awake () {

		// Runs immediately, then every second; the string must match the method name.
		InvokeRepeating ("WalkAndRun", 0, 1);
		
	}
	
	//Attach to event
	void OnEnable(){
		EnemyController.OnDestroyed += ObjDestroyed;
	}
	
	//Remove from event
	void OnDisable(){
		EnemyController.OnDestroyed -= ObjDestroyed;
	}
	
	void Start () {

	}

	void WalkOnAtATime(){

		if (Global.genObjs && !Global.isPause && !Global.isGameOver) {
			// A full tick returns before counting, so waiting ticks do not use up the total.
			if (aliveObjs >= maxObsAtATime)
				return;
			
			totalObjsGenerated += 1; 
			
			ObjectRoot aRoot = objectRoot [Random.Range (0, objectRoot.Length)];
			
			GameObject go = Instantiate (generateObjects [Random.Range (0, generateObjects.Length)], aRoot.generatePoint.transform.position, Quaternion.identity) as GameObject;
			
			PatrolBehavior patrol = go.GetComponent<PatrolBehavior> ();
			if (patrol != null) {
				patrol.walkPoints = aRoot.walkPoints [Random.Range (0, aRoot.walkPoints.Length)].points;
				
				patrol.patrolWalkAnimationList = walkAnimationList;
				patrol.patrolWalkSpeed = walkSpeed;
				patrol.isRunnign = false;
				
				patrol.enabled = true;
			}

			WalkHandle group = go.GetComponent<WalkHandle>();
			if ( group!=null ){
				group.patrolPoints = aRoot.walkPoints[Random.Range (0, aRoot.walkPoints.Length)].points;
				
				group.patrolWalkSpeed = walkSpeed;
				
				group.enabled = true;
			}

			EnemyController ec = go.GetComponent<EnemyController> ();
			if (ec != null) {
				ec.id = objId;
			}

			aliveObjs += 1;
			
			if (totalObjsGenerated >= TotalObjectGen)
				CancelInvoke ("WalkOnAtATime");
			
		}
		
	}

	void WalkAndRun(){
		
		if (Global.genObjs && !Global.isPause && !Global.isGameOver) {
			if (aliveObjs >= maxObsAtATime)
				return;
			
			totalObjsGenerated += 1; 
			
			ObjectRoot aRoot = objectRoot [Random.Range (0, objectRoot.Length)];
			
			GameObject go = Instantiate (generateObjects [Random.Range (0, generateObjects.Length)], aRoot.generatePoint.transform.position, Quaternion.identity) as GameObject;
			
			PatrolBehavior patrol = go.GetComponent<PatrolBehavior> ();
			if (patrol != null) {
				patrol.walkPoints = aRoot.walkPoints [Random.Range (0, aRoot.walkPoints.Length)].points;

				// The integer Random.Range excludes its maximum, so this yields 0 or 1 and about
				// half the spawns run.
				if ( Random.Range(0,2) == 1){
					patrol.patrolWalkAnimationList = runAnimationList;
					patrol.patrolWalkSpeed = runSpeed;
					patrol.isRunnign = true;
				}
				else{
					patrol.patrolWalkAnimationList = walkAnimationList;
					patrol.patrolWalkSpeed = walkSpeed;
					patrol.isRunnign = false;
				}
				
				patrol.enabled = true;

			}
			
			WalkHandle group = go.GetComponent<WalkHandle>();
			if ( group!=null ){
				// This route is drawn separately from the patrol route, and WalkHandle always gets
				// walkSpeed, even for runners.
				group.patrolPoints = aRoot.walkPoints[Random.Range (0, aRoot.walkPoints.Length)].points;
				
				group.patrolWalkSpeed = walkSpeed;
				
				group.enabled = true;
			}
			
			EnemyController ec = go.GetComponent<EnemyController> ();
			if (ec != null) {
				ec.id = objId;
			}
			
			aliveObjs += 1;
			
			// With TotalObjectGen 3, the third spawn brings the count to 3 and stops the timer.
			if (totalObjsGenerated >= TotalObjectGen)
				CancelInvoke ("WalkAndRun");
			
		}

	}

	void ObjDestroyed(string id){
		// Only enemies tagged with this spawner's objId free one of its slots.
		if( id == objId ){
			aliveObjs -= 1;
			
		}
	}
}
