using UnityEngine;

public class HighScoreObjectController : MonoBehaviour {
	private int highScore;

	// Use this for initialization
	void Start () {
		highScore = GameMaster.instance.HighestScore;

		// Scores of 0 or 1 leave the marker where it was placed; otherwise it sits 4 units per
		// point, e.g. score 10 at y = 40.
		if(highScore > 1)
		{
			transform.position = new Vector3(transform.position.x, highScore * 4, transform.position.z);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
