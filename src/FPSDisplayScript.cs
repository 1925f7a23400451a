using UnityEngine;

public class FPSDisplayScript : MonoBehaviour {

	float timeA;
	public int fps;
	public int lastFPS;

	public GUIStyle textStyle;

	void Start() {
		// Counts frames over each one-second window of game time.
		timeA = Time.time;
		// The display outlives scene changes, and Time.time goes on across loads.
		DontDestroyOnLoad(this);
	}


	// Update is called once per frame
	void Update () {

		if (Time.time -timeA <= 1)
		{
		
			fps++;
		}
		else
		{
			// One is added because the frame that closes the window is not counted by the
			// increment.
			lastFPS = fps +1;
			timeA = Time.time;
			fps = 0;
		}


	}

	void OnGUI()
	{
		GUI .Label (new Rect(10, 110, 30, 30), "" +lastFPS, textStyle);
	}
}
