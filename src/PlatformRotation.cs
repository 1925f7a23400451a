/*
 * When an object named PlayerCollider enters while the rotation is idle, plays the spin. On a 1 in
 * 11 roll, it also spawns a heart and plays the sound unless muted.
 */
using UnityEngine;

public class PlatformRotation : MonoBehaviour {

	public Animation rotateAnimation;
	public GameObject currencyHeartPrefab;

	void OnTriggerEnter(Collider other)
	{
		if(!rotateAnimation.isPlaying)
		{
			if(other.name == "PlayerCollider")
			{
				rotateAnimation.Play("Take 001");

				// The integer range is 0 to 10, and only 0 passes.
				if(Random.Range(0, 11) <= 0)
				{
					if(currencyHeartPrefab != null)
					{
						Instantiate(currencyHeartPrefab, transform.position, Quaternion.identity);
					}

					if(!GameMaster.instance.MuteSound)
					{
						transform.GetComponent<AudioSource>().Play();
					}
				}
			}
		}
	}
}
