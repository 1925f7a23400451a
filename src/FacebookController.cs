/*
 * Posts Facebook feed dialogs on Android through the Prime31 plugin: a score post, or a post for a
 * character chosen by key. When no session is valid, CheckPermissions starts a login and nothing
 * is posted; the session-opened callback then calls ShareImage again with the stored key. Both
 * publishing methods put the string "null" back into imageToShare to mark that nothing is waiting.
 * The other callbacks only log through GuiTextDebug, except a failed reauthorization, which logs
 * out.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31;

public class FacebookController : MonoBehaviour {

	/// <summary>
	/// Set by the first instance to wake, and later instances destroy their game object. Unlike the
	/// sound controller, it is not kept across scene loads.
	/// </summary>
	public static FacebookController instance
	{
		get;
		private set;
	}

	/// <summary>
	/// The string "null", not a null reference, means no share is pending, and sessionOpened
	/// compares against it.
	/// </summary>
	public string imageToShare = "null";
	public bool pendingPostImage = false;
	private string characterNameToShare;
	
	void Awake()
	{
		if(instance == null)
		{
			instance = this;
		}else{
			Destroy(gameObject);
		}

		// Init runs on every instance, including a duplicate that is about to be destroyed.
		FacebookAndroid.init( true );



	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Starts a login when there is no session; otherwise it calls CheckPermissions, which only
	/// confirms the session and publishes nothing.
	/// </summary>
	void FacebookShare()
	{
		GuiTextDebug.debug("facebook FacebookShare");
		if( !FacebookAndroid.isSessionValid() )
		{
			GuiTextDebug.debug("!FacebookAndroid.isSessionValid()");
			FacebookAndroid.login();
		}else{
			CheckPermissions();
			GuiTextDebug.debug("CheckPermissions");
		}

	}

	public void ShareImage(string img)
	{
		GuiTextDebug.debug("facebook ShareImage");
		// Without a network the request is dropped entirely, so no key is stored for a later
		// retry.
		if(Application.internetReachability==NetworkReachability.NotReachable)
			return;

		characterNameToShare = img;
		// A null key leaves any earlier pending key in place and matches no case below, so nothing
		// is published.
		if(img != null)
		imageToShare = img;
		

		// This check only logs; the login itself is started by CheckPermissions below.
		if( !FacebookAndroid.isSessionValid() )
		{
			GuiTextDebug.debug("Session is not valid");
		}
		

		if(CheckPermissions())
		{
		// Keys match exactly and are case-sensitive. "icon" posts the score, and each character
		// key posts that character's picture with its display title. A key that matches no case
		// publishes nothing and leaves imageToShare set, so it is tried again on the next session
		// open.
		switch(img)
		{
			case("icon"):
				StreamPublishScore("http://share.example/fb_share/gameover.jpg");
			break;
			case("character_android"):
				StreamPublish("http://share.example/fb_share/green_robot.jpg", "Green Robot");
			break;
			case("character_angryCube"):
				StreamPublish("http://share.example/fb_share/coo_coo_bird.jpg", "Coo Coo Bird");
			break;
			case("character_bear"):
				StreamPublish("http://share.example/fb_share/dark_choco.jpg", "Dark Choco");
			break;
			case("character_burger"):
				StreamPublish("http://share.example/fb_share/ramlee.jpg", "Ramlee");
			break;
			case("character_cai"):
				StreamPublish("http://share.example/fb_share/cai.jpg", "Cai");
			break;
			case("character_cat"):
				StreamPublish("http://share.example/fb_share/neow.jpg", "Neow");
			break;
			case("character_chicken"):
				StreamPublish("http://share.example/fb_share/pocok.jpg", "Pocok");
			break;
			case("character_crocodile"):
				StreamPublish("http://share.example/fb_share/super_dino.jpg", "Super Dino");
			break;
			case("character_crocodile_02"):
				StreamPublish("http://share.example/fb_share/lacaste.jpg", "Locaste");
			break;
			case("character_cubebro"):
				StreamPublish("http://share.example/fb_share/plumber.jpg", "Plumber");
			break;
			case("character_cupDrink"):
				StreamPublish("http://share.example/fb_share/xpresso.jpg", "Xpresso");
			break;
			case("character_duck"):
				StreamPublish("http://share.example/fb_share/donald.jpg", "Donald");
			break;
			case("character_elephant"):
				StreamPublish("http://share.example/fb_share/bluey.jpg", "Bluey");
			break;
			case("character_fa"):
				StreamPublish("http://share.example/fb_share/fa.jpg", " Fa");
			break;
			case("character_frenchFries"):
				StreamPublish("http://share.example/fb_share/super_saiyan.jpg", "Super Saiyan");
			break;
			case("character_gong"):
				StreamPublish("http://share.example/fb_share/gong.jpg", "Gong");
			break;
			case("character_IronMan"):
				StreamPublish("http://share.example/fb_share/batteryboy.jpg", "BatteryBoy");
			break;
			case("character_ladybird"):
				StreamPublish("http://share.example/fb_share/ladybug.jpg", "Ladybug");
			break;
			case("character_mickeyMouse"):
				StreamPublish("http://share.example/fb_share/mini_mouse.jpg", "Mini Mouse");
			break;
			case("character_owl"):
				StreamPublish("http://share.example/fb_share/babu.jpg", "Owl");
			break;
			case("character_pacMan"):
				StreamPublish("http://share.example/fb_share/nom_nom_nom.jpg", "Nom Nom Nom");
			break;
			case("character_panda"):
				StreamPublish("http://share.example/fb_share/Bnw.jpg", "BnW");
			break;
			case("character_papoi"):
				StreamPublish("http://share.example/fb_share/papoi.jpg", "Papoi");
			break;
			case("character_penguin"):
				StreamPublish("http://share.example/fb_share/DJ_elsa.jpg", "DJ Elsa");
			break;
			case("character_pig"):
				StreamPublish("http://share.example/fb_share/porco_rico.jpg", "Porco Rico");
			break;
			case("character_pug"):
				StreamPublish("http://share.example/fb_share/kaeden.jpg", "Kaeden");
			break;
			case("character_rabbit_02"):
				StreamPublish("http://share.example/fb_share/paul.jpg", "Paul");
			break;
			case("character_squirrel"):
				StreamPublish("http://share.example/fb_share/nuttie.jpg", "Nuttie");
			break;
			case("character_unicorn"):
				StreamPublish("http://share.example/fb_share/pony.jpg", "Pony");
			break;
			case("character_xi"):
				StreamPublish("http://share.example/fb_share/xi.jpg", "Xi");
			break;
			case("character_pumpkin"):
				StreamPublish("http://share.example/fb_share/pumpkin.jpg", "Dumbkin");
			break;
			case("character_vampire"):
				StreamPublish("http://share.example/fb_share/rampire.jpg", "Rampire");
			break;
			case("character_ghost"):
				StreamPublish("http://share.example/fb_share/gasper.jpg", "Casper");
			break;
			case("character_rabbit_xmas"):
				StreamPublish("http://share.example/fb_share/xmas_paul.jpg", "Xmas Paul");
			break;
			case("character_gingerbreadMan"):
				StreamPublish("http://share.example/fb_share/gingy.jpg", "Gingy");
			break;
			case("character_nutcracker"):
				StreamPublish("http://share.example/fb_share/Toy_soldier.jpg", "Toy Soldier");
			break;
			case("character_polarBear"):
				StreamPublish("http://share.example/fb_share/ice_bear.jpg", "Ice Bear");
			break;
			case("character_reindeer"):
				StreamPublish("http://share.example/fb_share/Red_nose.jpg", "Red Nose");
			break;
			case("character_present"):
				StreamPublish("http://share.example/fb_share/gifty.jpg", "Gifty");
			break;
			case("character_santaClaus"):
				StreamPublish("http://share.example/fb_share/old_man.jpg", "Old Man");
			break;
			case("character_snowman"):
				StreamPublish("http://share.example/fb_share/olaf.jpg", "Olaf");
			break;
			case("character_xmastree"):
				StreamPublish("http://share.example/fb_share/Treant.jpg", "Treant");
			break;

		}
		}
	}
	
	void StreamPublish(string imgURL, string title)
	{
		// Clearing the pending key first keeps a later session open from posting this again.
		imageToShare = "null";

		string tempCaptionForFeed;

		// The caption depends on whether GameMaster reports the shared character as owned: an
		// unlock message if so, a wishlist message if not.
		if(GameMaster.instance.CheckIsOwned(characterNameToShare) == true)
		{
			tempCaptionForFeed = "I've just unlocked a new character! Cuby Jump is an endless jumping game where you can collect and play tons of colourful characters. Cuby-jump to infinity and beyond!";
		}else{
			tempCaptionForFeed = "Adding this character to my wishlist. Hoping to unlock it soon!";
		}
		// The feed dialog takes its link, name, picture and caption from these entries.
		var options = new Dictionary<string,string>()
		{
			{ "link", "http://share.example/download/download.html" },
			{ "name", title },
			{ "picture", imgURL},
			{ "caption", tempCaptionForFeed}
		};
		FacebookAndroid.showDialog( "stream.publish", options );
	}

	void StreamPublishScore(string imgURL)
	{
		imageToShare = "null";
		
		// The caption reads the score at the moment of posting, not when the share was asked for.
		var options = new Dictionary<string,string>()
		{
			{ "link", "http://share.example/download/download.html" },
			{ "name", "Cuby Jump" },
			{ "picture", imgURL},
			{ "caption", "I got " + GameMaster.instance.CurrentScore + " points in Cuby Jump! Can you beat my score?"},
		};
		FacebookAndroid.showDialog( "stream.publish", options );
	}

	/// <summary>
	/// Repeats a share that was waiting for login.
	/// </summary>
	void sessionOpened()
	{
		// Replays whatever key is still pending, and ShareImage then publishes it if the session
		// is now valid.
		if(imageToShare != "null")
		{
			ShareImage(imageToShare);
		}

	}

	void OnEnable()
	{
		// Each handler added here is removed in OnDisable, so re-enabling does not subscribe twice
		// and a disabled instance gets no plugin callbacks.
		FacebookManager.sessionOpenedEvent += sessionOpenedEvent;
		FacebookManager.loginFailedEvent += loginFailedEvent;
		FacebookManager.dialogCompletedWithUrlEvent += dialogCompletedWithUrlEvent;
		FacebookManager.dialogFailedEvent += dialogFailedEvent;
		FacebookManager.reauthorizationFailedEvent += reauthorizationFailedEvent;
		FacebookManager.reauthorizationSucceededEvent += reauthorizationSucceededEvent;
		FacebookManager.shareDialogFailedEvent += shareDialogFailedEvent;
		FacebookManager.shareDialogSucceededEvent += shareDialogSucceededEvent;
		FacebookManager.graphRequestFailedEvent += facebookCustomRequestFailed;
	}
	
	
	void OnDisable()
	{
		FacebookManager.sessionOpenedEvent -= sessionOpenedEvent;
		FacebookManager.loginFailedEvent -= loginFailedEvent;
		FacebookManager.dialogCompletedWithUrlEvent -= dialogCompletedWithUrlEvent;
		FacebookManager.dialogFailedEvent -= dialogFailedEvent;
		FacebookManager.reauthorizationFailedEvent -= reauthorizationFailedEvent;
		FacebookManager.reauthorizationSucceededEvent -= reauthorizationSucceededEvent;
		FacebookManager.shareDialogFailedEvent -= shareDialogFailedEvent;
		FacebookManager.shareDialogSucceededEvent -= shareDialogSucceededEvent;
		FacebookManager.graphRequestFailedEvent -= facebookCustomRequestFailed;
	}

	void sessionOpenedEvent()
	{
		GuiTextDebug.debug( "Successfully logged in to Facebook" );
		// Opening a session is what resumes a share that stopped for login.
		sessionOpened();
	}
		
	void loginFailedEvent( P31Error error )
	{
		GuiTextDebug.debug( "Facebook login failed: " + error );
	}


	void reauthorizationSucceededEvent()
	{
		GuiTextDebug.debug( "reauthorizationSucceededEvent" );
	}
	
	void dialogCompletedWithUrlEvent( string url )
	{
		GuiTextDebug.debug( "dialogCompletedWithUrlEvent: " + url );
	}

	void reauthorizationFailedEvent( P31Error error )
	{
		GuiTextDebug.debug( "reauthorizationFailedEvent: " + error );
		// A failed reauthorization ends the session, so the next share starts a fresh login.
		FacebookAndroid.logout();
	}
	

	void shareDialogSucceededEvent( Dictionary<string, object> dict )
	{
		GuiTextDebug.debug( "shareDialogSucceededEvent" );
	}
	

	void shareDialogFailedEvent( P31Error error )
	{
		GuiTextDebug.debug( "shareDialogFailedEvent: " + error );
	}
	

	void facebookCustomRequestFailed( P31Error error )
	{
		GuiTextDebug.debug( "facebookCustomRequestFailed failed: " + error );
	}
	

	void dialogFailedEvent( P31Error error )
	{
		GuiTextDebug.debug( "dialogFailedEvent: " + error );
	}

	/// <summary>
	/// Checks only that the session is valid. If it is not, this starts a login and returns false,
	/// so the caller posts nothing for now.
	/// </summary>
	public bool CheckPermissions()
	{
		if( !FacebookAndroid.isSessionValid() )
		{
			GuiTextDebug.debug("is not SessionValid");
			FacebookAndroid.login();
			return false;
		}
		else
		{
			return true;
		}
	}
}
