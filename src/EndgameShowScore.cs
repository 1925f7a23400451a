/*
 * Builds the final score from digit prefabs at start: one instance per decimal digit, parented
 * here and stepped leftward 3 units apart.
 */
using UnityEngine;
using System.Collections.Generic;

public class EndgameShowScore : MonoBehaviour {

	public List<GameObject> allNumber;

	public Transform scoringPos;

	private float numberPos_X = 0;
		
	// Use this for initialization
	void Start () {

		showScore(GameMaster.instance.CurrentScore);
	
	}
	void Update()
	{

	}
	void showScore(int score_int)
	{
		string score_string = score_int.ToString();
		numberPos_X = 0;
	
		foreach(char c in score_string)
		{
			int loc = c;
			// Subtracting 48, the code of '0', turns a digit into its index, so allNumber must
			// hold the ten digit prefabs in order from 0 to 9. For 42, '4' goes at x 0 and '2' at
			// x -3, and scoringPos ends at 1.5.
			loc = loc - 48;

			scoringPos.localPosition = new Vector3(-numberPos_X/2,0,0);

			GameObject number = 
				(GameObject)GameObject.Instantiate
				(
				allNumber[loc],transform.position,Quaternion.identity);

			number.transform.parent = transform;

			number.transform.localPosition = new Vector3(numberPos_X,0,0);
			number.transform.localScale = new Vector3(1,1,1);
			number.transform.localRotation = Quaternion.identity;
			numberPos_X -=  3;
		}
	}
}
