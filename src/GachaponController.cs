/*
 * Spawns the character that a paid gachapon draw produces and decides whether it is new.
 * DrawRandomCharacter charges 500 coins through GameMaster, instantiates a random character and
 * its name label, then calls CheckIfOwned. CheckIfOwned either shows the try-again label or
 * celebrates, adds the character to GameMaster's owned list and requests achievements. Update
 * spins the spawned character while startRotate is set. BuyAgain stops the spin and destroys the
 * spawned character and label so the next draw starts clean.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31;

public class GachaponController : MonoBehaviour {

	public Transform gachaSpawnPoint;
	public Transform namingPos;
	public GameObject font_New;
	public GameObject font_TryAgain;
	public GameObject cheeringSoundPrefab;
	public GameObject confettiPrefab;
	public Transform confettiPos;
	public GameObject topLeftCoin;

	private List<GameObject> allCharacter = new List<GameObject>();
	private List<string> ownedCharacter = new List<string>();
	private string newCharacterName;
	private GameObject newCharacter;
	private bool startRotate = false;
	private float rotateSpeed = 30;
	private List<GameObject> characterNaming = new List<GameObject>();
	private GameObject previousCharacter;
	private GameObject previousFont;
	

	// Use this for initialization
	void Start () {
		allCharacter = GameMaster.instance.AllCharacterList();
		characterNaming = GameMaster.instance.allCharacterNaming;
		topLeftCoin.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		if (startRotate) {
			CharacterRotate();
		}
	}

	public void DrawRandomCharacter(){
		// When the spend fails, nothing is spawned and no state changes.
		if (!GameMaster.instance.UsedCoin(500)) {
			return;
		}

		startRotate = true;
		rotateSpeed = 30;
		
		// Only the front of the list is drawable. With 40 characters and 5 unlockable ones, rand
		// falls in 0 to 34, so the last 5 never come from a paid draw. characterNaming is indexed
		// with the same rand, so both lists must share order.
		int index = allCharacter.Count - GameMaster.instance.totalUnlockableCharacter;
		int rand = Random.Range(0, index);
		newCharacter = (GameObject)Instantiate(allCharacter[rand], transform.position, Quaternion.identity);
		newCharacter.transform.parent = transform;
		newCharacter.transform.position = gachaSpawnPoint.position;
		newCharacter.transform.localScale = new Vector3(2.0f, 2.0f, 2.0f);
		newCharacterName = allCharacter[rand].name;
		// Kept so BuyAgain can destroy this instance and its label.
		previousCharacter = newCharacter;

		GameObject font = Instantiate(characterNaming[rand]) as GameObject;
		font.transform.position = namingPos.position;
		font.transform.eulerAngles = new Vector3(0, 340, 0);
		font.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
		previousFont = font;
		
		GameMaster.instance.CurrentGachaCharacter = newCharacterName;
		CheckIfOwned();
	}

	private void CharacterRotate(){
		// Turns by rotateSpeed degrees each frame, so the spin rate follows the frame rate. The
		// speed drops by 35 per second and holds at 2, reaching that floor about 0.8 seconds after
		// starting at 30.
		newCharacter.transform.Rotate(Vector3.down * rotateSpeed);
		rotateSpeed -= 35 * Time.deltaTime;
		
		if (rotateSpeed <= 2.0f) {
			rotateSpeed = 2.0f;
		}
	}

	public void BuyAgain(){
		startRotate = false;
		font_New.SetActive(false);
		font_TryAgain.SetActive(false);
		Destroy(previousCharacter);
		Destroy(previousFont);
	}

	private void CheckIfOwned(){
		ownedCharacter = GameMaster.instance.OwnedCharacter();
		Dictionary<string, string> flurryParams = new Dictionary<string, string>();
		flurryParams.Add ("character", newCharacterName);
		
		// Linear search by name against the fresh copy of the owned list taken above.
		for (int i=0; i<ownedCharacter.Count; i++) {
			if (ownedCharacter[i] == newCharacterName) {
				font_New.SetActive(false);
				font_TryAgain.SetActive(true);
				
				flurryParams.Add ("isOwned", "true");
				FlurryAnalytics.logEvent("Gachapon", flurryParams, false);
				return;
			}
		}
		flurryParams.Add ("isOwned", "false");

		if (!GameMaster.instance.MuteSound) {
			Instantiate(cheeringSoundPrefab, Vector3.zero, Quaternion.identity);
		}
		Instantiate(confettiPrefab, confettiPos.position, confettiPos.rotation);
		
		font_New.SetActive(true);
		font_TryAgain.SetActive(false);
		GameMaster.instance.AddNewCharacterToList(newCharacterName);
		
		if (GameMaster.instance.isInternetReachable) {
			PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_FIRST_CHARACTER", true);
			// Counts are read after AddNewCharacterToList, so the new character is included. Each
			// threshold is checked on its own, so reaching 12 requests the first, 5 and 10
			// achievements again.
			if (GameMaster.instance.ownedCharacter.Count >= 5) {
				PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_5_CHARACTERS", true);
			}
			
			if (GameMaster.instance.ownedCharacter.Count >= 10) {
				PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_10_CHARACTERS", true);
			}
			
			if (GameMaster.instance.ownedCharacter.Count >= 20) {
				PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_20_CHARACTERS", true);
			}
			
			if (GameMaster.instance.ownedCharacter.Count >= 30) {
				PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_30_CHARACTERS", true);
			}
		}
	}

	private void OnGUI(){
	}
}
