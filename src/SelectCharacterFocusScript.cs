/*
 * Treats whichever carousel slot enters its trigger as the focused character. It restores the
 * previous slot, plays the new one's animation if owned, picks the icon, share button and
 * background for its state, and shows its name and description objects. While enabled, it listens
 * to GameMaster's pick, purchase and purchase-complete events and applies them to the focused
 * slot. The slot named "dice" is the random pick: it never animates, hides the share button and
 * uses the last naming entry.
 */
using UnityEngine;
using System.Collections.Generic;

public class SelectCharacterFocusScript : MonoBehaviour {
	public Transform focusPoint;
	public Transform namingPos;
	public Transform descriptionPos;
	
	public AudioSource scroll_AudioSource;
	public AudioClip scroll_Sound;
	public GameObject transactionBackground;
	public GameObject cheeringSoundPrefab;
	public GameObject confettiPrefab;
	public Transform confettiPos;

	public GameObject background_Normal;
	public GameObject background_Unlock;
	
	private GameObject onFocusObject;
	private List<string> ownedCharacter;
	private List<GameObject> characterNaming;
	private List<GameObject> characterDescription;
	private GameObject previousNameObject;
	private GameObject previousDescriptionObject;
	
	private bool firstInPage = true;
	// Use this for initialization
	void Start () {
	}

	void OnEnable(){
		firstInPage = true;
		// The handlers are removed in OnDisable, so a disabled page receives no events.
		GameMaster.CharacterPickEvent += CharacterPicked;	
		GameMaster.CharacterPurchaseEvent += CharacterPurchase;	
		GameMaster.PurchaseCompleteEvent += PurchaseComplete;
		
		// Restarts the focused model's animation when the page reopens; child 0 of a slot is the
		// character model.
		if((onFocusObject != null) && (onFocusObject.name != "dice") ){
			onFocusObject.transform.GetChild(0).GetComponent<Animation>().Play();
		}
		
		ownedCharacter = GameMaster.instance.ownedCharacter;
		characterNaming = GameMaster.instance.allCharacterNaming;
		characterDescription = GameMaster.instance.allCharacterDescription;
	}
	
	void OnDisable(){
		GameMaster.CharacterPickEvent -= CharacterPicked;	
		GameMaster.CharacterPurchaseEvent -= CharacterPurchase;	
		GameMaster.PurchaseCompleteEvent -= PurchaseComplete;
		
		if(previousNameObject != null){
			Destroy(previousNameObject);
		}

		if(previousDescriptionObject != null){
			Destroy(previousDescriptionObject);
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnTriggerEnter(Collider other) {
		// The first trigger after enabling is silent, so opening the page plays no scroll sound.
		if(firstInPage){
			firstInPage = false;
		}
		else{
			if(!GameMaster.instance.MuteSound){
				scroll_AudioSource.PlayOneShot(scroll_Sound);
			}
		}

		if(onFocusObject != null){
			// The old slot loses focus and its model stops before the new slot takes over.
			onFocusObject.GetComponent<CharacterSlotController>().LoseFocus();
			if(onFocusObject.name != "dice"){
				onFocusObject.transform.GetChild(0).GetComponent<Animation>().Stop();
			}
		}
		
		other.GetComponent<CharacterSlotController>().OnFocus(focusPoint.position);
		if(other.GetComponent<CharacterSlotController>().IsOwned && (other.name != "dice")){
			other.transform.GetChild(0).GetComponent<Animation>().Play();
		}

		onFocusObject = other.gameObject;

		bool isUnlockable = GameMaster.instance.CheckIsUnlockable(other.GetComponent<CharacterSlotController>().GetCharacterName());
		Debug.Log("name : " + other.GetComponent<CharacterSlotController>().GetCharacterName());
		Debug.Log(" unlock : " + isUnlockable);
		// Unlockable characters get Pick or Unlock and the unlock background. Others get Buy when
		// unowned and Pick otherwise, with the share button hidden only for dice.
		if(isUnlockable){
			if(other.GetComponent<CharacterSlotController>().IsOwned){
				CharacterSlotGenerator.instance.ChangeBuyIcon("Pick");
			}
			else{
				CharacterSlotGenerator.instance.ChangeBuyIcon("Unlock");
			}
			CharacterSlotGenerator.instance.ShowShareButton(true);

			SetUnlockBackground(true);
		}
		else{
			if(!other.GetComponent<CharacterSlotController>().IsOwned && (other.name != "dice")){
				CharacterSlotGenerator.instance.ChangeBuyIcon("Buy");
				CharacterSlotGenerator.instance.ShowShareButton(true);
				SetUnlockBackground(false);
			}
			else{
				CharacterSlotGenerator.instance.ChangeBuyIcon("Pick");
				SetUnlockBackground(false);

				if(other.name == "dice"){
					CharacterSlotGenerator.instance.ShowShareButton(false);
				}
				else{
					CharacterSlotGenerator.instance.ShowShareButton(true);
				}
			}
		}

		if(previousNameObject != null){
			Destroy(previousNameObject);
		}

		if(previousDescriptionObject != null){
			Destroy(previousDescriptionObject);
		}

		if(other.name != "dice"){
			bool owned = true;
			// Only the last totalUnlockableCharacter indices are checked for ownership. For
			// example, with 20 characters and 5 unlockable, indices 15 to 19 are checked and 0 to
			// 14 count as owned here.
			if(int.Parse(other.name) >= (GameMaster.instance.allCharacter.Count - GameMaster.instance.totalUnlockableCharacter)){
				owned = GameMaster.instance.CheckIsOwned(GameMaster.instance.allCharacter[int.Parse(other.name)].name);
			}

			if(!owned){
				// An unowned character shows the second-to-last naming entry plus its own
				// description when one exists.
				previousNameObject = (GameObject)Instantiate( characterNaming[characterNaming.Count - 2]);

				if(characterDescription[int.Parse(other.name)] != null){
					previousDescriptionObject = (GameObject)Instantiate( characterDescription[int.Parse(other.name)]);
				}
			}
			else{
				previousNameObject = (GameObject)Instantiate( characterNaming[int.Parse(other.name)]);
			}
		}
		else{
			previousNameObject = (GameObject)Instantiate( characterNaming[characterNaming.Count - 1]);
		}
		
		previousNameObject.transform.position = namingPos.position;
		// Labels get a fixed 340° rotation on x and y, and descriptions are scaled slightly
		// smaller than names.
		previousNameObject.transform.eulerAngles = new Vector3(340,340,0);
		previousNameObject.transform.localScale = new Vector3(0.1f,0.1f,0.1f);
		
		if(previousDescriptionObject != null){
			previousDescriptionObject.transform.position = descriptionPos.position;
			previousDescriptionObject.transform.eulerAngles = new Vector3(340,340,0);
			previousDescriptionObject.transform.localScale = new Vector3(0.08f,0.08f,0.08f);		
		}
	}

	void CharacterPicked(){
		Dictionary<string,string> flurryParam = new Dictionary<string, string>();

		// Picking sends "Random" for dice or the model's name otherwise, then logs the choice as
		// an analytics event.
		if(onFocusObject.name == "dice"){
			CharacterSlotGenerator.instance.CharacterChanged("Random");
			flurryParam.Add("Picked","Random");
		}
		else{
			flurryParam.Add("Picked", onFocusObject.transform.GetChild(0).name);
			CharacterSlotGenerator.instance.CharacterChanged(onFocusObject.transform.GetChild(0).name);
		}

		Prime31.FlurryAnalytics.logEvent("Pick Character", flurryParam, false);
	}
	
	void CharacterPurchase(){
		// The model object, not the slot, is handed to GameMaster.
		GameMaster.instance.PurchaseCharacter(onFocusObject.transform.GetChild(0).gameObject);
	}
	
	void SetUnlockBackground(bool setUnlock){
		if(setUnlock){
			background_Normal.SetActive(false);
			background_Unlock.SetActive(true);
		}
		else{
			background_Normal.SetActive(true);
			background_Unlock.SetActive(false);
		}
	}

	void PurchaseComplete(bool success){
		if(success){
			CharacterSlotGenerator.instance.ChangeBuyIcon("Pick");
			ownedCharacter = GameMaster.instance.ownedCharacter;
			Debug.Log("PurchaseComplete get back owned Character");
			for (int i = 0; i < ownedCharacter.Count; i++) {
				Debug.Log("own : " + ownedCharacter[i]);
			}

			//Instantiate CheeringSound
			if(!GameMaster.instance.MuteSound){
				Instantiate( cheeringSoundPrefab, Vector3.zero, Quaternion.identity);
			}

			//Instantiate confetti
			Instantiate(confettiPrefab, confettiPos.position, confettiPos.rotation);
		}
	}

}
