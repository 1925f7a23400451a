/*
 * Sorts the screen into an aspect-ratio bucket, places this transform and the splash screen with
 * fixed values for that bucket, and loads MainGame after 3 seconds.
 */
using UnityEngine;

public class LoadingSceneScript : MonoBehaviour {
	
	float loadTimer = 3;
	public Transform splashScreen;

	// Use this for initialization
	void Start () {

		// The ratio is height over width, so a 1080×1920 portrait screen gives about 1.78 (16:9)
		// and 768×1024 gives about 1.33 (4:3).
		float currentAspectRatio = (float)Screen.height / Screen.width;

		// This default stays in place for any ratio of 1.2 or less, including landscape screens
		// whose ratio is below 1.
		string aspectRatioString = "16:9";

		// The thresholds are tested from largest to smallest, so the first one exceeded sets the
		// bucket. For example, 1.6 fails the 1.75 and 1.65 tests and becomes 16:10.
		if(currentAspectRatio > 1.75)
		{
			aspectRatioString = "16:9";
		}
		else if(currentAspectRatio > 1.65)
		{
			aspectRatioString = "17:10";
		}
		else if(currentAspectRatio > 1.55)
		{
			aspectRatioString = "16:10";
		}
		else if(currentAspectRatio > 1.4)
		{
			aspectRatioString = "3:2";
		}
		else if(currentAspectRatio > 1.2)
		{
			aspectRatioString = "4:3";
		}

		// Each bucket sets its own local position and scale for this transform and the splash
		// screen. Every string assigned above has a case here.
		switch(aspectRatioString)
		{
		case "4:3":
			Debug.Log("aspect ratio is 4:3");

			transform.localPosition = new Vector3(-0.08f, 1.75f, 2.25f);
			transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);

			splashScreen.localPosition = new Vector3(-30.6f, 36.5f, 86.1f);
			splashScreen.localScale = new Vector3(0.25f, 0.25f, 0.25f);
			break;
		case "3:2":
			Debug.Log("aspect ratio is 3:2");
			transform.localPosition = new Vector3(-7.44f, 10.13f, 22.5f);
			transform.localScale = new Vector3(0.7763184f, 0.7763184f, 0.7763184f);

			splashScreen.localPosition = new Vector3(-31.22076f, 38.51136f, 87.99121f);
			splashScreen.localScale = new Vector3(0.3260538f, 0.3260538f, 0.3260538f);
			break;
		case "16:10":
			Debug.Log("aspect ratio is 16:10");
			transform.localPosition = new Vector3(-3.812f, 7.1f, 12.333f);
			transform.localScale = new Vector3(0.8886428f, 0.8886428f, 0.8886428f);


			splashScreen.localPosition = new Vector3(-30.4f, 39.2f, 86.1f);
			splashScreen.localScale = new Vector3(0.42f, 0.42f, 0.42f);
			break;
		case "17:10":
			Debug.Log("aspect ratio is 17:10");
			transform.localPosition = new Vector3(-2.12f, 6f, 7.89f);
			transform.localScale = new Vector3(0.9409f, 0.9409f, 0.9409f);

			splashScreen.localPosition = new Vector3(-30.4f, 39.1f, 86.1f);
			splashScreen.localScale = new Vector3(0.42f, 0.42f, 0.42f);
			break;
		case "16:9":
			Debug.Log("aspect ratio is 16:9");
			transform.localPosition = new Vector3(-0.06723785f, 4.303589f, 2.538666f);
			transform.localScale = new Vector3(1, 1, 1);

			splashScreen.localPosition = new Vector3(-30.69998f, 39.19999f, 86.89994f);
			splashScreen.localScale = new Vector3(0.42f, 0.42f, 0.42f);
			break;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
		// The countdown starts at 3. On the frame it reaches zero or below, the level loads. After
		// that the outer test stays false, so the load runs only once.
		if(loadTimer > 0)
		{
			loadTimer -= Time.deltaTime;

			if(loadTimer <= 0)
			{
				Application.LoadLevel("MainGame");
			}
		}
	}
}
