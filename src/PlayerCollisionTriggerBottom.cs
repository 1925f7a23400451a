/*
 * Enables the parent collider of any "Collision Trigger" this trigger overlaps and disables it
 * when the overlap ends.
 */
using UnityEngine;

public class PlayerCollisionTriggerBottom : MonoBehaviour {

	void OnTriggerEnter(Collider other)
	{
		if(other.name == "Collision Trigger")
		{
			other.transform.parent.GetComponent<Collider>().enabled = true;
		}
	}

	void OnTriggerExit(Collider other)
	{
		if(other.name == "Collision Trigger")
		{
			other.transform.parent.GetComponent<Collider>().enabled = false;
		}
	}

	void OnTriggerStay(Collider other)
	{
		if(other.name == "Collision Trigger")
		{
			// This turns the collider back on if something else disabled it while the overlap
			// lasts.
			if(other.transform.parent.GetComponent<Collider>().enabled == false)
			{
				other.transform.parent.GetComponent<Collider>().enabled = true;
			}
		}
	}
}
