/*
 * Plays the flower's animation clip whenever the player's collider enters its trigger.
 */
using UnityEngine;

public class FlowerBehaviour : MonoBehaviour {

	void OnTriggerEnter(Collider other)
	{
		if(other.name == "PlayerCollider")
		{
			gameObject.GetComponent<Animation>().Play("Take 001");
		}
	}
}
