/*
 * After a random delay, flies a star toward a collect point, then turns it into coins when it
 * reaches that point.
 */
using UnityEngine;

public class AdsStarCollectingController : MonoBehaviour {
	public Transform collectPoint;

	private bool startCollecting;
	private float collectingTimer;
	private float collectSpeed = 0.075f;
	
	void Start () {
	
	}
	
	void Update () {
		collecting();
	}
	
	public void StartCollect()
	{
		collectingTimer = Random.Range(0.5f , 1.5f);
		startCollecting = true;
	}
	
	private void collecting()
	{
		if (startCollecting)
		{
			if (collectingTimer > 0)
			{
				collectingTimer -= Time.deltaTime;
				return;
			}
			this.transform.position = Vector3.Lerp(this.transform.position , collectPoint.position , collectSpeed);
			// The lerp fraction grows by 0.75 per second of collecting (about 0.825 after one
			// second), so the star closes in faster; Vector3.Lerp clamps the fraction at 1.
			collectSpeed += 0.75f * Time.deltaTime;
		}
	}
	
	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.name == "Star Collect Point")
		{
			// Integer Random.Range excludes the upper bound, so this adds 6 to 8 coins.
			CurrentCoinOnBar.instance.AddExtraCoin(Random.Range(6 , 9));
			Destroy(this.gameObject);
		}
	}
}
