/*
 * Plays the parent's Animation once, the first time this object touches a collider named
 * "Background Trigger".
 */
using UnityEngine;

public class BackgroundTrigger : MonoBehaviour {
	private bool animationPlayed;

	void OnTriggerEnter(Collider other)
	{
		Debug.Log("hit : " + other.name);
		if (other.name == "Background Trigger")
		{
			if (!animationPlayed)
			{
				animationPlayed = true;
				transform.parent.GetComponent<Animation>().Play();
			}
		}
	}
}
