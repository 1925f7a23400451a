/*
 * Gives a star a random starting point in its spin clip. Once told to collect, it waits a random
 * delay and then eases toward the collect point, faster each frame. When it touches an object
 * named Coin Collect Point, it adds coins and destroys itself.
 */
using UnityEngine;

public class PlatformPresentStarBehaviour : MonoBehaviour {

	public Animation starSelfRotateAnimation;

	public Vector2 coinRange;

	GameObject collectPoint;
	bool collecting = false;

	float collectTimer = 0.5f;
	float collectSpeed = 0.01f;
	
	// Use this for initialization
	void Start () {
		float starTime = Random.Range(0, starSelfRotateAnimation["Take 001"].clip.length);
		starSelfRotateAnimation["Take 001"].time = starTime;
	}

	//SOME STAR WILL DESTORY IN OTHER SCRIPT
	
	// Update is called once per frame
	void Update () {
		Collecting();
	}

	public void StartCollecting(GameObject collectPointTemp)
	{
		// The delay becomes 0.5 plus 0 to 1 seconds, so the stars of one group leave at different
		// times.
		collectTimer += Random.Range(0, 1.0f); 
		collecting = true;
		collectPoint = collectPointTemp;

	}

	void Collecting()
	{
		if(collecting)
		{
			collectTimer -= Time.deltaTime;

			if(collectTimer <= 0)
			{
				// The lerp fraction starts at 0.01 and grows by 1 per second, so the star closes
				// the gap faster and faster. Once the fraction reaches 1, it lands on the point.
				transform.position = Vector3.Lerp(transform.position, collectPoint.transform.position, collectSpeed);

				collectSpeed += 1 * Time.deltaTime;
			}
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.name == "Coin Collect Point")
		{
			// The integer Random.Range leaves out its upper bound, so a coinRange of (5, 10) gives
			// 5 to 9 coins.
			CoinController.instance.AddCoin(Random.Range((int)coinRange.x, (int)coinRange.y));

			Destroy(gameObject);
		}
	}
}
