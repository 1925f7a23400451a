/*
 * Starts a star's "Take 001" animation at a random point in the clip, and freezes or resumes it on
 * GameMaster's pause events.
 */
using UnityEngine;

public class RandomAnimationFrameRainbowStar : MonoBehaviour {
	/*
	Make this star to have a random scale effect by randomizing the animation frame @Start
	*/
	

	void Start () {
		float clipLength = 
			GetComponent<Animation>()["Take 001"].clip.length;
		
		float randomStartingPointAnimation = Random.Range(0f , clipLength);
		GetComponent<Animation>()["Take 001"].time = randomStartingPointAnimation;
		
		// Subscribed here in Start and removed in OnDestroy, so each instance registers once per
		// lifetime even if it is enabled repeatedly.
		GameMaster.GamePauseEvent += StopAnimation;
		GameMaster.GameUnpauseEvent += ResumeAnimation;
	}
	
	void OnDestroy()
	{
		Debug.Log("destroy possible null");
		GameMaster.GamePauseEvent -= StopAnimation;
		GameMaster.GameUnpauseEvent -= ResumeAnimation;
	}
	
	void Update () {
	}
	
	void OnEnable()
	{
		// Picks a new random offset on every enable. On the first enable this runs before Start,
		// which then picks yet another offset.
		float clipLength = 
			GetComponent<Animation>()["Take 001"].clip.length;

		float randomStartingPointAnimation = Random.Range(0f , clipLength);
		GetComponent<Animation>()["Take 001"].time = randomStartingPointAnimation;
	}
	
	void StopAnimation()
	{
		GetComponent<Animation>()["Take 001"].speed = 0;
	}
	
	void ResumeAnimation()
	{
		GetComponent<Animation>()["Take 001"].speed = 1;
	}

}
