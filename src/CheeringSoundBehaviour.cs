using UnityEngine;

/// <summary>
/// Survives scene loads so the cheer keeps playing, then removes itself after 5 seconds.
/// </summary>
public class CheeringSoundBehaviour : MonoBehaviour {
	
	private float destroyTimer = 5f;
	
	// Use this for initialization
	void Start () {
		DontDestroyOnLoad(gameObject);
	}
	
	// Update is called once per frame
	void Update () {
		destroyTimer -= Time.deltaTime;
		if(destroyTimer <= 0){
			Destroy(gameObject);
		}
	}
}
