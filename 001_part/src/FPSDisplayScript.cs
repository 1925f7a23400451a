using UnityEngine;

public class FPSDisplayScript : MonoBehaviour {

	float timeA;
	public int fps;
	public int lastFPS;

	public GUIStyle textStyle;

	void Start() {
		// Counts frames over each one-second window measured from level load time.
		timeA = Time.timeSinceLevelLoad;
		// The display outlives scene changes, but Time.timeSinceLevelLoad resets on each load,
		// which can make the current window run long.
		DontDestroyOnLoad(this);
	}


	// Update is called once per frame
	void Update () {

		if (Time.timeSinceLevelLoad -timeA <= 1)
		{
		
			fps++;
		}
		else
		{
			// One is added because the frame that closes the window is not counted by the
			// increment.
			lastFPS = fps +1;
			timeA = Time.timeSinceLevelLoad;
			fps = 0;
		}


	}

	void OnGUI()
	{
		GUI .Label (new Rect(10, 110, 30, 30), "" +lastFPS, textStyle);
	}
}
