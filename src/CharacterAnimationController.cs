using UnityEngine;

public class CharacterAnimationController : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	/// <summary>
	/// Plays the "My_walk" clip, which must exist on this object's Animation.
	/// </summary>
	public void WalkAnimation(){
		gameObject.GetComponent<Animation>().Play("My_walk");
	}
	
	// Update is called once per frame
	void Update () {
	}
}
