/*
 * Holds a group of stars, finds the collect point by tag in Start, and sends every star toward it
 * on request. The object destroys itself 5 seconds after it starts.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlatformPresentStarExplode : MonoBehaviour {

	public List<PlatformPresentStarBehaviour> allStar;

	GameObject collectPoint;

	float autoDestroyTimer = 5;

	// Use this for initialization
	void Start () {
		collectPoint = GameObject.FindGameObjectWithTag("Coin Collect Point");
	}
	
	// Update is called once per frame
	void Update () {
		AutoSelfDestroy();
	}

	/// <summary>
	/// Start must have run first. Before that, collectPoint is still null when it is passed to the
	/// stars.
	/// </summary>
	public void StartCollectStar()
	{
		for(int i = 0; i < allStar.Count; i++)
		{
			allStar[i].StartCollecting(collectPoint);
		}
	}

	void AutoSelfDestroy()
	{
		autoDestroyTimer -= Time.deltaTime;

		if(autoDestroyTimer <= 0)
		{
			Destroy(gameObject);
		}
	}
}
