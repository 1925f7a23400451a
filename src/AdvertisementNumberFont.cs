/*
 * Awards a random coin reward at start and spells the amount out with one digit prefab per
 * character.
 */
using UnityEngine;
using System.Collections.Generic;

public class AdvertisementNumberFont : MonoBehaviour {
	public List<GameObject> allNumber;
	public Transform scoringPos;
	
	private float numberPos_X = 3f;
	
	void Start () {
		GetCoin();
	}
	
	void Update () {
	}

    public void GetCoin()
    {
        // Integer Random.Range excludes the max, so the reward is 300 to 700, which is always
        // three digits.
        int thisAmount = Random.Range(300, 701);
        ShowAmount(thisAmount);
        CoinController.instance.AddCoin(thisAmount);
    }

	public void ShowAmount(int amount_int)
	{
		string amount = amount_int.ToString();
		numberPos_X = 3f;
		foreach(char c in amount)
		{
			int cInt = c;
			// Subtracting 48, the character code of '0', turns a digit character into its index
			// 0-9 in allNumber.
			cInt -= 48;

			scoringPos.localPosition = new Vector3(-(numberPos_X) , 0 , 0);

			GameObject newNumber = (GameObject) Instantiate(allNumber[cInt] , this.transform.position , Quaternion.identity);
			newNumber.transform.parent = this.transform;
			newNumber.transform.localPosition = new Vector3(numberPos_X , 0 , 0);
			newNumber.transform.localScale = new Vector3(1f , 1f , 1f);
			newNumber.transform.localRotation = Quaternion.identity;

			// For 523 the digits land at x 3, 0 and -3, and scoringPos ends at x 3.
			numberPos_X -= 3f;
		}
	}
}
