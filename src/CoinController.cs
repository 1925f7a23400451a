/*
 * Keeps count of the coins picked up in the current match, mirrors the count into GameMaster, and
 * draws it as digit prefabs with a star icon beside them. DecreaseCoin starts a drain that empties
 * the counter over roughly 1.5 s, which the result bar triggers while it counts the same coins up.
 */
using UnityEngine;
using System.Collections.Generic;

public class CoinController : MonoBehaviour 
{
	public static CoinController instance { get; private set; }

	public List<GameObject> allNumber;

	public GameObject currencyStar;
	private float numberPos_X;
	private List<GameObject> previousNumber;
	
	private int currentCoin;
	private float starPosX;

	private bool startDecrease;
	private float decreaseRate;
	
	// Use this for initialization
	void Start () {
		previousNumber = new List<GameObject>();
		
		instance = this;
		
		currentCoin = 0;

		starPosX = currencyStar.transform.localPosition.x;
		
		showCoin(currentCoin);
	}
	
	// Update is called once per frame
	void Update () {
		DecreasingCoin();
	}

	public void AddCoin(int coinToAdd){		
		currentCoin += coinToAdd;
		
		GameMaster.instance.CurrentMatchCoin = currentCoin;
		
		showCoin(currentCoin);
	}
	
	public void AddTotalCoin(int coinToAdd){
		GameMaster.instance.CurrentCoin += coinToAdd;
	}
	
	public void DecreaseCoin(){
		startDecrease = true;
		// The rate equals the starting total, so the drain takes about 1.5 s. For example, 30
		// coins at 60 fps lose about 0.33 per frame, and the int cast truncates 29.67 to 29, so
		// any positive step drops at least one coin.
		decreaseRate = currentCoin;
		if(decreaseRate < 1){
			decreaseRate = 1;
		}
	}
	
	private void DecreasingCoin(){
		if(startDecrease){
			float floatCoin = currentCoin;
			floatCoin -= (decreaseRate * Time.deltaTime / 1.5f);
			currentCoin = (int) floatCoin;
			
			if(currentCoin <= 0){
				currentCoin = 0;
				startDecrease = false;
			}

			showCoin(currentCoin);
		}
	}

	private void showCoin(int coin_int){
		string tempStr = coin_int.ToString();

		numberPos_X = 0;

		foreach (GameObject gmObj in previousNumber) {
			Destroy(gmObj);		
		}
		
		previousNumber.Clear();
		
		foreach (char c in tempStr) {

			// Subtracting 48 turns the characters '0' to '9' into indices 0 to 9 of allNumber.
			int tempInt = c;
			tempInt -= 48;

			GameObject tempObj = (GameObject) Instantiate( allNumber[tempInt], transform.position, Quaternion.identity);
			tempObj.transform.parent = transform;
			tempObj.transform.localPosition = new Vector3(numberPos_X,0,0);
			tempObj.transform.localScale = new Vector3(1,1,1);
			tempObj.transform.localRotation = Quaternion.identity;

			previousNumber.Add(tempObj);

			// The star follows the last digit: for 42, the digits sit at x 0 and -3, and the star
			// at -3 + starPosX.
			currencyStar.transform.localPosition = new Vector3(numberPos_X + starPosX,currencyStar.transform.localPosition.y,0);

			numberPos_X -= 3f;
		}
	}
}
