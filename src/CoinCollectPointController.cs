using UnityEngine;

public class CoinCollectPointController : MonoBehaviour {
	
	public Animation collectCoinAnimation;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Stop before Play restarts the collect animation on every coin rather than letting it run on.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		collectCoinAnimation.Stop();
		collectCoinAnimation.Play();
	}
}
