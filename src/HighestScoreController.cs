/*
 * Shows the stored highest score by spawning one digit prefab per character of the score, stepping
 * 3 units along negative local x for each digit.
 */
using UnityEngine;
using System.Collections.Generic;

public class HighestScoreController : MonoBehaviour {

	public List<GameObject> allNumber;
	public Transform highScorePos;
	float numberPos_X;

	int currentHighScore;

	// Use this for initialization
	void Start () {
		currentHighScore = GameMaster.instance.HighestScore;

		ShowHighScore(currentHighScore);
	}

	void ShowHighScore(int highScore)
	{
		string scoreString = highScore.ToString();
		numberPos_X = 0;
		foreach(char c in scoreString)
		{
			int number = c;
			// Subtracting 48 (the code of '0') turns the character into 0–9, so allNumber must
			// hold ten prefabs in order 0 to 9.
			number = number - 48;

			// This runs before the decrement, so highScorePos ends at half the last digit's
			// offset. For example, for 123 the digits sit at 0, -3 and -6, and highScorePos ends
			// at x = 3.
			highScorePos.localPosition = new Vector3(-numberPos_X / 2, 0, 0);

			GameObject newNumber = (GameObject)Instantiate(allNumber[number], transform.position, Quaternion.identity);
			newNumber.transform.parent = this.transform;
			newNumber.transform.localPosition = new Vector3(numberPos_X, 0, 0);
			newNumber.transform.localScale = new Vector3(1, 1, 2);
			newNumber.transform.localRotation = Quaternion.identity;


			numberPos_X -= 3;
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
