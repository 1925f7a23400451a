/*
 * Once collecting starts, pulls a coin toward the object tagged "Coin Collect Point"; on any
 * trigger contact it adds one match coin and destroys the coin's parent.
 */
using UnityEngine;

public class CurrenyHearthController : MonoBehaviour {

	private bool collecting;
	public GameObject coinParent;
	
	private float CollectSpeed = 0.01f;
	
	public void KillObject(){
		collecting = true;
	}
	
	public void CollectCoin() 
	{
		collecting = true;
	}

	public void Update()
	{
		if(collecting)
		{
			GameObject collectPoint = GameObject.FindGameObjectWithTag("Coin Collect Point");
			
			coinParent.transform.position = Vector3.Lerp(coinParent.transform.position, collectPoint.transform.position, CollectSpeed);
			
			// The Lerp factor grows by 1 per second from 0.01, so within about a second it reaches
			// 1 and the coin lands on the point.
			CollectSpeed += 1f * Time.deltaTime;
		}
	}
	
	void OnTriggerEnter(Collider other) {
		CoinController.instance.AddCoin(1);
		Destroy(transform.parent.gameObject);
	}
}
