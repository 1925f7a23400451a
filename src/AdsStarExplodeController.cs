/*
 * Holds a group of stars and can set every one of them collecting, each after its own random
 * delay.
 */
using UnityEngine;
using System.Collections.Generic;

public class AdsStarExplodeController : MonoBehaviour {
	public List<AdsStarCollectingController> allStar;
	
	void Start () {
	
	}
	
	void Update () {
	
	}
	
	private void StartCollecting()
	{
		for (int i=0; i<allStar.Count; i++)
		{
			allStar[i].StartCollect();
		}
	}
}
