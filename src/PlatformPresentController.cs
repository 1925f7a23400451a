/*
 * Drives a present on a platform. Until it is redeemed, it plays a looping idle clip at random
 * intervals. It opens the first time an object named PlayerCollider enters it, and plays "turn" on
 * later entries when no clip is playing. CanRedeem lets one caller claim it until ResetPresent.
 */
using UnityEngine;

public class PlatformPresentController : MonoBehaviour {

	public Animation rotateAnimation;

	bool hasRedeem = false;
	bool hasOpened = false;

	float loopingTimer = 0;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if(!hasRedeem)
		{
			PresentLoopingAnimation();
		}
	}

	public void ResetPresent()
	{
		this.GetComponent<Animation>().Play("open");
		// Speed 0 holds "open" at its start, so the present shows closed.
		this.GetComponent<Animation>()["open"].speed = 0;

		hasRedeem = false;
		hasOpened = false;
	}

	public void SetToNormalPlatform()
	{
		this.GetComponent<Animation>().Play("open");
		// Jumps the "open" clip to one second in, without playing through it.
		this.GetComponent<Animation>()["open"].time = 1;

		hasRedeem = true;
		hasOpened = true;
	}

	public bool CanRedeem()
	{
		// The first call claims the present and returns true. Every later call returns false until
		// ResetPresent clears the flag.
		if(hasRedeem == false)
		{
			hasRedeem = true;
			return true;
		}

		return false;
	}

	void PresentLoopingAnimation()
	{
		loopingTimer -= Time.deltaTime;

		if(loopingTimer <= 0)
		{
			this.GetComponent<Animation>().Play("looping_01");

			// The next idle loop starts after a random wait of 0 to 2.5 seconds.
			loopingTimer = Random.Range(0, 2.5f);
		}
	}


	void OnTriggerEnter(Collider other)
	{
		if(other.name == "PlayerCollider")
		{
			if(!hasOpened)
			{
				this.GetComponent<Animation>().Play("open");
				this.GetComponent<Animation>()["open"].speed = 1;

				hasOpened = true;
			}
			else
			{
				if(!this.GetComponent<Animation>().isPlaying)
				{
					this.GetComponent<Animation>().Play("turn");
				}
			}
		}
	}
}
