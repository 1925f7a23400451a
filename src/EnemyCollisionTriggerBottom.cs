/*
 * Until Collected is called, enables the parent collider of a Collision Trigger this enters and
 * disables it on exit. Afterwards that collider keeps its last state.
 */
using UnityEngine;

public class EnemyCollisionTriggerBottom : MonoBehaviour {

	private bool isCollected = false;

	void OnTriggerEnter(Collider other)
	{
		if(other.name == "Collision Trigger")
		{
			if(!isCollected)
			{
				other.transform.parent.GetComponent<Collider>().enabled = true;
			}
		}
	}

	void OnTriggerExit(Collider other)
	{
		if(other.name == "Collision Trigger")
		{
			if(!isCollected)
			{
				other.transform.parent.GetComponent<Collider>().enabled = false;
			}
		}
	}

	public void Collected()
	{
		isCollected = true; 
	}
	
}
