/*
 * Repositions and rescales a fixed set of scene objects once, at start, to suit the screen aspect
 * ratio that GameMaster reports as a string. Each recognised ratio has its own hand-set block of
 * local positions and scales. It also pushes a chase buffer into CameraBehaviour, and it moves and
 * scales the transform this component sits on. Nothing is recomputed afterwards, so a ratio change
 * after Start has no effect. A ratio string that matches none of the cases leaves every object
 * where the scene placed it.
 */
using UnityEngine;

public class AdjustAspectRatio : MonoBehaviour {
	/// <summary>
	/// Each Transform field below is written by at least one case, so each must be assigned in the
	/// inspector. An unassigned one throws when its line runs, and the rest of Start is then
	/// skipped.
	/// </summary>
	public Transform characterButton;
	public Transform backgroundImage;
    public Transform tutorial;
    public Transform pauseButton;
    public Transform coinCollectPoint;
    public Transform currentScore;
    public Transform character_BackButton;
    public Transform character_BottomNumber;
    public Transform character_ShareButton;
    public Transform credit_BackButton;
    public Transform splashScreen;
    public Transform gameOverTransition;
    public Transform gameOver_Setting;
    public Transform gameOver_Leaderboard;
    public Transform gameOver_Share;
    public Transform gameOver_ObjectToScale;

    /// <summary>
    /// Runs once, so GameMaster.instance and CameraBehaviour.instance must already exist when this
    /// component starts. Both are read through their static instance with no null check.
    /// </summary>
    void Start () {
		// Matching is exact string equality, so the ratio must be formatted exactly as in the case
		// labels (for example "16:9", not "16/9"). There is no default branch.
		switch (GameMaster.instance.aspectRatio)
		{
			// Narrowest supported ratio (4:3 is about 1.33). The scale of this transform grows
			// with the ratio across the cases: 0.75 here, 0.776 at 3:2, 0.889 at 16:10, 0.941 at
			// 17:10 and 1 at 16:9. Over the same range, HUD items such as pauseButton move their x
			// toward the centre, from 6.07 here down to 4.599 at 16:9.
			case "4:3":
				this.transform.localPosition = new Vector3(-0.08f, 1.75f, 2.25f);
				this.transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
				characterButton.localPosition = new Vector3(-6.13f, -8.62f, 228.97f);
				// In every case the background's z scale is twice its x and y scale, up to
				// rounding (here 2.895071 and 5.790142).
				backgroundImage.localScale = new Vector3(2.895071f, 2.895071f, 5.790142f);
                // The tutorial gets the same scale and position in all five cases.
                tutorial.localScale = new Vector3(0.4237739f, 0.4237739f, 0.4237739f);
                tutorial.localPosition = new Vector3(-11.85f, 23.19f, 34.63f);
                pauseButton.localPosition = new Vector3(6.07f, 7.24f, 205.38f);
                coinCollectPoint.localPosition = new Vector3(-8.126f, 12.24241f, 305.6f);
                currentScore.localPosition = new Vector3(6.6f, 9.1f, 223.242f);
                // 4:3 is the only case with a chase buffer of 4; every other ratio sets 7.
                CameraBehaviour.instance.cameraChaseBuffer = 4.0f;
                character_BackButton.localPosition = new Vector3(-5.193f, 7.219f, 0.164f);
                character_BottomNumber.localPosition = new Vector3(-5.13f, -7.489f, 0f);
                character_ShareButton.localPosition = new Vector3(4.26f, -7.02f, -0.1f);
                credit_BackButton.localPosition = new Vector3(-7.58f, 9.839f, 304.311f);
                // The three game-over buttons share y -12.85 and z 305.6 in every case, and only
                // their x values change with the ratio. Leaderboard's x is always 3.87 more than
                // Share's (here -3.31 minus -7.18).
                gameOver_Setting.localPosition = new Vector3(6.93f, -12.85f, 305.6f);
                gameOver_Leaderboard.localPosition = new Vector3(-3.31f, -12.85f, 305.6f);
                gameOver_Share.localPosition = new Vector3(-7.18f, -12.85f, 305.6f);
                // Only the 4:3 case leaves the z scale of gameOver_ObjectToScale at 1 while x and
                // y are 1.333333. The other cases scale it uniformly.
                gameOver_ObjectToScale.localScale = new Vector3(1.333333f, 1.333333f, 1f);
                gameOver_ObjectToScale.localPosition = new Vector3(0f, 2f, 0f);
                splashScreen.localPosition = new Vector3(-30.6f, 36.5f, 86.1f);
                splashScreen.localScale = new Vector3(0.25f, 0.25f, 0.25f);
                // gameOverTransition is scaled to one third here and to 0.42 in every other case,
                // and those other cases also share one position.
                gameOverTransition.localPosition = new Vector3(0.001419067f, -0.0166626f, 184.5871f);
                gameOverTransition.localScale = new Vector3(0.3333333f, 0.3333333f, 0.3333333f);
                break;
			// 3:2 (1.5) uses the same background scale as 16:10. Its splashScreen scale,
			// 0.3260538, lies between the 4:3 value and the 0.42 of the wider ratios.
			case "3:2":
				this.transform.localPosition = new Vector3(-7.44f, 10.13f, 22.5f);
				this.transform.localScale = new Vector3(0.7763184f, 0.7763184f, 0.7763184f);
				characterButton.localPosition = new Vector3(-5.33f, -8.7f, 228.92f);
				backgroundImage.localScale = new Vector3(2.789796f, 2.789796f, 5.57959f);
                tutorial.localScale = new Vector3(0.4237739f, 0.4237739f, 0.4237739f);
                tutorial.localPosition = new Vector3(-11.85f, 23.19f, 34.63f);
                pauseButton.localPosition = new Vector3(5.515f, 7.361f, 205.762f);
                coinCollectPoint.localPosition = new Vector3(-7.396f, 12.308f, 305.955f);
                currentScore.localPosition = new Vector3(5.911f, 9.1f, 223.242f);
                CameraBehaviour.instance.cameraChaseBuffer = 7f;
                character_BackButton.localPosition = new Vector3(-4.58f, 7.22f, 0.16f);
                character_BottomNumber.localPosition = new Vector3(-4.526f, -7.489f, 0f);
                character_ShareButton.localPosition = new Vector3(3.66f, -7.02f, -0.1f);
                credit_BackButton.localPosition = new Vector3(-6.5f, 9.84f, 304.31f);
                gameOver_Setting.localPosition = new Vector3(6.14f, -12.85f, 305.6f);
                gameOver_Leaderboard.localPosition = new Vector3(-2.52f, -12.85f, 305.6f);
                gameOver_Share.localPosition = new Vector3(-6.39f, -12.85f, 305.6f);
                gameOver_ObjectToScale.localScale = new Vector3(1.217112f, 1.217112f, 1.217112f);
                gameOver_ObjectToScale.localPosition = new Vector3(0.044966f, 2.2128f, -67.016f);
                splashScreen.localPosition = new Vector3(-31.22076f, 38.51136f, 87.99121f);
                splashScreen.localScale = new Vector3(0.3260538f, 0.3260538f, 0.3260538f);
                gameOverTransition.localPosition = new Vector3(-0.06785583f, -0.03364563f, 215.3215f);
                gameOverTransition.localScale = new Vector3(0.42f, 0.42f, 0.42f);
                break;
			// 16:10 (1.6) differs from 3:2 mostly in x offsets and in the scale of this transform
			// and of gameOver_ObjectToScale.
			case "16:10":
				this.transform.localPosition = new Vector3(-3.812f, 7.1f, 12.333f);
				this.transform.localScale = new Vector3(0.8886428f, 0.8886428f, 0.8886428f);
				characterButton.localPosition = new Vector3(-4.79f, -8.61f, 228.96f);
				backgroundImage.localScale = new Vector3(2.789796f, 2.789796f, 5.57959f);
                tutorial.localScale = new Vector3(0.4237739f, 0.4237739f, 0.4237739f);
                tutorial.localPosition = new Vector3(-11.85f, 23.19f, 34.63f);
                pauseButton.localPosition = new Vector3(5.14f, 7.4f, 205.89f);
                coinCollectPoint.localPosition = new Vector3(-6.97f, 12.26f, 305.808f);
                currentScore.localPosition = new Vector3(5.526f, 9.1f, 223.242f);
                CameraBehaviour.instance.cameraChaseBuffer = 7f;
                character_BackButton.localPosition = new Vector3(-4.26f, 7.22f, 0.164f);
                character_BottomNumber.localPosition = new Vector3(-4.225f, -7.489f, 0f);
                character_ShareButton.localPosition = new Vector3(2.86f, -7.02f, -0.1f);
                credit_BackButton.localPosition = new Vector3(-6f, 9.84f, 304.31f);
                gameOver_Setting.localPosition = new Vector3(5.64f, -12.85f, 305.6f);
                gameOver_Leaderboard.localPosition = new Vector3(-2.07f, -12.85f, 305.6f);
                gameOver_Share.localPosition = new Vector3(-5.94f, -12.85f, 305.6f);
                gameOver_ObjectToScale.localScale = new Vector3(1.148219f, 1.148219f, 1.148219f);
                gameOver_ObjectToScale.localPosition = new Vector3(0.03f, 2f, -45.75f);
                splashScreen.localPosition = new Vector3(-30.4f, 39.2f, 86.1f);
                splashScreen.localScale = new Vector3(0.42f, 0.42f, 0.42f);
                gameOverTransition.localPosition = new Vector3(-0.06785583f, -0.03364563f, 215.3215f);
                gameOverTransition.localScale = new Vector3(0.42f, 0.42f, 0.42f);
                break;
			// 17:10 (1.7) and 16:9 are the only cases that log the detected ratio.
			case "17:10":
				Debug.Log("aspect ratio is 17:10");
				this.transform.localPosition = new Vector3(-2.12f, 6.0f, 7.89f);
				this.transform.localScale = new Vector3(0.9409f, 0.9409f, 0.9409f);
				characterButton.localPosition = new Vector3(-4.46f, -8.610004f, 228.97f);
				backgroundImage.localScale = new Vector3(2.68452f, 2.68452f, 5.36904f);
                tutorial.localScale = new Vector3(0.4237739f, 0.4237739f, 0.4237739f);
                tutorial.localPosition = new Vector3(-11.85f, 23.19f, 34.63f);
                pauseButton.localPosition = new Vector3(4.798f, 7.403f, 205.889f);
                coinCollectPoint.localPosition = new Vector3(-6.604f, 12.264f, 305.668f);
                currentScore.localPosition = new Vector3(5.157f, 9.1f, 223.242f);
                CameraBehaviour.instance.cameraChaseBuffer = 7f;
                character_BackButton.localPosition = new Vector3(-3.94f, 7.22f, 0.16f);
                character_BottomNumber.localPosition = new Vector3(-3.892f, -7.489f, 0f);
                credit_BackButton.localPosition = new Vector3(-5.56f, 9.84f, 304.31f);
                gameOver_Setting.localPosition = new Vector3(5.25f, -12.85f, 305.6f);
                gameOver_Leaderboard.localPosition = new Vector3(-1.71f, -12.85f, 305.6f);
                gameOver_Share.localPosition = new Vector3(-5.58f, -12.85f, 305.6f);
                gameOver_ObjectToScale.localScale = new Vector3(1.09f, 1.09f, 1.09f);
                gameOver_ObjectToScale.localPosition = new Vector3(0f, 2f, -27.78f);
                splashScreen.localPosition = new Vector3(-30.4f, 39.1f, 86.1f);
                splashScreen.localScale = new Vector3(0.42f, 0.42f, 0.42f);
                gameOverTransition.localPosition = new Vector3(-0.06785583f, -0.03364563f, 215.3215f);
                gameOverTransition.localScale = new Vector3(0.42f, 0.42f, 0.42f);
                break;
			// 16:9 (about 1.78) is the widest case. It is the only one that gives this transform
			// and gameOver_ObjectToScale unit scale, and it places gameOver_ObjectToScale at its
			// local origin.
			case "16:9":
				Debug.Log("aspect ratio is 16:9");
				this.transform.localPosition = new Vector3(-0.06723785f, 4.303589f, 2.538666f);
				this.transform.localScale = new Vector3(1, 1, 1);
				characterButton.localPosition = new Vector3(-4.25f, -8.610004f, 228.97f);
				backgroundImage.localScale = new Vector3(2.631883f,2.631882f,5.263765f);
                tutorial.localScale = new Vector3(0.4237739f, 0.4237739f, 0.4237739f);
                tutorial.localPosition = new Vector3(-11.85f, 23.19f, 34.63f);
                pauseButton.localPosition = new Vector3(4.599f, 7.403f, 205.889f);
                coinCollectPoint.localPosition = new Vector3(-6.408974f, 12.24241f, 305.6f);
                currentScore.localPosition = new Vector3(4.95f, 9.1f, 223.242f);
                CameraBehaviour.instance.cameraChaseBuffer = 7f;
                character_BackButton.localPosition = new Vector3(-3.772f, 7.219f, 0.164f);
                character_BottomNumber.localPosition = new Vector3(-3.705f, -7.489f, 0f);
                character_ShareButton.localPosition = new Vector3(2.86f, -7.02f, -0.1f);
                credit_BackButton.localPosition = new Vector3(-5.303f, 9.839f, 304.311f);
                gameOver_Setting.localPosition = new Vector3(5.33f, -12.85f, 305.6f);
                gameOver_Leaderboard.localPosition = new Vector3(-1.68f, -12.85f, 305.6f);
                gameOver_Share.localPosition = new Vector3(-5.55f, -12.85f, 305.6f);
                gameOver_ObjectToScale.localScale = new Vector3(1f, 1f, 1f);
                gameOver_ObjectToScale.localPosition = new Vector3(0f, 0f, 0f);
                splashScreen.localPosition = new Vector3(-30.69998f, 39.19999f, 86.89994f);
                splashScreen.localScale = new Vector3(0.42f, 0.42f, 0.42f);
                gameOverTransition.localPosition = new Vector3(-0.06785583f, -0.03364563f, 215.3215f);
                gameOverTransition.localScale = new Vector3(0.42f, 0.42f, 0.42f);
				break;
		}
	}

	void Update () {
	}
}
