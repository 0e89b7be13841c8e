/*
 * Tracks a character's hit points and drives its reaction to damage. ApplyDamage lowers hp. On the
 * hit that takes hp to zero or below, it awards score and gold by the tag of the part that was
 * hit, counts the kill and calls Dead; otherwise it starts the Hited coroutine. Hited plays hit
 * clips on layer 13, remembers the earlier animation and schedules PlayBeforeHitAnimation to
 * restore it, while isHited blocks overlapping reactions. CopyTransformsRecurse copies a pose onto
 * a matching hierarchy.
 */
using UnityEngine;
using System.Collections;

public class Status : MonoBehaviour
{
	public int hp=100;
	
	public GameObject deadPartical;
	public Transform explosionPosition;
	
	public AnimationClip[] deadAnimations;
	public AnimationClip[] hitedAnimations;
	public AnimationClip[] hitedAnimations2;
	[HideInInspector]
	public bool isHited;
	public AudioClip[] deadSound;
	
	private Vector3 velocityDamage=new Vector3(0,0,0);
	private AS_ActionCamera actioncam;
	private AS_RagdollReplace ragdollReplace;
	
	private string animationNameBeforeHit;
	public string idleAnimationName="idle";
	public string playerTag="Player";
	
	public void ApplyDamage(int damage,Vector3 velocity,string objTag)
	{
		// Damage after death is ignored, so scoring, the kill count and Dead run only once.
		if(hp<=0)
			return;
		
		hp-=damage;
		// Stored for CopyTransformsRecurse, which can apply it as an impulse to the ragdoll's
		// rigidbody.
		velocityDamage=velocity;
		
		if(hp<=0)
		{
			//Gold sistemi
			if(objTag=="hit_head")
			{
				Global.score+=20;
				Global.headShots+=1;
				
				Global.gold+=10;
			}
			else if(objTag=="hit_body")
			{
				Global.score+=10;
				
				Global.gold+=3;
			}
			else if(objTag=="prisoner")
			{
				Global.isGameOver=true;
			}
			else if(objTag=="Heli")
			{
			}
			else
			{
				Global.score+=5;
				
				Global.gold+=2;
			}
			
			// Incremented for every tag, including prisoner and Heli.
			Global.totalKill+=1;
			
			// The integer Random.Range excludes its upper bound, so the index lies in 0 to
			// Length-1; an empty array yields 0 and Dead skips the animation.
			Dead(Random.Range(0,deadAnimations.Length));
		}
		else if(hitedAnimations.Length>0)
			StartCoroutine(Hited(Random.Range(0,hitedAnimations.Length)));
	}
	
	public void Dead(int index)
	{
		if(deadAnimations.Length>0)
		{
			GetComponent<Animation>().Stop();
			
			GetComponent<Animation>()[deadAnimations[index].name].layer=13;
			GetComponent<Animation>()[deadAnimations[index].name].speed=0.7f;
			
			GetComponent<Animation>().Play(deadAnimations[index].name);
		}

		if(deadPartical!=null)
		{
			GameObject obj=(GameObject)Instantiate(deadPartical,explosionPosition.position,Quaternion.identity);
			Destroy(obj,3);
		}
		
		// The body stays for 6 seconds, outlasting the 3-second particle effect.
		Destroy(gameObject,6);
		
		GetComponent<Rigidbody>().freezeRotation=false;
		
		// Random.Range(0,3) returns 0, 1 or 2, so a death sound plays about one time in three, at
		// the player's position.
		if(Random.Range(0,3)==0)
		{
			if(deadSound.Length>0)
				AudioSource.PlayClipAtPoint(deadSound[Random.Range(0,deadSound.Length)],GameObject.FindGameObjectWithTag(playerTag).transform.position);
		}
	}
	
	public IEnumerator Hited(int index)
	{
		if(isHited)
			yield break;
		
		isHited=true;
		
		// Records the pose only when no hit clip is playing, so a hit clip is never restored as
		// the earlier animation.
		if(!IsHitedAnimationPlaying())
			animationNameBeforeHit=CurrentAnimationName();
		
		if(hitedAnimations.Length>0)
		{
			// index was drawn from hitedAnimations' length, so hitedAnimations2 needs at least
			// that many entries.
			if(hitedAnimations2.Length>0)
			{
				GetComponent<Animation>().Stop();
				
				GetComponent<Animation>()[hitedAnimations2[index].name].layer=13;
				GetComponent<Animation>()[hitedAnimations2[index].name].speed=0.7f;
				GetComponent<Animation>().Play(hitedAnimations2[index].name);
				
				yield return new WaitForSeconds(1.1f);
			}
			
			// hp is checked again because the character may have died during the 1.1-second wait.
			if(hp>0)
			{
				GetComponent<Animation>().Stop();
				
				GetComponent<Animation>()[hitedAnimations[index].name].layer=13;
				GetComponent<Animation>()[hitedAnimations[index].name].speed=0.7f;
				GetComponent<Animation>().Play(hitedAnimations[index].name);
			}
		}
		
		// A hit during a hit reaction stops at the isHited check, so the earlier pose resumes
		// 1.5 seconds after the hit that started the reaction.
		CancelInvoke("PlayBeforeHitAnimation");
		Invoke("PlayBeforeHitAnimation",1.5f);
	}
	
	private string CurrentAnimationName()
	{
		// Returns the first playing state found; with none playing, it falls back to
		// idleAnimationName.
		foreach (AnimationState animation in GetComponent<Animation>()) 
		{
            if (GetComponent<Animation>().IsPlaying(animation.name)) 
                return animation.name;
        }
		return idleAnimationName;
	}	
	public void PlayBeforeHitAnimation()
	{
		// Cleared even after death, so isHited never stays stuck.
		isHited=false;
		
		if(hp<=0)
			return;
				
		GetComponent<Animation>().Stop();
		GetComponent<Animation>().Play(animationNameBeforeHit);
	}
	
	public bool IsHitedAnimationPlaying()
	{
		if(hitedAnimations.Length>0)
		{
			foreach(AnimationClip hitedAnim in hitedAnimations)
			{
				if(GetComponent<Animation>().IsPlaying(hitedAnim.name))
					return true;
			}
		}
		return false;
	}
	
	
	public void CopyTransformsRecurse(Transform src, GameObject dst) 
	{	
		dst.transform.position = src.position;
		dst.transform.rotation = src.rotation;
		
		if(actioncam)
			if(actioncam.ObjectLookAtRoot==gameObject)
				if(ragdollReplace!=null)
				{
					actioncam.ObjectLookAt=ragdollReplace.LootAtObject.gameObject;
					if(ragdollReplace.GetComponent<Rigidbody>())
						ragdollReplace.GetComponent<Rigidbody>().AddForce(velocityDamage,ForceMode.Impulse);
				}
		
		// Only children whose names match a direct child of src are copied; any other child and
		// its subtree keep their transforms.
		foreach(Transform child in dst.transform) 
		{
			var curSrc = src.Find(child.name);
			if (curSrc) 
				CopyTransformsRecurse(curSrc, child.gameObject);
		}
	}
}
