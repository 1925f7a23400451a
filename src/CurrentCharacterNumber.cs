/*
 * Shows the number of owned characters as digit prefabs under CharacterNumPos, destroying the
 * previous digits each time ChangeCurrentCharacterNumber runs.
 */
using UnityEngine;
using System.Collections.Generic;

public class CurrentCharacterNumber : MonoBehaviour {
	public static CurrentCharacterNumber instance { get; private set; }
	
	public List<GameObject> allNumber;
	public Transform CharacterNumPos;
	
	private float numberPos_X;
	private List<GameObject> previousNumber;
	
	void Awake(){
		instance = this;		
	}
	
	// Use this for initialization
	void Start () {
		// Start creates the list before the first draw, so redraw calls must come after Start.
		previousNumber = new List<GameObject>();
		ChangeCurrentCharacterNumber();
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void ChangeCurrentCharacterNumber(){

		int charaNum = GameMaster.instance.ownedCharacter.Count;

		string tempStr = charaNum.ToString();

		numberPos_X = 0;

		foreach (GameObject gmObj in previousNumber) {
			Destroy(gmObj);		
		}
		
		previousNumber.Clear();
		
		foreach (char c in tempStr) {

			int tempInt = c;
			tempInt -= 48;

			// The anchor moves right as far as the newest digit sits left: for 12 it ends at x
			// 3.5, with the digits at 0 and -3.5 inside it.
			CharacterNumPos.localPosition = new Vector3(-numberPos_X,0,0);

			GameObject tempObj = (GameObject) Instantiate( allNumber[tempInt], transform.position, Quaternion.identity);
			tempObj.transform.parent = CharacterNumPos;
			tempObj.transform.localPosition = new Vector3(numberPos_X,0,0);
			tempObj.transform.localScale = new Vector3(1,1,1);
			tempObj.transform.localRotation = Quaternion.identity;
			
			previousNumber.Add(tempObj);
			
			numberPos_X -= 3.5f;
		}
	}
}
