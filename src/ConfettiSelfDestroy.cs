using UnityEngine;

/// <summary>
/// Removes the confetti object 5 seconds after it spawns.
/// </summary>
public class ConfettiSelfDestroy : MonoBehaviour {

	private float destroyTimer = 5f;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		destroyTimer -= Time.deltaTime;
		if(destroyTimer <= 0){
			Destroy(gameObject);
		}
	}
}
