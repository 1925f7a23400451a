/*
 * Disables the parent collider of any trigger it enters or stays in, without checking the name.
 */
using UnityEngine;

public class PlayerCollisionTriggerTop : MonoBehaviour {


	void OnTriggerEnter(Collider other)
	{
		other.transform.parent.GetComponent<Collider>().enabled = false;
	}
	
	void OnTriggerStay(Collider other)
	{
		other.transform.parent.GetComponent<Collider>().enabled = false;
	}
	
	void OnTriggerExit(Collider other)
	{

	}

}
