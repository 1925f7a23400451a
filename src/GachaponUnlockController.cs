/*
 * Spawns the character that the unlock box hands out and always treats it as newly gained.
 * DrawRandomCharacter looks up the character named by the unlockable PlayerPrefs string,
 * instantiates it and its name label, and calls CheckIfOwned. CheckIfOwned logs the draw, plays
 * confetti and optional cheering, adds the character to GameMaster's owned list and requests
 * achievements. Update spins the character while startRotate is set; BuyAgain stops it and
 * destroys the spawned pair.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31;

public class GachaponUnlockController : MonoBehaviour {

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
		startRotate = true;
		rotateSpeed = 30;

		// No coins are spent here. The index from FindCharacter is used directly on both
		// allCharacter and characterNaming, so it must be valid in both.
		int rand = GameMaster.instance.FindCharacter(PlayerPrefs.GetString("unlockable"));
		newCharacter = (GameObject)Instantiate(allCharacter[rand], transform.position, Quaternion.identity);
		newCharacter.transform.parent = transform;
		newCharacter.transform.position = gachaSpawnPoint.position;
		newCharacter.transform.localScale = new Vector3(2.0f, 2.0f, 2.0f);
		newCharacterName = allCharacter[rand].name;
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
		// The spin is per frame, not per second; from 30 the speed loses 35 per second and holds
		// at 2 after about 0.8 seconds.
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
		// No ownership check runs; the event carries only the character name, and the celebration
		// always plays.
		Dictionary<string, string> flurryParams = new Dictionary<string, string>();
		flurryParams.Add ("character", newCharacterName);
		FlurryAnalytics.logEvent("Gachapon", flurryParams, false);
		
		if (!GameMaster.instance.MuteSound) {
			Instantiate(cheeringSoundPrefab, Vector3.zero, Quaternion.identity);
		}
		Instantiate(confettiPrefab, confettiPos.position, confettiPos.rotation);
		
		font_New.SetActive(true);
		GameMaster.instance.AddNewCharacterToList(newCharacterName);
		
		if (GameMaster.instance.isInternetReachable) {
			PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_FIRST_CHARACTER", true);
			// Thresholds are read after the add above and checked independently, so each
			// qualifying one is requested on every unlock.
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
