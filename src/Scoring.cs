/*
 * Turns height into a score, raises GameMaster's current score only when the new value is higher,
 * and draws it as a row of digit objects that is rebuilt on each change. GameOver is registered on
 * GameMaster's static event in Awake and removed in OnDestroy, and it copies the current score to
 * the highest score when the current one is greater.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Turns the player's height into the run's score, one point per 4 units, and keeps the best score
/// at game over.
/// </summary>
public class Scoring : MonoBehaviour {
	public static Scoring instance { get; private set; }

	public List<GameObject> allNumber;

	private float numberPos_X;
	private List<GameObject> previousNumber = new List<GameObject>();

	void Awake(){
		instance = this;
		GameMaster.GameOverEvent += GameOver;
	}

	// Use this for initialization
	void Start () {
		showScore(GameMaster.instance.CurrentScore);
	}

	void OnDestroy(){
		GameMaster.GameOverEvent -= GameOver;
	}

	public void ScoreCounting(float height){
		// The cast truncates toward zero, so a height of 10 gives 2 and a height of 3.9 gives 0.
		int score = (int)(height / 4f);

		if(score > GameMaster.instance.CurrentScore){
			GameMaster.instance.CurrentScore = score;
			showScore(score);
		}
	}

	void GameOver(){
		if(GameMaster.instance.CurrentScore > GameMaster.instance.HighestScore){
			GameMaster.instance.HighestScore = GameMaster.instance.CurrentScore;
		}
	}

	private void showScore(int score_int){
		string tempStr = score_int.ToString();

		numberPos_X = 0;

		foreach (GameObject gmObj in previousNumber) {
			Destroy(gmObj);
		}

		previousNumber.Clear();

		foreach (char c in tempStr) {

			int tempInt = c;
			// Subtracting 48, the character code of '0', turns each digit character into 0–9, so
			// allNumber must hold the ten digit prefabs in that order.
			tempInt -= 48;

			GameObject tempObj = (GameObject) Instantiate( allNumber[tempInt], transform.position, Quaternion.identity);
			tempObj.transform.parent = transform;
			tempObj.transform.localPosition = new Vector3(numberPos_X,0,0);
			tempObj.transform.localScale = new Vector3(1,1,1);
			tempObj.transform.localRotation = Quaternion.identity;

			previousNumber.Add(tempObj);

			numberPos_X -= 3f;
		}
	}
}
