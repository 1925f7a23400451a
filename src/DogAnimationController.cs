/*
 * Plays this object's jump clip on request, and spawns a tenth-scale smoke effect at a marker,
 * turned to match the way the player avatar faces.
 */
using UnityEngine;

public class DogAnimationController : MonoBehaviour {

	public GameObject particlePrefab;
	public Transform particlePos;
	public Transform playerAvatar;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void JumpUpAnimation()
	{
		this.gameObject.GetComponent<Animation>().Play("My_jump_02");
	}

	void PlayAnimation3()
	{
	}

	void PlayAnimation4()
	{
	}
	
	private void SmokeParticle()
	{
		GameObject myObject = (GameObject)GameObject.Instantiate(particlePrefab,particlePos.position,particlePos.rotation);
		myObject.transform.localScale = new Vector3(0.1f,0.1f,0.1f);
		// A negative x scale means the avatar is mirrored, so the smoke is spun 180 degrees about
		// y to face the same side.
		if(playerAvatar.localScale.x < 0)
		{
			myObject.transform.Rotate(0,180,0);
		
		}
	}

}
