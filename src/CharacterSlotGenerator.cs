/*
 * Builds the character-selection carousel each time this object is enabled: one slot per entry of
 * GameMaster's character list, each holding a copy of that character, greyed out unless its name
 * is in the owned list. It tears the slots down again on disable, then points the scrolling
 * controller at the current character. The focus script calls back through the static instance to
 * switch the buy/pick/unlock icon and the share button. CharacterChanged applies the chosen
 * character and returns to the main menu.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterSlotGenerator : MonoBehaviour {
	public static CharacterSlotGenerator instance { get; private set; }
	
	public GameObject characterSlotPrefab;
	public GameObject icon_Buy;
	public GameObject icon_Pick;
	public GameObject icon_Unlock;
	public GameObject button_Share;

	public Transform focusPoint;
	public CharacterScrollingController scrollingController;
	public GameObject characterPage;
	
	public List<GameObject> allCharacter;
	public List<string> ownedCharacter;
	
	private float rightSlotPos;
	private int slotOnBoard;
	private float distance = 1.5f;
	private bool setFocus = true;

	private List<GameObject> previousSlot = new List<GameObject>();
	
	private Vector3 normalScale = new Vector3(0.5f, 0.5f, 0.5f);

	void Awake(){
		instance = this;		
	}
	
	// Use this for initialization
	void Start () {
	}

	void OnEnable(){
		// Reset so each rebuild lays slots out from x = 0 again.
		rightSlotPos = 0;
		
		if(allCharacter.Count <= 0){
			allCharacter = GameMaster.instance.AllCharacterList();
		}

		ownedCharacter = GameMaster.instance.ownedCharacter;
		allCharacter = GameMaster.instance.AllCharacterList();

		for (int i = 0; i < allCharacter.Count; i++) {
			AddExtraSlot(i);
		}
	
		string currentCharacterName = GameMaster.instance.CurrentCharacter;
		int characterScrollingPos = 0;
		// Index -1 stands for the random pick; a name that is not found leaves the position at 0.
		if(currentCharacterName == "Random"){
			characterScrollingPos = -1;
		}
		else{
			for (int i = 0; i < allCharacter.Count; i++) {
				if(allCharacter[i].name == currentCharacterName){
					characterScrollingPos = i;
					break;
				}
			}
		}
		
		scrollingController.SetPosition(characterScrollingPos);
	}
	
	void OnDisable(){
		// Slots are destroyed here so the next OnEnable can rebuild them from the current owned
		// list.
		if(previousSlot.Count > 0){
			for (int i = 0; i < previousSlot.Count; i++) {
				Destroy(previousSlot[i]);
			}
			previousSlot.Clear();
		}
	}

	// Update is called once per frame
	void Update () {
		
	}
	
	private void AddExtraSlot(int num){
		
		GameObject temp_slot = (GameObject)Instantiate( characterSlotPrefab, Vector3.zero, Quaternion.identity);
		temp_slot.transform.parent = transform;
		// Slots are spaced by distance along local x: 0, 1.5, 3.0 and so on.
		temp_slot.transform.localPosition = new Vector3(rightSlotPos, 0, 0);
		temp_slot.transform.rotation = Quaternion.identity;

		// The slot's name is its list index as text, which the focus script reads back with
		// int.Parse.
		temp_slot.name= num.ToString();
		temp_slot.GetComponent<CharacterSlotController>().Init();
		
		previousSlot.Add(temp_slot);

		rightSlotPos += distance;
		slotOnBoard++;

		// The rename drops the "(Clone)" suffix that Instantiate adds, so the child's name matches
		// the prefab name used for ownership checks and picks.
		GameObject temp_character = (GameObject)Instantiate( allCharacter[num], Vector3.zero, Quaternion.identity);
		temp_character.name = allCharacter[num].name;
		temp_character.transform.parent = temp_slot.transform;
		temp_character.transform.localPosition = Vector3.zero;
		temp_character.transform.rotation = Quaternion.identity;

		temp_slot.transform.localScale = normalScale;
		temp_slot.GetComponent<CharacterSlotController>().SetCharacterName();
		
		temp_character.name = allCharacter[num].name;
		
		// The animation is held still; the focus script plays it only for the slot in focus.
		temp_character.GetComponent<Animation>().playAutomatically = false;
		temp_character.GetComponent<Animation>().Stop();
		
		if(setFocus){
			setFocus = false;
		}

		for (int i = 0; i < ownedCharacter.Count; i++) {
			if(ownedCharacter[i] == temp_character.name){
				temp_slot.GetComponent<CharacterSlotController>().IsOwned = true;
				// Owned slots return here, so only unowned characters reach the grey tint below.
				return;
			}
		}

		temp_character.GetComponentInChildren<PlayerBlinkController>().SetGreyColor();

	}

	public void CharacterChanged(string characterName){

		if(characterName == "Random"){
			// Maps the name to its list index. An unmatched name changes nothing, but the page
			// still closes.
			PlayerBehaviour.instance.ChangeCharacter(-1);
		}
		else{
			for (int i = 0; i < allCharacter.Count; i++) {
				if(allCharacter[i].name == characterName){
					PlayerBehaviour.instance.ChangeCharacter(i);
					break;
				}
			}
		}

		GameMaster.instance.GameStatus = GameMaster.GamePlayStatus.MainMenu;
		characterPage.SetActive(false);
	}
	
	private void RecycleSlot(){
	}

	public void ChangeBuyIcon(string icon){
		// Exactly one of the three icons stays on; any other string leaves them as they were.
		if(icon == "Buy"){
			icon_Unlock.SetActive(false);
			icon_Buy.SetActive(true);
			icon_Pick.SetActive(false);
		}
		else if(icon == "Pick"){
			icon_Unlock.SetActive(false);
			icon_Buy.SetActive(false);
			icon_Pick.SetActive(true);
		}
		else if(icon == "Unlock"){
			icon_Unlock.SetActive(true);
			icon_Buy.SetActive(false);
			icon_Pick.SetActive(false);
		}
	}
	
	public void ShowShareButton(bool toShow){
		if(toShow){
			button_Share.SetActive(true);
		}
		else{
			button_Share.SetActive(false);
		}
	}

}
