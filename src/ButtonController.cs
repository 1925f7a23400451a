/*
 * Drives one on-screen button from outside raycast callbacks. The begin, end, loss-of-tracking and
 * retracking calls are routed by buttonType to tab, toggle or simple handlers, and each handler
 * plays clips on the cached Animation. Simple buttons act as soon as a hit ends. Tab buttons play
 * Release on a hit and set releaseOnHit, and TabRaycastEndInvoke runs the action later. Toggle
 * buttons flip isToggle and push mute or quality changes to GameMaster and PlayerPrefs, while
 * OnEnable reads PlayerPrefs to restore the off pose.
 */
using UnityEngine;

public class ButtonController : MonoBehaviour {

	private Animation buttonAnimation;

	public ButtonType buttonType = ButtonType.tab;
	public ButtonFunction buttonFunction;

	public GameObject settingPage;
	public GameObject gameOverPage;
	public GameObject characterPage;
	public GameObject gachaponPage;
	public GameObject unlockPage;

	public GachaponBoxController gachaponBoxController;

	/// <summary>
	/// True selects the "On" clip variants; for music and sfx it means muted, and for quality it
	/// means low.
	/// </summary>
	bool isToggle = false;

	/// <summary>
	/// Set only by TabRaycastEnd on a hit and cleared by TabRaycastEndInvoke, so each hit fires its
	/// action once.
	/// </summary>
	bool releaseOnHit = false;

	public enum ButtonType{
		tab,
		toggle,
		simple
	}

	public enum ButtonFunction{
		play,
		music,
		sfx,
		share,
		leaderboard,
		setting,
		character,
		rate,
		back,
		restore,
		pick,
		usd,
		pause,
		setting_Back,
		character_Back,
		gachapon_Back,
		gachapon_Play,
		gachapon_Buy,
		ads,
		gachapon_share,
		gachapon_Draw,
		select_Character_share,
		quality
	}

	void Awake(){
		// Every handler plays clips through this reference, so the object needs an Animation
		// component.
		buttonAnimation = gameObject.GetComponent<Animation>();
	}

	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// Simple buttons get no press animation, so only tab and toggle react here.
	/// </summary>
	public void RaycastHitBegin(){
		if(buttonType == ButtonType.tab){
			TabRaycastBegin();
		}
		else if(buttonType == ButtonType.toggle){
			ToggleRaycastBegin();
		}
	}

	public void RaycastEnd(bool isHit){
		if(buttonType == ButtonType.tab){
			TabRaycastEnd(isHit);
		}
		else if(buttonType == ButtonType.toggle){
			ToggleRaycastEnd(isHit);
		}
		else{
			SimpleRaycastEnd(isHit);
		}
	}
	
	/// <summary>
	/// Shows the released pose without running any action; simple buttons ignore this and
	/// RaycastRetracking.
	/// </summary>
	public void RaycastLossTracking(){
		if(buttonType == ButtonType.tab){
			TabRaycastLossTracking();
		}
		else if(buttonType == ButtonType.toggle){
			ToggleRaycastLossTracking();
		}
	}

	public void RaycastRetracking(){
		if(buttonType == ButtonType.tab){
			TabRaycastRetracking();
		}
		else if(buttonType == ButtonType.toggle){
			ToggleRaycastRetracking();
		}
	}

	void OnEnable(){
		if(buttonType == ButtonType.toggle){
			if(buttonFunction == ButtonFunction.music){
				if(PlayerPrefs.GetString("musicIsOn") == "isOff"){
					Debug.Log("SetAsOff");
					// The clip is started and its speed set to zero, which holds it at its first
					// frame. isToggle becomes true, so the next press plays "Press On".
					buttonAnimation.Play("SetAsOff");
					buttonAnimation["SetAsOff"].speed = 0;
					isToggle = true;
				}
			}
			else if(buttonFunction == ButtonFunction.sfx){
				if(PlayerPrefs.GetString("soundIsOn") == "isOff"){
					Debug.Log("SetAsOff");
					buttonAnimation.Play("SetAsOff");
					buttonAnimation["SetAsOff"].speed = 0;
					isToggle = true;
				}
			}
			else if(buttonFunction == ButtonFunction.quality){
				if(PlayerPrefs.GetString("quality") == "low"){
					Debug.Log("SetAsOff");
					buttonAnimation.Play("SetAsOff");
					buttonAnimation["SetAsOff"].speed = 0;
					isToggle = true;
				}
			}
		}
	}
	
	//for page without any moving button, able to call the function and do animation at the same time
	void SimpleRaycastEnd(bool isHit){
		if(isHit){
			switch(buttonFunction){
				case ButtonFunction.play:
					if(GameMaster.instance.CurrentCoin >= 500){
						gachaponPage.SetActive(true);
						gameOverPage.SetActive(false);
					}
					else{
						GameMaster.instance.GameIsRestart();
					}
					break;
				case ButtonFunction.pause:
					GameMaster.instance.PauseGame = true;
					Debug.Log("pause button press");
					break;
			}
		}
	}
	
	//TabButton
	void TabRaycastBegin(){
		buttonAnimation.Play("Press");
	}
	
	void TabRaycastEnd(bool isHit){
		if(isHit){
			buttonAnimation.Play("Release");
			releaseOnHit = true;
		}
	}
	/// <summary>
	/// Called by an animation event on the Release clip.
	/// Without releaseOnHit a release off the button would still fire the action.
	/// </summary>
	void TabRaycastEndInvoke(){
		if(!releaseOnHit){
			return;
		}
		releaseOnHit = false;
		switch(buttonFunction){
			case ButtonFunction.play:
				if(GameMaster.instance.CurrentCoin >= 500){
					gachaponPage.SetActive(true);
					gameOverPage.SetActive(false);
				}
				else if(PlayerPrefs.HasKey("unlockable") && PlayerPrefs.GetString("unlockable") != string.Empty){
					unlockPage.SetActive(true);
					gameOverPage.SetActive(false);
				}
				else{
					GameMaster.instance.GameIsRestart();
				}
				break;
			
			case ButtonFunction.character:
				GameMaster.instance.GameStatus = GameMaster.GamePlayStatus.CharacterPage;
				break;
			case ButtonFunction.pick:
				GameMaster.instance.CharacterPicked();
				break;
			case ButtonFunction.usd:
				GameMaster.instance.CharacterPurchased();
				break;
			case ButtonFunction.setting:
				settingPage.SetActive(true);
				gameOverPage.SetActive(false);
				break;
			case ButtonFunction.setting_Back:
				settingPage.SetActive(false);
				gameOverPage.SetActive(true);
				break;
			case ButtonFunction.character_Back:
				GameMaster.instance.GameStatus = GameMaster.GamePlayStatus.MainMenu;
				characterPage.SetActive(false);
				break;
			case ButtonFunction.gachapon_Back:
				GameMaster.instance.GameIsRestart();
				break;
			case ButtonFunction.gachapon_Play:
				//set current character as the one gacha just procude
				GameMaster.instance.CurrentCharacter = GameMaster.instance.CurrentGachaCharacter;
				GameMaster.instance.GameIsRestart();
				break;
			case ButtonFunction.gachapon_Buy:
				// With no box controller assigned, Buy and Draw do nothing.
				if(gachaponBoxController != null){
					gachaponBoxController.BuyAgain();
				}
				break;
			case ButtonFunction.gachapon_Draw:
				if(gachaponBoxController != null){
					gachaponBoxController.Draw();
				}
				break;
			
			case ButtonFunction.restore:
				GameMaster.instance.RestorePurchase();
				break;
			case ButtonFunction.leaderboard:
				Prime31.FlurryAnalytics.logEvent("Leaderboard Clicked", false);
				GameMaster.instance.ShowLeaderboard();
				break;
			case ButtonFunction.gachapon_share:
				FacebookController.instance.ShareImage(GameMaster.instance.CurrentGachaCharacter);
				Prime31.FlurryAnalytics.logEvent("Share Character Clicked", false);
				break;
				
			case ButtonFunction.select_Character_share:
				FacebookController.instance.ShareImage(GameMaster.instance.CurrentFocusCharacter);
				Prime31.FlurryAnalytics.logEvent("Select Character Share Clicked", false);
				break;
				
			case ButtonFunction.share:
				Debug.Log("facebook share : " + GameMaster.instance.CurrentScore);
				FacebookController.instance.ShareImage("icon");
				Prime31.FlurryAnalytics.logEvent("Share Score Clicked", false);
				break;
			case ButtonFunction.ads:
				UnityAdsController.instance.ShowAds();
				break;
			case ButtonFunction.rate:
				Prime31.FlurryAnalytics.logEvent("Rating Clicked", false);
				Prime31.EtceteraAndroid.openReviewPageInPlayStore(false);
				break;
		}
	}
	
	void TabRaycastLossTracking(){
		buttonAnimation.Play("Release");
	}
	void TabRaycastRetracking(){
		buttonAnimation.Play("Press");
	}
	
	
	//ToggleButton
	void ToggleRaycastBegin(){
		if(isToggle == false){
			buttonAnimation.Play("Press");
		}
		else{
			buttonAnimation.Play("Press On");
		}
	}
	
	void ToggleRaycastEnd(bool isHit){
		if(isHit){
			// The state flips before the clip is chosen, so the animation shows the new state. For
			// example, pressing an unmuted music toggle sets isToggle to true, plays "Release On"
			// and sets MuteMusic to true.
			isToggle = !isToggle;
			
			if(isToggle == true){
				buttonAnimation.Play("Release On");
			}
			else{
				buttonAnimation.Play("Release");
			}
			
			if(buttonFunction == ButtonFunction.music){
				GameMaster.instance.MuteMusic = isToggle;
				if(isToggle){
					Prime31.FlurryAnalytics.logEvent("Music Muted", false);
				}
				else{
					Prime31.FlurryAnalytics.logEvent("Music Unmuted", false);
				}
			}
			else if(buttonFunction == ButtonFunction.sfx){
				GameMaster.instance.MuteSound = isToggle;
				if(isToggle){
					Prime31.FlurryAnalytics.logEvent("Sound Muted", false);
				}
				else{
					Prime31.FlurryAnalytics.logEvent("Sound Unmuted", false);
				}
			}
			else if(buttonFunction == ButtonFunction.quality){
				if(isToggle){
					Debug.Log("Set Low Quality");
					// "low" is the value OnEnable reads back to restore this toggle in its off
					// pose the next time it is enabled.
					PlayerPrefs.SetString("quality", "low");
					GameMaster.instance.CurrentQuality = "low";
					// Quality level indices are 7 for low and 6 for high. The string kept in
					// GameMaster mirrors the stored preference.
					QualitySettings.SetQualityLevel(7);
				}
				else{
					Debug.Log("Set High Quality");
					PlayerPrefs.SetString("quality", "high");
					GameMaster.instance.CurrentQuality = "high";
					QualitySettings.SetQualityLevel(6);
				}
			}
		}
	}
	
	/// <summary>
	/// Releases into the pose of the current state without flipping it, so a drag off the button
	/// leaves the setting unchanged.
	/// </summary>
	void ToggleRaycastLossTracking(){
		if(isToggle == false){
			buttonAnimation.Play("Release");
		}
		else{
			buttonAnimation.Play("Release On");
		}
	}
	/// <summary>
	/// Brings back the press pose that matches the current state when tracking returns, mirroring
	/// ToggleRaycastBegin.
	/// </summary>
	void ToggleRaycastRetracking(){
		if(isToggle == false){
			buttonAnimation.Play("Press");
		}
		else{
			buttonAnimation.Play("Press On");
		}
	}
	
	//Character Button
	void CharacterButtonBlink(){
		buttonAnimation.Play("Blink");
	}
}
