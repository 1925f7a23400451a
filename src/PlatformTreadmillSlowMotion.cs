using UnityEngine;

public class PlatformTreadmillSlowMotion : MonoBehaviour {

	public AudioSource thisAudio;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// Keeps the pitch equal to timeScale, so slow motion slows the sound too.
		if(thisAudio.pitch != Time.timeScale)
		{
			thisAudio.pitch = Time.timeScale;
		}
	}
}
