/*
 * Animates the result screen's coin bar. It starts at the saved total, waits a second, then counts
 * up by this match's coins while CoinController drains its own counter, with particles, a pulsing
 * number and a star sound. The bar clip is scrubbed by hand, with 500 coins filling 84% of it, and
 * reaching 500 shows the gacha box button. The new total is written to GameMaster at once, and
 * AddExtraCoin can raise it mid-count.
 */
using UnityEngine;
using System.Collections.Generic;

public class CurrentCoinOnBar : MonoBehaviour {
	public static CurrentCoinOnBar instance { get; private set; }
	
	public List<GameObject> allNumber;
	public Transform scoringPos;

	public Animation barAnimation;
	public Animation gachaBoxAnimation;
	public Animation numberScaleAnimation;
	public GameObject particle;
	public GameObject particle2;

	public GameObject gachaBox_Button;
	public AudioClip collectStarSound;
	public AudioSource myAudio;
	
	private float numberPos_X;
	private List<GameObject> previousNumber;

	private bool startCountingCoin;
	private int currentShowCoin;
	private int coinToAdd;
	private int totalShowCoin;

	private float clearSpeedTimer = 1f;
	private float countingTimer = 1f;
	private float countingSpeed = 1.5f;

	void Awake(){
		previousNumber = new List<GameObject>();
		instance = this;
	}
	
	// Use this for initialization
	void Start () {
		barAnimation.Play();
		// Speed 0 lets the code set the clip time directly; for example, 250 coins put it at 0.84
		// × 0.5 = 42% of its length.
		barAnimation["Take 001"].speed = 0;

		currentShowCoin = GameMaster.instance.CurrentCoin;
		coinToAdd = GameMaster.instance.CurrentMatchCoin;
		totalShowCoin = currentShowCoin + coinToAdd;
		Debug.Log("totalShowCoin : "+totalShowCoin);
		barAnimation["Take 001"].time = barAnimation["Take 001"].length * 0.84f *(currentShowCoin/500f);
		GameMaster.instance.CurrentCoin = totalShowCoin;
		showNumber(currentShowCoin);
	}
	
	// Update is called once per frame
	void Update () {

		CountingCoin();
	}

	void CountingCoin(){

		//wait for starting
		if(!startCountingCoin && (currentShowCoin < totalShowCoin)){
			// One-second delay before counting starts; AddExtraCoin zeroes this timer to skip it.
			countingTimer -= Time.deltaTime;
			if(countingTimer <= 0){
				startCountingCoin = true;
				CoinController.instance.DecreaseCoin();
			}
			return;
		}
		else{
			if(currentShowCoin >= totalShowCoin){
				clearSpeedTimer -= Time.deltaTime;
				if(clearSpeedTimer <= 0){
					coinToAdd = 0;
				}
			}
		}

		if(!particle.activeSelf){
			particle.SetActive(true);
			particle2.SetActive(true);
		}

		// At least one coin is added per frame: 30 coins over 1.5 s at 50 fps gives 0.4, which is
		// raised to 1.
		float floatCoinAdd = coinToAdd * Time.deltaTime / countingSpeed;
		if(floatCoinAdd < 1){
			floatCoinAdd = 1;
		}

		currentShowCoin += (int)floatCoinAdd;
		if(currentShowCoin >= totalShowCoin){
			currentShowCoin = totalShowCoin;
			startCountingCoin = false;

			particle.SetActive(false);
			particle2.SetActive(false);
		}
		else{
			//add scaling effect
			if(numberScaleAnimation["Take 001"].time >= 0.05f){
				numberScaleAnimation.Stop();
				myAudio.PlayOneShot(collectStarSound);
			}
			numberScaleAnimation.Play();
		}


		// From 500 coins up, the bar stays pinned at 84% and the gacha box button appears.
		if(currentShowCoin >= 500){
			barAnimation["Take 001"].time = barAnimation["Take 001"].length * 0.84f;
			gachaBox_Button.SetActive(true);
			if(!gachaBoxAnimation.isPlaying){
				gachaBoxAnimation.Play();
			}
		}
		else{
			barAnimation["Take 001"].time = barAnimation["Take 001"].length * 0.84f *(currentShowCoin/500f);
		}

		showNumber(currentShowCoin);
	}

	public void AddExtraCoin(int amount){
		countingTimer = 0;
		coinToAdd += amount;
		totalShowCoin += amount;
		GameMaster.instance.CurrentCoin = totalShowCoin;
		// Using 0.5 instead of 1.5 makes the rest of the count three times as fast.
		countingSpeed = 0.5f;
	}

	private void showNumber(int num_int){
		string tempStr = num_int.ToString();
		
		numberPos_X = 0;
		
		foreach (GameObject gmObj in previousNumber) {
			Destroy(gmObj);		
		}
		
		previousNumber.Clear();
		
		foreach (char c in tempStr) {
			
			int tempInt = c;
			tempInt -= 48;
			
			// The anchor shifts right as far as each digit sits left: for 123 it ends at x 6, with
			// the digits at 0, -3 and -6 inside it.
			scoringPos.localPosition = new Vector3(numberPos_X,0,0);
			
			GameObject tempObj = (GameObject) Instantiate( allNumber[tempInt], transform.position, Quaternion.identity);
			tempObj.transform.parent = scoringPos;
			tempObj.transform.localPosition = new Vector3(-numberPos_X,0,0);
			tempObj.transform.localScale = new Vector3(1,1,2);
			tempObj.transform.localRotation = Quaternion.identity;
			
			previousNumber.Add(tempObj);
			
			numberPos_X += 3f;
		}
	}
}
