/*
 * Forwards each wall contact to PlayerBehaviour.ChangeDirection, whose cooldown ignores quick
 * repeats.
 */
using UnityEngine;

public class PlayerCollisionTriggerSide : MonoBehaviour {

	public PlayerBehaviour playerBehaviour;
	
	void OnTriggerEnter (Collider other)
	{
		if(other.gameObject.tag == "Wall")
		{
			playerBehaviour.ChangeDirection();
		}
	}
}
