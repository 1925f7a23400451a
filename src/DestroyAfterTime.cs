using UnityEngine;

public class DestroyAfterTime : MonoBehaviour {

	// Use this for initialization
	void Start () {
			
	}
	
	// Update is called once per frame
	void Update () {
			// Counts down from three seconds of frame time, so the object lives about three
			// seconds after it is enabled.
			destroyTimer -= Time.deltaTime;
			if(destroyTimer <= 0)
				Destroy(this.gameObject);
	}

	private float destroyTimer = 3f;

}
