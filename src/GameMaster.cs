/*
 * Keeps the game's shared state as a scene singleton and saves most of it to PlayerPrefs. Awake
 * picks a random starter character, loads or seeds the saved owned characters, coins, best score
 * and sound and music flags, and records the screen shape and network reachability. Start then
 * signs in to Google Play Games once per process, starts analytics and initializes in-app billing,
 * whose inventory callback maps store product IDs back to character names through RestoreWithID. A
 * purchase runs from PurchaseCharacter, which stores the chosen object and sets Purchasing, to
 * AndroidPurchaseSucceeded or AndroidPurchaseFailed, which clear the flag and raise
 * PurchaseCompleteEvent. Other scripts read and change state through properties whose setters save
 * values and raise static events for character, page, pause, mute and game start or over changes.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Prime31;

public class GameMaster : MonoBehaviour {
	// each player will be started with random character

	public int totalUnlockableCharacter =4;
	/// <summary>
	/// Awake replaces this value with one of three starters. That starter is granted on first play
	/// and by ResetCharacter, and CurrentCharacter falls back to it when nothing is saved.
	/// </summary>
	string defaultCharacter = "character_cubebro";

	/// <summary>
	/// Static, so it keeps its value when the scene reloads in the same process. Start clears it
	/// after the first sign-in check, so later Start calls skip sign-in.
	/// </summary>
	public static bool signInGooglePlay = true;

	private void Awake(){
		// With int arguments Random.Range excludes the upper bound, so i is 0, 1 or 2 and each
		// starter has the same chance.
		int i = Random.Range(0,3);
		if(i == 0){ defaultCharacter = "character_chicken"; }
		else if (i == 1){ defaultCharacter = "character_duck"; }
		else { defaultCharacter = "character_cat"; }

		// 16 : 9 = 1.77778f
		// 16 : 10 = 1.6f
		// 3 : 2 = 1.5f
		// 4 : 3 = 1.33333f

		instance = this;
		// Asks the engine to render at most 60 frames per second.
		Application.targetFrameRate = 60;

		// The cast avoids integer division, and height over width gives a value above 1 in
		// portrait. For example, 1920x1080 gives 1.777, so "16:9"; 2560x1600 gives 1.6, so
		// "16:10"; 1024x768 gives 1.333, so "4:3".
		float ratio = (float)Screen.height / Screen.width;
		// Each threshold sits between two neighbouring standard ratios. A ratio of 1.20 or less
		// matches no branch, and aspectRatio keeps whatever value it already had.
		if(ratio > 1.75f){ aspectRatio = "16:9"; }
		else if(ratio > 1.65f) { aspectRatio = "17:10"; }
		else if(ratio > 1.55f) { aspectRatio = "16:10"; }
		else if(ratio > 1.40f) { aspectRatio = "3:2"; }
		else if(ratio > 1.20f) { aspectRatio = "4:3"; }


		ownedCharacter = new List<string> ();



		// The "ownedCharacter" key marks whether the game has run before. In either branch the
		// list is written back under that key just after, so from then on the key always exists.
		if(!PlayerPrefs.HasKey ("ownedCharacter")){	// first time of play
			ownedCharacter.Add (defaultCharacter);
			// Only the saved values are seeded here; the currentCoin and highestScore fields
			// already start at 0.
			PlayerPrefs.SetInt ("currentCoin", 0);
			PlayerPrefs.SetInt ("highestScore", 0);
			PlayerPrefs.SetString("soundIsOn", "isOn");
			PlayerPrefs.SetString("musicIsOn", "isOn");
		}
		else{
			// if mod key already once then retrieve infor from player prefs
			ownedCharacter = PlayerPrefsX.GetStringArray ("ownedCharacter").ToList();
			// Sets the fields and not the properties, so loading does not save again or submit a
			// score.
			currentCoin = PlayerPrefs.GetInt("currentCoin");
			highestScore = PlayerPrefs.GetInt("highestScore");
		}

		// add the new list to current key
		PlayerPrefsX.SetStringArray("ownedCharacter", ownedCharacter.ToArray());

		// check for internet connection
		if(Application.internetReachability == NetworkReachability.NotReachable){
			// Reachability is read only here. The flag gates score submission and ShowLeaderboard
			// for the rest of the session, even if the connection changes later.
			isInternetReachable = false;
		}
		else{
			// access to internet
			isInternetReachable = true;
		}

		// Without a saved value CurrentQuality stays null, since no code in this class writes the
		// "quality" key.
		if(PlayerPrefs.HasKey("quality") == true){
			CurrentQuality = PlayerPrefs.GetString("quality");
		}

	}

	// Use this for initialization
	void Start () {
		if (signInGooglePlay) {
			if(PlayGameServices.isSignedIn() == true){
				// done, do nothing here
			}
			else{
				// sign in again
				PlayGameServices.attemptSilentAuthentication();
			}
			signInGooglePlay = false;
		}

		// flurry
		FlurryAnalytics.startSession ("YOUR_FLURRY_API_KEY",false);


		// iap android
		Init_GoogleIAB ();
		// Sends the saved best score each time Start runs while the device was reachable at Awake,
		// and not only when the score changes.
		if(isInternetReachable){
			PlayGameServices.submitScore("YOUR_LEADERBOARD_ID", highestScore);
		}

		// Only "isOff" changes anything, because both mute fields start false. Assigning true
		// saves the flag again and raises the mute event during Start.
		if(PlayerPrefs.GetString("soundIsOn") == "isOff"){
			MuteSound = true;
		}
		if(PlayerPrefs.GetString("musicIsOn") == "isOff"){
			MuteMusic = true;
		}
	}

	/// <summary>
	/// Initializes billing and queries inventory at once. The results come back through
	/// queryInventorySucceededEvent, which restores each owned product.
	/// </summary>
	void Init_GoogleIAB () {
		const string key = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
		GoogleIAB.init (key);
		IAB_QueryInventory ();
	}

	void IAB_QueryInventory () {
		// Product IDs whose purchase state is asked of the store. Each one returned as purchased
		// goes to RestoreWithID, so any ID added here needs a case there.
		string[] _skuArray = {	
			"cubyjump.character.babu", "cubyjump.character.batteryboy", "cubyjump.character.bluey",
			"cubyjump.character.bnw", "cubyjump.character.cai", "cubyjump.character.angrycube",
			"cubyjump.character.darkchoco", "cubyjump.character.djelsa", "cubyjump.character.donald",
			"cubyjump.character.fa", "cubyjump.character.gong", "cubyjump.character.kaeden",
			"cubyjump.character.ladybug", "cubyjump.character.locaste", "cubyjump.character.minimouse",
			"cubyjump.character.neow", "cubyjump.character.nomnomnom", "cubyjump.character.nuttie",
			"cubyjump.character.papoi", "cubyjump.character.paul", "cubyjump.character.plumber",
			"cubyjump.character.pocok", "cubyjump.character.pony", "cubyjump.character.porcorico",
			"cubyjump.character.ramlee", "cubyjump.character.superdino", "cubyjump.character.supersaiyan",
			"cubyjump.character.xi", "cubyjump.character.xpresso",
			"cubyjump.character.dumbkin","cubyjump.character.rampire",
			"cubyjump.character.xmaspaul", "cubyjump.character.gingy",
			"cubyjump.character.nutcracker", "cubyjump.character.polarbear",
			"cubyjump.character.reindeer"
		};
		GoogleIAB.queryInventory( _skuArray );
	}

	/// <summary>
	/// Subscribes to the billing and Play Games plugin events; OnDestroy removes the same handlers.
	/// </summary>
	void OnEnable(){
		GoogleIABManager.billingSupportedEvent += AndroidBillingLive;
		GoogleIABManager.purchaseSucceededEvent += AndroidPurchaseSucceeded;
		GoogleIABManager.purchaseFailedEvent += AndroidPurchaseFailed;
		
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;


		GPGManager.authenticationSucceededEvent += authenticationSucceededEvent;
		GPGManager.authenticationFailedEvent += authenticationFailedEvent;
		GPGManager.submitScoreSucceededEvent += submitScoreSucceededEvent;
		GPGManager.submitScoreFailedEvent += submitScoreFailedEvent;
	}
	
	
	/// <summary>
	/// Detaches every handler added in OnEnable, so the static manager events keep no reference to
	/// a destroyed object.
	/// </summary>
	void OnDestroy(){
		GoogleIABManager.billingSupportedEvent -= AndroidBillingLive;
		GoogleIABManager.purchaseSucceededEvent -= AndroidPurchaseSucceeded;
		GoogleIABManager.purchaseFailedEvent -= AndroidPurchaseFailed;
		
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		
		GPGManager.authenticationSucceededEvent -= authenticationSucceededEvent;
		GPGManager.authenticationFailedEvent -= authenticationFailedEvent;
		GPGManager.submitScoreSucceededEvent -= submitScoreSucceededEvent;
		GPGManager.submitScoreFailedEvent -= submitScoreFailedEvent;
	}

	#region GPGManager.authentication callbacks

	/// <summary>
	/// The four Play Games handlers are empty; they give the subscriptions in OnEnable a target.
	/// </summary>
	void authenticationSucceededEvent(string param){
	}
	
	void authenticationFailedEvent(string error){
	}
	
	void submitScoreFailedEvent(string leaderboardId, string error){
	}
	
	void submitScoreSucceededEvent(string leaderboardId, Dictionary<string,object> scoreReport ){
	}

	#endregion


	#region Singleton

	/// <summary>
	/// Set in Awake; if more than one GameMaster wakes, the last one set is the one other code
	/// reaches.
	/// </summary>
	public static GameMaster instance {get; private set;}

	#endregion

	private int currentScore;
	public int CurrentScore{
		get{
			return currentScore;
		}
		set{ currentScore = value; }
	}

	private int currentCoin;
	public int CurrentCoin {
		get{
			return currentCoin;
		}
		// Every change is saved at once, so other scripts must change the balance through this
		// property for it to persist.
		set{
			currentCoin = value;
			PlayerPrefs.SetInt("currentCoin", currentCoin);
		}
	}

	/// <summary>
	/// Held only in memory, unlike CurrentCoin, so it resets with each new instance.
	/// </summary>
	private int currentMatchCoin;
	public int CurrentMatchCoin {
		get{
			return currentMatchCoin;
		}
		set{
			currentMatchCoin = value;
		}
	}

	private int highestScore;
	public int HighestScore {
		get{
			return highestScore;
		}
		// Stores whatever value it is given without comparing it to the old one, so callers must
		// check that the new score is higher. It saves the value and, if online at Awake, submits
		// it.
		set{
			highestScore = value;
			PlayerPrefs.SetInt("highestScore", value);

			// send score to leader board
			if(isInternetReachable){
				PlayGameServices.submitScore("YOUR_LEADERBOARD_ID", value);
			}


		}
	}

	/// <summary>
	/// Does nothing when the device was offline at Awake. If the player is not signed in, it starts
	/// a sign-in and does not show the board, so the player has to ask again.
	/// </summary>
	public void ShowLeaderboard(){
		if(isInternetReachable){
			if(PlayGameServices.isSignedIn() == true){
				// show leader board
				PlayGameServices.showLeaderboard("YOUR_LEADERBOARD_ID");
			}
			else{
				// sign in
				PlayGameServices.authenticate();
			}
		}
	}

	#region Game Status


	/// <summary>
	/// Saved as a string array under "ownedCharacter". AddNewCharacterToList, ResetCharacter and
	/// ResetGame each write the whole list back after changing it.
	/// </summary>
	public List<string> ownedCharacter;

	/// <summary>
	/// FindCharacter matches against these objects' names, so they must equal the character name
	/// strings used elsewhere in this class.
	/// </summary>
	public List<GameObject> allCharacter;
	public List<GameObject> allCharacterNaming;
	public List<GameObject> allCharacterDescription;


	public int StartingCharacter;
	public string aspectRatio;
	public bool isInternetReachable;
	private string currentGachaCharacter;
	private string currentFocusCharacter;

	public delegate void Status_MainPage();
	public static event Status_MainPage MainPageEvent;

	public delegate void Status_CharacterPage();
	public static event Status_CharacterPage InCharacterPageEvent;

	public enum GamePlayStatus { MainMenu, InGame, GameOver, CharacterPage, Pause };
	public GamePlayStatus status;

	/// Android Billing
	private bool isIABSupport;

	/// <summary>
	/// Raises a page event only for CharacterPage and MainMenu, and does so on every assignment,
	/// even when the status is unchanged. Other statuses are only stored.
	/// </summary>
	public GameMaster.GamePlayStatus GameStatus {
		get {
			return status;
		}
		set {
			status = value;

			if(status == GamePlayStatus.CharacterPage){
				if(InCharacterPageEvent != null){
					InCharacterPageEvent();
				}
			}
			else if(status == GamePlayStatus.MainMenu){
				if(MainPageEvent != null){
					MainPageEvent();
				}
			}
		}
	}

	/// <summary>
	/// Gives other scripts a way to raise the static CharacterPickEvent, which only this class can
	/// invoke.
	/// </summary>
	public void CharacterPicked(){ // events
		if(CharacterPickEvent != null){
			CharacterPickEvent();
		}
	}

	public List<GameObject> AllCharacterList(){
		return allCharacter;
	}

	public List<GameObject> AllCharacterNamingList(){
		return allCharacterNaming;
	}

	public List<GameObject> AllCharacterDescriptionList(){
		return allCharacterDescription;
	}

	public List<string> OwnedCharacter(){
		return ownedCharacter;
	}


	/// only with available coin
	public bool UsedCoin(int amount){
		
		// Compares against this class's coin total but makes the deduction through CoinController.
		// When the balance is short, for example 40 coins and amount 50, it returns false and
		// changes nothing.
		if(currentCoin >= amount){
			CoinController.instance.AddTotalCoin(-amount);
			return true;
		}
		else{
			return false;
		}
	}

	public delegate void CharacterPick();
	public static event CharacterPick CharacterPickEvent;

	/// <summary>
	/// Linear search using exact, case-sensitive string equality; a match is logged to the debug
	/// text.
	/// </summary>
	public bool CheckIsOwned(string name){
		for(int i=0; i<ownedCharacter.Count; i++){
			if(ownedCharacter[i] == name){
				GuiTextDebug.debug ("already owned : " + name);
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Only these four seasonal names are treated as unlockable; every other name returns false.
	/// </summary>
	public bool CheckIsUnlockable(string name){
		switch(name){
		case "character_santaClaus":
		case "character_snowman":
		case "character_xmastree":
		case "character_present":
			return true;
		default:
			return false;
		}
	}

	/// <summary>
	/// Only one name is stored, so a later unlock overwrites an earlier one not yet collected.
	/// </summary>
	public void SetUnlockable(string name){
		PlayerPrefs.SetString ("unlockable", name);
	}

	/// <summary>
	/// Requires that the tree is not owned, that the nutcracker is in use and that there were at
	/// least 100 jumps. For example, 99 jumps with the nutcracker unlocks nothing.
	/// </summary>
	public void UnlockXmasTree(int jumpCounter){
		if(CheckIsOwned("character_xmastree")){ return; }
		if(CurrentCharacter != "character_nutcracker"){return;}

		if(jumpCounter >= 100){
			SetUnlockable( "character_xmastree");
		}
	}


	/// <summary>
	/// Counts owned entries from a set of five seasonal names, and four of them are enough. For
	/// example, owning the reindeer, nutcracker, polar bear and gingerbread man gives counter 4 and
	/// records the unlock.
	/// </summary>
	public void UnlockSantaClaus(){
		if(CheckIsOwned("character_santaClaus")){ return; }
		int counter = 0;
		for(int i=0; i < ownedCharacter.Count; i++){
			if(ownedCharacter[i] == "character_reindeer" ||
			   ownedCharacter[i] == "character_rabbit_xmas" ||
			   ownedCharacter[i] == "character_polarBear" ||
			   ownedCharacter[i] == "character_nutcracker" ||
			   ownedCharacter[i] == "character_gingerbreadMan"){
				counter++;
			}
		}

		if(counter >= 4){
			SetUnlockable( "character_santaClaus");
		}
	}

	/// <summary>
	/// Needs the polar bear in use and the score to be exactly 12 once and exactly 25 once. The
	/// flags are saved, so the two marks can come from different runs.
	/// </summary>
	public void UnlockSnowMan(){
		if(CheckIsOwned("character_snowman")){ return; }
		// score 12 & 25 marks
		Debug.Log ("CurrentCharacter : " + CurrentCharacter);
		if(CurrentCharacter != "character_polarBear"){return;}


		// Seeds both flags once, so the GetInt checks below read a defined 0 before either mark is
		// reached.
		if(!PlayerPrefs.HasKey("snowman_12")){
			PlayerPrefs.SetInt("snowman_12", 0);
			PlayerPrefs.SetInt("snowman_25", 0);
		}
		Debug.Log ("UnlockSNowman");
		// An exact match is required, so this method must run while the score equals 12 or 25; a
		// score that skips past a mark is never recorded.
		if ( CurrentScore == 12 ) {
			PlayerPrefs.SetInt("snowman_12", 1);
		} else if( CurrentScore == 25 ) {
			PlayerPrefs.SetInt("snowman_25", 1);
		}

		if( PlayerPrefs.GetInt("snowman_12") == 1 && PlayerPrefs.GetInt("snowman_25") == 1 ) {
			SetUnlockable( "character_snowman");
		}

	}
	
	/// <summary>
	/// The only path in this class that adds to the owned list without duplicates; it saves the
	/// whole list after each addition.
	/// </summary>
	public void AddNewCharacterToList(string name){
		// Only add the item if it's not already in the list
		if(CheckIsOwned(name)){
			return;
		}
			
		GuiTextDebug.debug ("add character : " + name);
		ownedCharacter.Add (name);

		PlayerPrefsX.SetStringArray("ownedCharacter", ownedCharacter.ToArray());
	}

	#endregion
	
	public void ChangeQuality(){
	}

	/// <summary>
	/// Returns the index in allCharacter of the object with that name, or -1 when none matches.
	/// </summary>
	public int FindCharacter(string name){
		for(int i=0; i<allCharacter.Count;i++){
			if(allCharacter[i].name == name){
				return i;
			}
		}
		return -1;
	}

	public string CurrentGachaCharacter {
		get {
			return currentGachaCharacter;
		}
		set {
			currentGachaCharacter = value;
		}
	}

	public string CurrentFocusCharacter {
		get {
			return currentFocusCharacter;
		}
		set {
			currentFocusCharacter = value;
		}
	}


	private string currentCharacter = null;
	public string CurrentCharacter{
		get{
			// Loaded lazily on first read, from PlayerPrefs or else from the default, which is
			// also saved. Either way the first read sets CurrentCharacterInUsed, which raises
			// CharacterChangedEvent.
			if( currentCharacter == null ){
				if(!PlayerPrefs.HasKey("currentCharacterName")){
					PlayerPrefs.SetString("currentCharacterName", defaultCharacter);
					currentCharacter = defaultCharacter;
					CurrentCharacterInUsed = currentCharacter;
				}
				else{
					currentCharacter = PlayerPrefs.GetString("currentCharacterName");
					CurrentCharacterInUsed = currentCharacter;
				}
			}
			return currentCharacter;
		}
		// Saves the choice but leaves CurrentCharacterInUsed unchanged. Since the field is no
		// longer null, the getter will not sync it again.
		set{
			currentCharacter = value;
			PlayerPrefs.SetString("currentCharacterName", currentCharacter);
		}
	}

	public delegate void CharacterChanged();
	public static event CharacterChanged CharacterChangedEvent;

	private string currentCharacterInUsed;
	public string CurrentCharacterInUsed{
		get{	return currentCharacterInUsed;		}
		set{
			// Skips repeated values so CharacterChangedEvent fires only on a real change. The
			// first assignment, while the field is still null, always fires it.
			if( currentCharacterInUsed != null && value == currentCharacterInUsed ){
				return;
			}
			currentCharacterInUsed = value;

			if(CharacterChangedEvent != null){
				CharacterChangedEvent();
			}
		}
	}


	// restore character
	public void ResetCharacter(){
		// Ownership goes back to only the starter picked in this session's Awake, which may differ
		// from the first run's starter. The current character and the saved list are set to match.
		ownedCharacter.Clear();	// clear all first
		ownedCharacter.Add(defaultCharacter);				// add back default character

		CurrentCharacter = defaultCharacter;
		
		PlayerPrefsX.SetStringArray("ownedCharacter", ownedCharacter.ToArray());
	}

	/////////iap/////////

	public delegate void CharacterPurchase();
	public static event CharacterPurchase CharacterPurchaseEvent;

	public void CharacterPurchased(){
		if(CharacterPurchaseEvent != null){
			CharacterPurchaseEvent();
		}
	}


	private bool purchasing;
	public bool Purchasing{
		get{return purchasing;}
		set{purchasing = value;}
	}

	#region GoogleIAB

	/// <summary>
	/// Requests a purchase only after billingSupportedEvent has set isIABSupport; otherwise it logs
	/// and sends no request.
	/// </summary>
	private void DynamicPurchaseMethod(string id){
		if(isIABSupport){
			GoogleIAB.purchaseProduct (id);
			GuiTextDebug.debug ("isIABSupport : true");
		}
		else{
			purchasing = false;
			GuiTextDebug.debug ("isIABSupport : false");
		}
	}

	void AndroidBillingLive(){
		GuiTextDebug.debug ("isIABSupport : ");
		isIABSupport = true;
	}
	
	/// <summary>
	/// With no pending object, the product ID is mapped to a character through RestoreWithID.
	/// Otherwise the name of the object passed to PurchaseCharacter is added, its colour is reset
	/// and listeners get success.
	/// </summary>
	void AndroidPurchaseSucceeded( GooglePurchase purchase ){

		GuiTextDebug.debug("purchaseSuccessfulEvent : " + purchase);
		if(purchasingObject == null){
			RestoreWithID(purchase.productId);
			return;
		}
		purchasingObject.GetComponentInChildren<PlayerBlinkController>().SetDefaultColor();
		AddNewCharacterToList(purchasingObject.name); // add to the list, save include
		Debug.Log("AddNewCharacterToList" + " : " + purchasingObject.name);

		purchasing = false;

		if(PurchaseCompleteEvent != null){
			PurchaseCompleteEvent(true);
		}

	}
	
	/// <summary>
	/// Clears the in-progress flag so PurchaseCharacter accepts a new request, then reports
	/// failure.
	/// </summary>
	void AndroidPurchaseFailed( string error, int response ){

		GuiTextDebug.debug("AndroidPurchaseFailed: " + error);
		purchasing = false;
		if(PurchaseCompleteEvent != null){
			PurchaseCompleteEvent(false); }
	}

	/// <summary>
	/// Restores every product the store reports as owned. The restore alert appears only when
	/// RestorePurchase started the query, not for the startup query.
	/// </summary>
	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		GuiTextDebug.debug("queryInventorySucceededEvent: ");
		for(int i=0; i<purchases.Count; i++){
			GuiTextDebug.debug("RestoreWithID: " + purchases[i].productId);
			RestoreWithID(purchases[i].productId);
		}
		if(manualRestore == true){
			manualRestore = false;
			RestoreComplete();
		}
		GuiTextDebug.debug( string.Format("queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count ) );
		Debug.Log(string.Format("queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count ));
		// output purchases first
		Utils.logObject( purchases );
		
		// then output the skus
		Utils.logObject( skus );
	}
	void queryInventoryFailedEvent( string error )
	{
		GuiTextDebug.debug("queryInventoryFailedEvent: " + error);
	}
	
	void paymentQueueUpdatedDownloadsEvent()
	{}

	#endregion
	

	GameObject purchasingObject;
	/// <summary>
	/// Ignored while a purchase is in progress. Each known object name maps to one product ID, for
	/// example "character_panda" to "cubyjump.character.bnw". An unknown name sends no request but
	/// still replaces purchasingObject.
	/// </summary>
	public void PurchaseCharacter(GameObject obj){
		Debug.Log("PurchaseCharacter");
		if(purchasing){ return; }
		purchasingObject = obj;
		string name = obj.name;
		switch(name){
		case("character_angryCube"):
			DynamicPurchaseMethod("cubyjump.character.angrycube");
			purchasing = true; break;
		case("character_owl"): // babu
			DynamicPurchaseMethod("cubyjump.character.babu");
			purchasing = true; break;
		case("character_IronMan"): // battery boy
			DynamicPurchaseMethod("cubyjump.character.batteryboy");
			purchasing = true; break;
		case("character_elephant"): // bluey
			DynamicPurchaseMethod("cubyjump.character.bluey");
			purchasing = true; break;
		case("character_cai"): // cai
			DynamicPurchaseMethod("cubyjump.character.cai");
			purchasing = true; break;
		case("character_bear"): // darkChoco
			DynamicPurchaseMethod("cubyjump.character.darkchoco");
			purchasing = true; break;
		case("character_penguin"): // djel sa
			DynamicPurchaseMethod("cubyjump.character.djelsa");
			purchasing = true; break;
		case("character_duck"): // donald
			DynamicPurchaseMethod("cubyjump.character.donald");
			purchasing = true; break;
		case("character_fa"): // fa
			DynamicPurchaseMethod("cubyjump.character.fa");
			purchasing = true; break;
		case("character_gong"): // gong
			DynamicPurchaseMethod("cubyjump.character.gong");
			purchasing = true; break;
		case("character_android"): // green robot
			DynamicPurchaseMethod("cubyjump.character.greenrobot");
			purchasing = true; break;
		case("character_pug"): // kaeden
			DynamicPurchaseMethod("cubyjump.character.kaeden");
			purchasing = true; break;
		case("character_ladybird"): // lady bug
			DynamicPurchaseMethod("cubyjump.character.ladybug");
			purchasing = true; break;
		case("character_crocodile_02"): // locaste
			DynamicPurchaseMethod("cubyjump.character.locaste");
			purchasing = true; break;
		case("character_mickeyMouse"): // minimouse
			DynamicPurchaseMethod("cubyjump.character.minimouse");
			purchasing = true; break;
		case("character_cat"): // neow 
			DynamicPurchaseMethod("cubyjump.character.neow");
			purchasing = true; break;
		case("character_pacMan"): // PacMan
			DynamicPurchaseMethod("cubyjump.character.nomnomnom");
			purchasing = true; break;
		case("character_squirrel"): // nuttie
			DynamicPurchaseMethod("cubyjump.character.nuttie");
			purchasing = true; break;
		case("character_papoi"): // papoi
			DynamicPurchaseMethod("cubyjump.character.papoi");
			purchasing = true; break;
		case("character_rabbit_02"): // paul
			DynamicPurchaseMethod("cubyjump.character.paul");
			purchasing = true; break;
		case("character_cubebro"): // plumber
			DynamicPurchaseMethod("cubyjump.character.plumber");
			purchasing = true; break;
		case("character_chicken"): // pocok
			DynamicPurchaseMethod("cubyjump.character.pocok");
			purchasing = true; break;
		case("character_unicorn"): // pony
			DynamicPurchaseMethod("cubyjump.character.pony");
			purchasing = true; break;
		case("character_pig"): // porcorico
			DynamicPurchaseMethod("cubyjump.character.porcorico");
			purchasing = true; break;
		case("character_burger"): // ramlee
			DynamicPurchaseMethod("cubyjump.character.ramlee");
			purchasing = true; break;
		case("character_crocodile"): // super dino
			DynamicPurchaseMethod("cubyjump.character.superdino");
			purchasing = true; break;
		case("character_frenchFries"): // super saiyan
			DynamicPurchaseMethod("cubyjump.character.supersaiyan");
			purchasing = true; break;
		case("character_xi"): // xi
			DynamicPurchaseMethod("cubyjump.character.xi");
			purchasing = true; break;
		case("character_cupDrink"): // xpresso
			DynamicPurchaseMethod("cubyjump.character.xpresso");
			purchasing = true; break;
		case("character_panda"): // BnW
			DynamicPurchaseMethod("cubyjump.character.bnw");
			purchasing = true; break;
		case("character_pumpkin"):
			DynamicPurchaseMethod("cubyjump.character.dumbkin");
			purchasing = true; break;
		case("character_vampire"):
			DynamicPurchaseMethod("cubyjump.character.rampire");
			purchasing = true; break;
		case("character_ghost"):
			DynamicPurchaseMethod("cubyjump.character.casper");
			purchasing = true; break;

		////// xmas //////
		case("character_rabbit_xmas"): // xmas paul
			DynamicPurchaseMethod("cubyjump.character.xmaspaul"); purchasing = true; break;
		case("character_gingerbreadMan"): // gingy
			DynamicPurchaseMethod("cubyjump.character.gingy"); purchasing = true; break;
		case("character_nutcracker"): // nutcracker
			DynamicPurchaseMethod("cubyjump.character.nutcracker"); purchasing = true; break;
		case("character_polarBear"): // polarbear
			DynamicPurchaseMethod("cubyjump.character.polarbear"); purchasing = true; break;
		case("character_reindeer"): // reindeer
			DynamicPurchaseMethod("cubyjump.character.reindeer"); purchasing = true; break;
		}
	}

	/// <summary>
	/// Reverse of the map in PurchaseCharacter, so the two switches must change together. An
	/// unknown ID matches no case and adds nothing.
	/// </summary>
	void RestoreWithID(string id){
		Debug.Log ("restore with ID : " + id + " : finish");
		switch (id) {
		case("cubyjump.character.angrycube"):
			AddNewCharacterToList("character_angryCube"); break;
		case("cubyjump.character.babu"):
			AddNewCharacterToList("character_owl"); break;
		case("cubyjump.character.batteryboy"):
			AddNewCharacterToList("character_IronMan"); break;
		case("cubyjump.character.bluey"):
			AddNewCharacterToList("character_elephant"); break;
		case("cubyjump.character.bnw"):
			AddNewCharacterToList("character_panda"); break;
		case("cubyjump.character.cai"):
			AddNewCharacterToList("character_cai"); break;
		case("cubyjump.character.darkchoco"):
			AddNewCharacterToList("character_bear"); break;
		case("cubyjump.character.djelsa"):
			AddNewCharacterToList("character_penguin"); break;
		case("cubyjump.character.donald"):
			AddNewCharacterToList("character_duck"); break;
		case("cubyjump.character.fa"):
			AddNewCharacterToList("character_fa"); break;
		case("cubyjump.character.gong"):
			AddNewCharacterToList("character_gong"); break;
		case("cubyjump.character.greenrobot"):
			AddNewCharacterToList("character_android"); break;
		case("cubyjump.character.kaeden"):
			AddNewCharacterToList("character_pug"); break;
		case("cubyjump.character.ladybug"):
			AddNewCharacterToList("character_ladybird"); break;
		case("cubyjump.character.locaste"):
			AddNewCharacterToList("character_crocodile_02"); break;
		case("cubyjump.character.minimouse"):
			AddNewCharacterToList("character_mickeyMouse"); break;
		case("cubyjump.character.neow"):
			AddNewCharacterToList("character_cat"); break;
		case("cubyjump.character.nomnomnom"):
			AddNewCharacterToList("character_pacMan"); break;
		case("cubyjump.character.nuttie"):
			AddNewCharacterToList("character_squirrel"); break;
		case("cubyjump.character.papoi"):
			AddNewCharacterToList("character_papoi"); break;
		case("cubyjump.character.paul"):
			AddNewCharacterToList("character_rabbit_02"); break;
		case("cubyjump.character.plumber"):
			AddNewCharacterToList("character_cubebro"); break;
		case("cubyjump.character.pocok"):
			AddNewCharacterToList("character_chicken"); break;
		case("cubyjump.character.pony"):
			AddNewCharacterToList("character_unicorn"); break;
		case("cubyjump.character.porcorico"):
			AddNewCharacterToList("character_pig"); break;
		case("cubyjump.character.ramlee"):
			AddNewCharacterToList("character_burger"); break;
		case("cubyjump.character.superdino"):
			AddNewCharacterToList("character_crocodile"); break;
		case("cubyjump.character.supersaiyan"):
			AddNewCharacterToList("character_frenchFries"); break;
		case("cubyjump.character.xi"):
			AddNewCharacterToList("character_xi"); break;
		case("cubyjump.character.xpresso"):
			AddNewCharacterToList("character_cupDrink"); break;
		case("cubyjump.character.dumbkin"):
			AddNewCharacterToList("character_pumpkin"); break;
		case("cubyjump.character.rampire"):
			AddNewCharacterToList("character_vampire"); break;
		case("cubyjump.character.casper"):
			AddNewCharacterToList("character_ghost"); break;

			/////
		case("cubyjump.character.xmaspaul"): AddNewCharacterToList("character_rabbit_xmas"); break;
		case("cubyjump.character.gingy"): AddNewCharacterToList("character_gingerbreadMan"); break;
		case("cubyjump.character.nutcracker"): AddNewCharacterToList("character_nutcracker"); break;
		case("cubyjump.character.polarbear"): AddNewCharacterToList("character_polarBear"); break;
		case("cubyjump.character.reindeer"): AddNewCharacterToList("character_reindeer"); break;

		}
	}

	/// <summary>
	/// Clears the in-progress flag and reports failure, like AndroidPurchaseFailed.
	/// </summary>
	void purchaseCancelledEvent(string error)
	{
		Debug.Log("purchaseCancelledEvent");
		purchasing = false;
		if(PurchaseCompleteEvent != null){
			PurchaseCompleteEvent(false);
		}
	}
	
	void purchaseFailedEvent(string error)
	{
		Debug.Log("purchaseFailedEvent");
		// Tells the player the purchase failed, then reports failure to listeners.
		EtceteraAndroid.showAlert("Purchase Failed","Cannot connect to iTunes Store, Please try again later","OK");
		
		if(PurchaseCompleteEvent != null){
			PurchaseCompleteEvent(false);
		}
	}

	bool manualRestore;
	/// <summary>
	/// Reuses the startup inventory query, and the flag makes its callback show the restore alert
	/// once and reset the flag.
	/// </summary>
	public void RestorePurchase(){
		manualRestore = true;
		IAB_QueryInventory();

	}

	void RestoreComplete(){
		EtceteraAndroid.showAlert("Restore Purchase","Restore Completed","OK");
		Debug.Log("RestoreComplete : ");
	}



	/// <summary>
	/// Raised with true after a successful purchase and false after a failed one.
	/// </summary>
	public delegate void PurchaseComplete(bool success);
	public static event PurchaseComplete PurchaseCompleteEvent;

	/// <summary>
	/// Clears both snowman marks and appends the xmas rabbit, then drops the seasonal names and
	/// saves. The "unlockable" key is left as it was.
	/// </summary>
	public void ResetGame(){
		PlayerPrefs.SetInt("snowman_12", 0);
		PlayerPrefs.SetInt("snowman_25", 0);

		ownedCharacter.Add("character_rabbit_xmas"); // add to the list, save include
		
		for (int i = 0; i < ownedCharacter.Count; i++) {
			if( ownedCharacter[i] == "character_xmastree" || 
			   ownedCharacter[i] == "character_snowman" ||
			   ownedCharacter[i] == "character_santaClaus" ||
			   ownedCharacter[i] == "character_reindeer" ||
			   ownedCharacter[i] == "character_present" ||
			   ownedCharacter[i] == "character_polarBear" ||
			   ownedCharacter[i] == "character_nutcracker" ||
			   ownedCharacter[i] == "character_gingerbreadMan"){
				// RemoveAt shifts later items down, so the decrement rechecks the same index. For
				// example, [cat, reindeer, snowman, rabbit_xmas] becomes [cat, rabbit_xmas].
				ownedCharacter.RemoveAt(i);
				--i;
			}
		}
			
		PlayerPrefsX.SetStringArray("ownedCharacter", ownedCharacter.ToArray());
	}

	public void AddCoin(){
		// Sets the balance to exactly 555, rather than adding to it, and saves it.
		CurrentCoin = 555;
	}
	
	#region PauseGame

	public delegate void GamePause();
	public static event GamePause GamePauseEvent;

	public delegate void GameUnpause();
	public static event GameUnpause GameUnpauseEvent;

	bool isPause;
	/// <summary>
	/// Writes the status field directly, bypassing GameStatus, so no page events fire. Setting
	/// false always gives InGame. Both branches call PlayerBehaviour.instance, which must exist.
	/// </summary>
	public bool PauseGame {
		get { return isPause; }
		set {
			isPause = value;
			if (isPause == true) {
				status = GamePlayStatus.Pause;
				if (GamePauseEvent != null) {
					GamePauseEvent ();
				}
				PlayerBehaviour.instance.GamePause();
			} else {
				status = GamePlayStatus.InGame;
				if (GameUnpauseEvent != null) {
					GameUnpauseEvent ();
				}
				PlayerBehaviour.instance.GameUnpause();
			}
		}
	}

	/// <summary>
	/// Runs on both pause and resume, but acts only while InGame. On resume the status is already
	/// Pause, so the game stays paused until PauseGame is set false.
	/// </summary>
	void OnApplicationPause(bool pauseStatus) {	// when home button pressed. (also when incoming message)
		if (GameStatus == GamePlayStatus.InGame) {
			Debug.Log ("OnApplicationPause : " + pauseStatus);	// (also when incoming message)
			PauseGame = true;
		}
	}
	
	#endregion


	/////////////// mute ///////////////

	private bool soundMute = false;
	/// <summary>
	/// Saves the flag and raises an event on every assignment, even when the value does not change;
	/// MuteMusic below works the same way.
	/// </summary>
	public bool MuteSound {
		get {
			return soundMute;
		}
		set {
			soundMute = value;
			if( soundMute ){
				PlayerPrefs.SetString("soundIsOn","isOff");
				if(SoundMuteEvent != null){
					SoundMuteEvent();
				}
			}
			else{
				PlayerPrefs.SetString("soundIsOn","isOn");
				if(SoundUnmuteEvent != null){
					SoundUnmuteEvent();
				}
			}
		}
	}

	public delegate void SoundMute();
	public static event SoundMute SoundMuteEvent;

	public delegate void SoundUnmute();
	public static event SoundUnmute SoundUnmuteEvent;

	private bool musicMute = false;
	public bool MuteMusic{
		get {
			return musicMute;
		}
		set {
			musicMute = value;
			if( musicMute ){
				PlayerPrefs.SetString("musicIsOn","isOff");
				if(MusicMuteEvent != null){
					MusicMuteEvent();
				}
			}
			else{
				PlayerPrefs.SetString("musicIsOn","isOn");
				if(MusicUnmuteEvent != null){
					MusicUnmuteEvent();
				}
			}
		}
	}

	public delegate void MusicMute();
	public static event MusicMute MusicMuteEvent;

	public delegate void MusicUnmute();
	public static event MusicUnmute MusicUnmuteEvent;


	#region GameControl

	public delegate void GameStart();
	public static event GameStart GameStartEvent;

	public delegate void GameOver();
	public static event GameOver GameOverEvent;

	public delegate void GameRestart();
	public static event GameRestart GameRestartEvent;

	private bool gameStart;
	public bool GameIsStart{
		get {
			return gameStart;
		} set {
			// While gameStart is false, any assignment stores the value and raises GameStartEvent.
			// Once it is true, this property can never set it back.
			if (!gameStart) {
				gameStart = value;
				if (GameStartEvent != null) {
					GameStartEvent ();
				}
			}
		}
	}

	private bool gameOver;
	public bool GameIsOver{
		get {
			return gameOver;
		} set {
			// Stores every value, but raises GameOverEvent only when the value is true, and does
			// so on each such assignment.
			gameOver = value;
			if(GameOverEvent != null && gameOver){
				GameOverEvent();
			}
		}
	}

	/// <summary>
	/// Only notifies listeners; no flag in this class is reset here.
	/// </summary>
	public void GameIsRestart(){
		if (GameRestartEvent != null) {
			GameRestartEvent ();
		}
	}

	#endregion GameControl

	string currentQuality;
	/// <summary>
	/// Held only in memory; Awake reads the saved "quality" value, and this setter does not save.
	/// </summary>
	public string CurrentQuality {
		get {
			return currentQuality;
		}
		set {
			currentQuality = value;
		}
	}

}
