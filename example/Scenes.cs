// The two scenes, built in code as the engine would load them: objects named, tagged and layered as the
// scripts look for them, inspector fields set, clips with the events the scripts expect. Art and sound are blank.
using System.Collections.Generic;
using UnityEngine;
using Tab = ButtonController.ButtonType;
using Fn = ButtonController.ButtonFunction;

public static class Scenes
{
	/// <summary>
	/// As masks these give 1 &lt;&lt; 5 = 32 for UI buttons and 1 &lt;&lt; 8 = 256 for the
	/// character page's hit plane.
	/// </summary>
	public const int UiLayer = 5;
	public const int PageHitLayer = 8;

	/// <summary>
	/// 42 names whose order sets the indices of gm.allCharacter, allCharacterNaming and
	/// allCharacterDescription. Inserting or reordering an entry shifts every index after it. Each
	/// name is also the prefab and material name for that character.
	/// </summary>
	public static readonly string[] CharacterNames = {
		"character_chicken", "character_duck", "character_cat", "character_cubebro", "character_angryCube",
		"character_owl", "character_IronMan", "character_elephant", "character_cai", "character_bear",
		"character_penguin", "character_fa", "character_gong", "character_android", "character_pug",
		"character_ladybird", "character_crocodile_02", "character_mickeyMouse", "character_pacMan", "character_squirrel",
		"character_papoi", "character_rabbit_02", "character_unicorn", "character_pig", "character_burger",
		"character_crocodile", "character_frenchFries", "character_xi", "character_cupDrink", "character_panda",
		"character_pumpkin", "character_vampire", "character_ghost", "character_rabbit_xmas", "character_gingerbreadMan",
		"character_nutcracker", "character_polarBear", "character_reindeer",
		"character_present", "character_santaClaus", "character_snowman", "character_xmastree"
	};

	public static void Loading()
	{
		// The splash screen is a child of the root, so it moves with the LoadingSceneScript
		// object.
		GameObject root = Go("Loading Root", null, 0, 0, 0);
		LoadingSceneScript loading = root.AddComponent<LoadingSceneScript>();
		loading.splashScreen = Go("Splash Screen", root.transform).transform;
		Go("Conversion Tracking", null).AddComponent<ConversionTracking>();
	}

	public static void MainGame()
	{
		// One digit list instance is handed to every number display below, so they all share the
		// same ten objects.
		List<GameObject> digits = Digits();

		GameObject master = Go("GameMaster", null);
		GameMaster gm = master.AddComponent<GameMaster>();
		gm.StartingCharacter = -1;
		gm.allCharacter = new List<GameObject>();
		gm.allCharacterNaming = new List<GameObject>();
		gm.allCharacterDescription = new List<GameObject>();
		// One Max Power Effect object is shared by every character's CharacterRandomEffect.
		GameObject maxPower = Blank("Max Power Effect", typeof(DestroyAfterTime));
		foreach (string name in CharacterNames) {
			gm.allCharacter.Add(Character(name, maxPower));
			gm.allCharacterNaming.Add(Engine.Prefab("name_" + name));
			// Characters that CheckIsUnlockable rejects get a null entry, which keeps the
			// description list index-aligned with allCharacter.
			gm.allCharacterDescription.Add(gm.CheckIsUnlockable(name) ? Engine.Prefab("description_" + name) : null);
		}
		// Two entries past the 42 character names: index 42 is "name_locked" and index 43 is
		// "name_dice".
		gm.allCharacterNaming.Add(Engine.Prefab("name_locked"));
		gm.allCharacterNaming.Add(Engine.Prefab("name_dice"));

		Go("Facebook", null).AddComponent<FacebookController>();
		Go("Debug Window", null).AddComponent<GuiTextDebug>();
		Go("FPS Display", null).AddComponent<FPSDisplayScript>();
		Go("Button Raycaster", null).AddComponent<ButtonRaycastController>().layerToHit = 1 << UiLayer;

		GameObject music = Go("Background Music", null);
		BackgroundMusicController musicController = music.AddComponent<BackgroundMusicController>();
		// The music source starts with no clip; the three music clips are assigned to the
		// controller separately.
		musicController.audioToMute = Audio(music, null, true);
		musicController.music_Origin = Sound("music_origin", 60);
		musicController.music_Halloween = Sound("music_halloween", 60);
		musicController.music_Xmas = Sound("music_xmas", 60);

		GameObject environment = Go("Environment Sound", null);
		AudioSource environmentSource = Audio(environment, Sound("environment", 30), true);
		// The environment loop starts muted, and its controller holds this same source.
		environmentSource.mute = true;
		environment.AddComponent<EnviromentSoundController>().audioToMute = environmentSource;

		// Camera, and what rides up with it.
		GameObject cameraObject = Go("Main Camera", null, 0, 5, -10);
		cameraObject.tag = "MainCamera";
		cameraObject.AddComponent<Camera>();
		CameraBehaviour cameraBehaviour = cameraObject.AddComponent<CameraBehaviour>();
		cameraBehaviour.cameraRotatePivot = cameraObject.transform;
		Transform cam = cameraObject.transform;
		// The "Move Up Pivot" tag must exist before Player runs, because Player looks it up with
		// FindGameObjectWithTag.
		Go("Move Up Pivot", cam, 0, 0, 10).tag = "Move Up Pivot";
		Box(Go("Dead Line", cam, 0, -17, 10), true, 40, 1);
		Go("Object Collect Point", cam, 0, -20, 10).tag = "Object Collect Point";
		Box(Go("Background Trigger", cam, 0, 16, 10), true, 40, 1);

		GameObject ui = Go("UI", cam, 0, 0, 2);
		AdjustAspectRatio adjust = ui.AddComponent<AdjustAspectRatio>();
		Transform uiRoot = ui.transform;
		adjust.backgroundImage = Go("Background Image", uiRoot, 0, 0, 400).transform;
		MeshRenderer background = adjust.backgroundImage.gameObject.AddComponent<MeshRenderer>();
		adjust.tutorial = Go("Tutorial", uiRoot).transform;
		adjust.splashScreen = Go("Splash", uiRoot).transform;

		GameObject characterButton = Button("Character Button", uiRoot, 0, 0, Tab.tab, Fn.character).gameObject;
		adjust.characterButton = characterButton.transform;
		GameObject pauseButton = Button("Pause Button", uiRoot, 0, 0, Tab.simple, Fn.pause).gameObject;
		// The pause button starts hidden.
		pauseButton.SetActive(false);
		adjust.pauseButton = pauseButton.transform;

		GameObject coinPoint = Go("Coin Collect Point", uiRoot);
		coinPoint.tag = "Coin Collect Point";
		Box(coinPoint, true, 1, 1);
		// Tagged trigger box with a "collect" clip that does not play on its own.
		coinPoint.AddComponent<CoinCollectPointController>().collectCoinAnimation = Anim(coinPoint, "collect", false, Clip("collect", 0.2f));
		adjust.coinCollectPoint = coinPoint.transform;

		GameObject score = Go("Current Score", uiRoot);
		score.AddComponent<Scoring>().allNumber = digits;
		adjust.currentScore = score.transform;

		GameObject coins = Go("Coins", uiRoot, -4, 10, 0);
		CoinController coinController = coins.AddComponent<CoinController>();
		coinController.allNumber = digits;
		coinController.currencyStar = Go("Currency Star", coins.transform, 2, 0, 0);

		GameObject ownedNumber = Go("Owned Number", uiRoot, 4, -8, 0);
		CurrentCharacterNumber number = ownedNumber.AddComponent<CurrentCharacterNumber>();
		number.allNumber = digits;
		number.CharacterNumPos = Go("Number Pos", ownedNumber.transform).transform;

		// Restart: the transition's clip starts the fade that lets the held load through.
		GameObject transition = Go("Game Over Transition", uiRoot);
		GameOverTransition gameOverTransition = transition.AddComponent<GameOverTransition>();
		// The clip's end event StartFadeInBackground fires at 0.5 s, its full length.
		gameOverTransition.my_Animation = Anim(transition, "transition", false, Clip("transition", 0.5f, "StartFadeInBackground"));
		gameOverTransition.gameOverBackgroundMat = new Material("game_over_background");
		adjust.gameOverTransition = transition.transform;

		GameObject pauseMenu = Go("Pause Menu", uiRoot);
		GameObject countdown = Go("Countdown", pauseMenu.transform);
		// CountDown_ResumeGame fires when the 1 s clip ends. The countdown starts hidden with the
		// inactive pause menu.
		Anim(countdown, null, false, Clip("Countdown", 1f, "CountDown_ResumeGame"));
		countdown.AddComponent<CountDownController>();
		pauseMenu.SetActive(false);

		GameObject settingPage = Go("Setting Page", uiRoot);
		GameObject characterPage = Go("Character Page", uiRoot);
		GameObject gachaponPage = Go("Gachapon Page", uiRoot);
		GameObject unlockPage = Go("Unlock Page", uiRoot);
		// The setting, gachapon and unlock pages are created first because GameOverPage wires
		// their references into its buttons.
		GameObject gameOverPage = GameOverPage(uiRoot, adjust, digits, gm, settingPage, gachaponPage, unlockPage);
		SettingPage(settingPage, adjust, gameOverPage);
		// The cheering and confetti objects are shared by the character, gachapon and unlock
		// pages.
		GameObject cheering = Blank("Cheering Sound", typeof(CheeringSoundBehaviour));
		Audio(cheering, Sound("cheer", 2), false);
		GameObject confetti = Blank("Confetti", typeof(ConfettiSelfDestroy));
		CharacterPage(characterPage, adjust, cheering, confetti);
		GachaponPage(gachaponPage, coins, cheering, confetti);
		UnlockPage(unlockPage, coins, cheering, confetti);
		// All five pages are deactivated only after their contents are built.
		foreach (GameObject page in new[] { gameOverPage, settingPage, characterPage, gachaponPage, unlockPage }) { page.SetActive(false); }

		Theme(background);
		// Player returns the start floor, and Course rests the stars on it.
		Course(Player(cameraBehaviour, pauseMenu, pauseButton, gameOverPage, characterButton, characterPage, maxPower));
	}

	/// <summary>
	/// Builds the game-over page and wires its buttons to the other pages; returns the page, which
	/// is still active.
	/// </summary>
	static GameObject GameOverPage(Transform uiRoot, AdjustAspectRatio adjust, List<GameObject> digits, GameMaster gm, GameObject settingPage, GameObject gachaponPage, GameObject unlockPage)
	{
		GameObject page = Go("Game Over Page", uiRoot);
		Transform t = page.transform;
		adjust.gameOver_ObjectToScale = Go("Game Over Scale", t).transform;

		GameObject scoreBoard = Go("Score Board", t, 0, 8, 0);
		EndgameShowScore endScore = scoreBoard.AddComponent<EndgameShowScore>();
		endScore.allNumber = digits;
		endScore.scoringPos = Go("Score Pos", scoreBoard.transform).transform;

		GameObject bestBoard = Go("Best Board", t, 0, 5, 0);
		HighestScoreController best = bestBoard.AddComponent<HighestScoreController>();
		best.allNumber = digits;
		best.highScorePos = Go("Best Pos", bestBoard.transform).transform;

		GameObject bar = Go("Coin Bar", t, 0, -6, 0);
		CurrentCoinOnBar coinBar = bar.AddComponent<CurrentCoinOnBar>();
		coinBar.allNumber = digits;
		coinBar.scoringPos = Go("Coin Pos", bar.transform).transform;
		coinBar.barAnimation = Anim(Go("Bar", bar.transform), "Take 001", false, Clip("Take 001", 1f));
		coinBar.numberScaleAnimation = Anim(Go("Number Scale", bar.transform), "Take 001", false, Clip("Take 001", 0.1f));
		coinBar.particle = Go("Bar Particle", bar.transform);
		coinBar.particle2 = Go("Bar Particle 2", bar.transform);
		coinBar.particle.SetActive(false);
		coinBar.particle2.SetActive(false);
		coinBar.myAudio = Audio(bar, null, false);
		coinBar.collectStarSound = Sound("collect_star", 0.2f);

		// The prize button and the play button share the same function and page references through
		// the loop below; the prize button starts hidden.
		ButtonController prizeButton = Button("Prize Box Button", t, 0, 1.5f, Tab.tab, Fn.play);
		coinBar.gachaBox_Button = prizeButton.gameObject;
		coinBar.gachaBoxAnimation = Anim(Go("Prize Box", prizeButton.transform), "Take 001", false, Clip("Take 001", 0.5f));
		prizeButton.gameObject.SetActive(false);

		foreach (ButtonController b in new[] { prizeButton, Button("Play Button", t, 0, -2.5f, Tab.tab, Fn.play) }) {
			b.gachaponPage = gachaponPage;
			b.unlockPage = unlockPage;
			b.gameOverPage = page;
		}
		Button("Ads Button", t, -4, 2, Tab.tab, Fn.ads);
		Button("Rate Button", t, 4, 2, Tab.tab, Fn.rate);
		adjust.gameOver_Share = Button("Share Button", t, 0, 0, Tab.tab, Fn.share).transform;
		adjust.gameOver_Leaderboard = Button("Leaderboard Button", t, 0, 0, Tab.tab, Fn.leaderboard).transform;
		ButtonController setting = Button("Setting Button", t, 0, 0, Tab.tab, Fn.setting);
		setting.settingPage = settingPage;
		setting.gameOverPage = page;
		adjust.gameOver_Setting = setting.transform;
		// Must exist before the ads stars below, which find it by name through FindChild.
		Box(Go("Star Collect Point", t, 0, -6, 0), true, 1, 1);

		GameObject reward = Engine.Prefab("Ads Reward");
		AdsStarExplodeController explode = reward.AddComponent<AdsStarExplodeController>();
		// The reward's explode clip plays automatically and fires StartCollecting at 0.3 s. Its
		// three stars sit at x -1, 0 and 1.
		Anim(reward, "explode", true, Clip("explode", 0.3f, "StartCollecting"));
		explode.allStar = new List<AdsStarCollectingController>();
		for (int i = 0; i < 3; i++) {
			GameObject star = Go("Ads Star " + i, reward.transform, i - 1, 0, 0);
			Box(star, true, 1, 1);
			AdsStarCollectingController collecting = star.AddComponent<AdsStarCollectingController>();
			collecting.collectPoint = t.FindChild("Star Collect Point");
			explode.allStar.Add(collecting);
		}
		// Created at the root, so deactivating the page does not deactivate the ads controller.
		GameObject ads = Go("Ads", null);
		ads.AddComponent<UnityAdsController>().rewardPrefab = reward;
		return page;
	}

	/// <summary>
	/// Adds the three setting toggles, a back button linked both to this page and to the game-over
	/// page, and a muted button sound.
	/// </summary>
	static void SettingPage(GameObject page, AdjustAspectRatio adjust, GameObject gameOverPage)
	{
		Transform t = page.transform;
		Button("Music Toggle", t, -3, 2, Tab.toggle, Fn.music);
		Button("Sound Toggle", t, 0, 2, Tab.toggle, Fn.sfx);
		Button("Quality Toggle", t, 3, 2, Tab.toggle, Fn.quality);
		ButtonController back = Button("Setting Back Button", t, -3, -3, Tab.tab, Fn.setting_Back);
		back.settingPage = page;
		back.gameOverPage = gameOverPage;
		Button("Restore Button", t, 3, -3, Tab.tab, Fn.restore);
		adjust.credit_BackButton = Go("Credit Back", t).transform;

		GameObject muted = Go("Button Sound", t);
		muted.AddComponent<MuteSoundEvent>().audioToMute = Audio(muted, Sound("button", 0.2f), false);
	}

	/// <summary>
	/// Builds the character chooser: a hit plane for scrolling, a slot template, a dice slot, a
	/// focus point and the action buttons.
	/// </summary>
	static void CharacterPage(GameObject page, AdjustAspectRatio adjust, GameObject cheering, GameObject confetti)
	{
		Transform t = page.transform;
		GameObject plane = Go("Hit Plane", t, 0, 0, 50);
		// Layer 8 matches the scrolling mask 1 << 8. The plane is a solid 100 x 100 box at z 50,
		// behind the slots.
		plane.layer = PageHitLayer;
		Box(plane, false, 100, 100);

		GameObject slotPrefab = Engine.Prefab("Slot");
		Box(slotPrefab, true, 1, 1);
		slotPrefab.AddComponent<CharacterSlotController>();

		GameObject slots = Go("Slots", t, 0, 0, 0);
		CharacterSlotGenerator generator = slots.AddComponent<CharacterSlotGenerator>();
		generator.characterSlotPrefab = slotPrefab;
		generator.characterPage = page;
		// The generator starts with an empty character list here.
		generator.allCharacter = new List<GameObject>();
		// The dice slot is pre-placed at x -1.5 at half scale, with its own slot controller.
		GameObject dice = Go("dice", slots.transform, -1.5f, 0, 0);
		dice.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		Box(dice, true, 1, 1);
		Go("dice_model", dice.transform);
		dice.AddComponent<CharacterSlotController>();

		CharacterScrollingController scrolling = page.AddComponent<CharacterScrollingController>();
		scrolling.layerToHit = 1 << PageHitLayer;
		scrolling.scrollingObject = slots.transform;
		generator.scrollingController = scrolling;

		GameObject focus = Go("Focus", t, 0, 2, 0);
		// The focus is a tagged trigger that also serves as the generator's focus point.
		focus.tag = "Select Character";
		Box(focus, true, 1, 1);
		SelectCharacterFocusScript focusScript = focus.AddComponent<SelectCharacterFocusScript>();
		focusScript.focusPoint = focus.transform;
		generator.focusPoint = focus.transform;
		focusScript.namingPos = Go("Naming Pos", t, 0, 6, 0).transform;
		focusScript.descriptionPos = Go("Description Pos", t, 0, 5, 0).transform;
		focusScript.scroll_AudioSource = Audio(focus, null, false);
		focusScript.scroll_Sound = Sound("scroll", 0.2f);
		focusScript.transactionBackground = Go("Transaction Background", t);
		focusScript.cheeringSoundPrefab = cheering;
		focusScript.confettiPrefab = confetti;
		focusScript.confettiPos = Go("Confetti Pos", t, 0, 4, 0).transform;
		focusScript.background_Normal = Go("Background Normal", t);
		focusScript.background_Unlock = Go("Background Unlock", t);

		// Pick, Buy and Unlock Icon share the position (-1.5, -10).
		generator.icon_Pick = Button("Pick Button", t, -1.5f, -10, Tab.tab, Fn.pick).gameObject;
		generator.icon_Buy = Button("Buy Button", t, -1.5f, -10, Tab.tab, Fn.usd).gameObject;
		generator.icon_Unlock = Go("Unlock Icon", t, -1.5f, -10, 0);
		generator.button_Share = Button("Character Share Button", t, 0, 0, Tab.tab, Fn.select_Character_share).gameObject;
		adjust.character_ShareButton = generator.button_Share.transform;
		ButtonController back = Button("Character Back Button", t, 0, 0, Tab.tab, Fn.character_Back);
		back.characterPage = page;
		adjust.character_BackButton = back.transform;
		adjust.character_BottomNumber = Go("Bottom Number", t).transform;
	}

	/// <summary>
	/// Builds the gachapon page: an animated box, the gachapon controller, and the draw, pick,
	/// buy-again and share buttons.
	/// </summary>
	static void GachaponPage(GameObject page, GameObject coins, GameObject cheering, GameObject confetti)
	{
		Transform t = page.transform;
		GameObject boxObject = Go("Gachapon Box", t, 0, 0, 0);
		// Gachapon_In plays on its own and fires FinishInAnimation at 0.5 s; Gachapon_Click2 fires
		// FinishClickAnimation when it ends.
		Anim(boxObject, "Gachapon_In", true, Clip("Gachapon_In", 0.5f, "FinishInAnimation"), Clip("Gachapon_Click2", 0.5f, "FinishClickAnimation"), Clip("attention", 0.3f));
		GachaponBoxController box = boxObject.AddComponent<GachaponBoxController>();
		box.gachapon_Audio = Audio(boxObject, Sound("gachapon", 1), false);
		box.color_Body = new Material("box_body");
		box.color_Top = new Material("box_top");
		box.boxColor = new List<GachaponBoxController.BoxColor> {
			new GachaponBoxController.BoxColor { color_Body = new Color(1, 0, 0), color_Top = new Color(1, 1, 1) },
			new GachaponBoxController.BoxColor { color_Body = new Color(0, 0, 1), color_Top = new Color(1, 1, 0) }
		};
		box.transparentStyle = new GUIStyle();
		box.gacha_Box = Go("Box", boxObject.transform);
		box.gacha_Highlight1 = Go("Highlight 1", boxObject.transform);
		box.gacha_Highlight2 = Go("Highlight 2", boxObject.transform);
		box.flash = Go("Flash", boxObject.transform).transform;

		GameObject gachaObject = Go("Gachapon", t);
		GachaponController gacha = gachaObject.AddComponent<GachaponController>();
		box.gachaController = gacha;
		gacha.gachaSpawnPoint = Go("Spawn Point", t, 0, 1, 0).transform;
		gacha.namingPos = Go("Gacha Naming Pos", t, 0, 6, 0).transform;
		gacha.font_New = Inactive(Go("New", t));
		gacha.font_TryAgain = Inactive(Go("Try Again", t));
		gacha.cheeringSoundPrefab = cheering;
		gacha.confettiPrefab = confetti;
		gacha.confettiPos = Go("Gacha Confetti Pos", t).transform;
		gacha.topLeftCoin = coins;

		ButtonController draw = Button("Draw Button", t, 0, -6, Tab.tab, Fn.gachapon_Draw);
		// Links the draw button to the box and the box back to the draw button.
		draw.gachaponBoxController = box;
		box.button_Draw = draw.gameObject;
		box.button_Pick = Inactive(Button("Gacha Pick Button", t, -3, -10, Tab.tab, Fn.gachapon_Play).gameObject);
		ButtonController buyAgain = Button("Buy Again Button", t, 3, -10, Tab.tab, Fn.gachapon_Buy);
		buyAgain.gachaponBoxController = box;
		box.button_BuyAgain = Inactive(buyAgain.gameObject);
		// Buy Again and its grey variant share the spot (3, -10), and both start hidden.
		box.button_BuyAgainGrey = Inactive(Go("Buy Again Grey", t, 3, -10, 0));
		box.button_Share = Inactive(Button("Gacha Share Button", t, 0, -13, Tab.tab, Fn.gachapon_share).gameObject);
		Button("Gacha Back Button", t, -6, 8, Tab.tab, Fn.gachapon_Back);
	}

	/// <summary>
	/// Mirrors GachaponPage with one box colour. The draw target is a plain object rather than a
	/// button, and there is no buy-again button.
	/// </summary>
	static void UnlockPage(GameObject page, GameObject coins, GameObject cheering, GameObject confetti)
	{
		Transform t = page.transform;
		GameObject boxObject = Go("Unlock Box", t, 0, 0, 0);
		Anim(boxObject, "GachaponXmas_In", true, Clip("GachaponXmas_In", 0.5f, "FinishInAnimation"), Clip("GachaponXmas_Clicked", 0.5f, "FinishClickAnimation"), Clip("attention", 0.3f));
		GachaponUnlockBoxController box = boxObject.AddComponent<GachaponUnlockBoxController>();
		box.gachapon_Audio = Audio(boxObject, Sound("gachapon", 1), false);
		box.color_Body = new Material("unlock_box_body");
		box.color_Top = new Material("unlock_box_top");
		box.boxColor = new List<GachaponUnlockBoxController.BoxColor> { new GachaponUnlockBoxController.BoxColor { color_Body = new Color(0, 1, 0), color_Top = new Color(1, 0, 0) } };
		box.transparentStyle = new GUIStyle();
		box.gacha_Box = Go("Unlock Box Body", boxObject.transform);
		box.gacha_Highlight1 = Go("Unlock Highlight 1", boxObject.transform);
		box.gacha_Highlight2 = Go("Unlock Highlight 2", boxObject.transform);
		box.flash = Go("Unlock Flash", boxObject.transform).transform;
		box.button_Draw = Go("Unlock Draw Icon", t, 0, -6, 0);

		GameObject gachaObject = Go("Unlock Gachapon", t);
		GachaponUnlockController gacha = gachaObject.AddComponent<GachaponUnlockController>();
		box.gachaController = gacha;
		gacha.gachaSpawnPoint = Go("Unlock Spawn Point", t, 0, 1, 0).transform;
		gacha.namingPos = Go("Unlock Naming Pos", t, 0, 6, 0).transform;
		gacha.font_New = Inactive(Go("Unlock New", t));
		gacha.font_TryAgain = Inactive(Go("Unlock Try Again", t));
		gacha.cheeringSoundPrefab = cheering;
		gacha.confettiPrefab = confetti;
		gacha.confettiPos = Go("Unlock Confetti Pos", t).transform;
		gacha.topLeftCoin = coins;

		box.button_Pick = Inactive(Button("Unlock Pick Button", t, -3, -10, Tab.tab, Fn.gachapon_Play).gameObject);
		box.button_Share = Inactive(Button("Unlock Share Button", t, 0, -13, Tab.tab, Fn.gachapon_share).gameObject);
		Button("Unlock Back Button", t, -6, 8, Tab.tab, Fn.gachapon_Back);
	}

	static void Theme(MeshRenderer background)
	{
		GameObject themeObject = Go("Theme", null);
		ChangeThemeController theme = themeObject.AddComponent<ChangeThemeController>();
		theme.background_Image = background;
		// Each public GameObject field of the theme controller is filled by its name.
		// rainbow_ParticleStar, starfall, xmas_Snow and the tutorial* fields become hidden
		// children of Theme; every other field gets the Engine.Prefab object of that name.
		foreach (System.Reflection.FieldInfo f in typeof(ChangeThemeController).GetFields()) {
			if (f.FieldType != typeof(GameObject)) { continue; }
			bool sceneObject = f.Name == "rainbow_ParticleStar" || f.Name == "starfall" || f.Name == "xmas_Snow" || f.Name.StartsWith("tutorial");
			f.SetValue(theme, sceneObject ? Inactive(Go(f.Name, themeObject.transform)) : Engine.Prefab(f.Name));
		}
		// One platform material is shared by every theme.
		Material platform = new Material("platform");
		theme.normal = ThemeData("normal", platform, "cloud", "big_Rock", "small_Stone");
		theme.ironMan = ThemeData("ironMan", platform, "cloud");
		theme.pacMan = ThemeData("pacMan", platform, "pacman_Ghost");
		theme.mario = ThemeData("mario", platform, "mario_Pipe", "mario_Floating_Wall", "mario_SideWall");
		theme.rainbow = ThemeData("rainbow", platform, "rainbow_BlinkStar", "rainbow_ParticleStar", "rainbow_Stone");
		theme.squirrel = ThemeData("squirrel", platform, "squirrel_Nut");
		theme.rabbit = ThemeData("rabbit", platform, "rabbit_Carrot");
		theme.pug = ThemeData("pug", platform, "pug_Bone");
		theme.panda = ThemeData("panda", platform, "panda_Rock", "starfall");
		theme.halloween = ThemeData("halloween", platform, "halloween_Pumpkin", "halloween_Tree", "halloween_Lantern");
		theme.xmas = ThemeData("xmas", platform, "xmas_Present", "xmas_Wand", "xmas_Tree", "xmas_Snow");
	}

	static ChangeThemeController.ThemeMaterial ThemeData(string name, Material platform, params string[] decorations)
	{
		// One empty list instance fills every unused category of this theme, so adding to one of
		// them would show in all of them.
		List<ChangeThemeController.MaterialVariable> none = new List<ChangeThemeController.MaterialVariable>();
		// Held as object so reflection writes land on the same instance that is cast back below,
		// which matters if BackgroundObject is a value type.
		object flags = new ChangeThemeController.BackgroundObject();
		// Each decoration must name a field of BackgroundObject; GetField returns null for any
		// other name, and the SetValue call then throws.
		foreach (string d in decorations) { typeof(ChangeThemeController.BackgroundObject).GetField(d).SetValue(flags, true); }
		return new ChangeThemeController.ThemeMaterial {
			normalPlatform = new List<ChangeThemeController.MaterialVariable> { new ChangeThemeController.MaterialVariable { name = name, material = platform, color = new Color(0.5f, 0.8f, 0.5f) } },
			springPlatform = none, steelPlatform = none, TreadmillPlatform = none, TriggerPlatform = none,
			backgroundBigRock = none, backgroundSmallRock = none, others = none,
			fog_Normal = new ChangeThemeController.FogSetting(), fog_Rain = new ChangeThemeController.FogSetting(),
			backgroundObject = (ChangeThemeController.BackgroundObject)flags,
			background_Material = new Material("background_" + name)
		};
	}

	// The player, on the floor it starts on, which it returns.
	static GameObject Player(CameraBehaviour cameraBehaviour, GameObject pauseMenu, GameObject pauseButton, GameObject gameOverPage, GameObject characterButton, GameObject characterPage, GameObject maxPower)
	{
		// A solid floor at y -1, 10 wide, tagged Platform.
		GameObject floor = Go("Start Floor", null, 0, -1, 0);
		floor.tag = "Platform";
		Box(floor, false, 10, 1);

		// Walls at x -6 and 6, centred at y 50 and 200 tall, so they span y -50 to 150.
		foreach (float x in new[] { -6f, 6f }) {
			GameObject wall = Go(x < 0 ? "Left Wall" : "Right Wall", null, x, 50, 0);
			wall.tag = "Wall";
			Box(wall, false, 1, 200);
		}

		GameObject player = Go("Player", null, 0, 0, 0);
		Box(player, false, 1, 1);
		Rigidbody body = player.AddComponent<Rigidbody>();
		Engine.Rest(body, floor);
		PlayerBehaviour p = player.AddComponent<PlayerBehaviour>();
		cameraBehaviour.playerPos = player.transform;
		cameraBehaviour.playerRotation = player.transform;
		Transform t = player.transform;
		p.playerPivotPoint = t;
		// The player's 1 x 1 box has edges at ±0.5. Side triggers at ±0.6 and 0.2 wide span 0.5 to
		// 0.7, just outside it; the top and bottom triggers do the same vertically.
		Box(Go("PlayerCollider", t), true, 1, 1);
		foreach (string side in new[] { "Left", "Right" }) {
			GameObject trigger = Go("Side Trigger " + side, t, side == "Left" ? -0.6f : 0.6f, 0, 0);
			Box(trigger, true, 0.2f, 1);
			trigger.AddComponent<PlayerCollisionTriggerSide>().playerBehaviour = p;
		}
		// Box returns the Collider, hence .gameObject to add the script.
		Box(Go("Top Trigger", t, 0, 0.6f, 0), true, 1, 0.2f).gameObject.AddComponent<PlayerCollisionTriggerTop>();
		Box(Go("Bottom Trigger", t, 0, -0.6f, 0), true, 1, 0.2f).gameObject.AddComponent<PlayerCollisionTriggerBottom>();
		p.particlePos = Go("Particle Pos", t, 0, -0.5f, 0).transform;
		p.direction_Left = Go("Direction Left", t).transform;
		// Yaw 270 faces the Left transform toward -x and yaw 90 faces the Right transform toward
		// +x.
		p.direction_Left.eulerAngles = new Vector3(0, 270, 0);
		p.direction_Right = Go("Direction Right", t).transform;
		p.direction_Right.eulerAngles = new Vector3(0, 90, 0);
		p.particleChargeEffect = Inactive(Go("Charge Effect", t));

		GameObject landing = Engine.Prefab("Landing Particle");
		GameObject landingEffect = Go("Landing Effect", landing.transform);
		// The landing clip plays on its own and fires DestroyParent at 0.5 s, when it ends.
		Anim(landingEffect, "Take 001", true, Clip("Take 001", 0.5f, "DestroyParent"));
		landingEffect.AddComponent<LandingParticleController>();
		p.landingParticle = landing;
		p.particlePrefab = Blank("Run Particle", typeof(DestroyAfterTime));
		p.coinExplodePrefab = CoinBurst();
		p.pauseMenu = pauseMenu;
		p.pauseButton = pauseButton;
		GameObject highScore = Go("High Score Object", null, 0, 0, 0);
		highScore.AddComponent<HighScoreObjectController>();
		p.highScoreObject = Inactive(highScore);
		p.gameoverMenu = gameOverPage;
		p.characterButton = characterButton;
		p.characerPage = characterPage;
		p.chargingColor = new Color(1, 1, 0.5f);
		p.my_Audio = Audio(player, null, false);
		p.audio_PresentExplode = Sound("present_explode", 1);
		p.audio_GameOver = Sound("game_over", 2);
		p.jump = Sound("jump", 0.3f);
		p.audio_SpringJump = Sound("spring_jump", 0.3f);
		p.audio_SpringUp = Sound("spring_up", 0.3f);
		p.audio_ChargeJump = Sound("charge_jump", 0.4f);
		p.audio_ChargeJumpLoop = Sound("charge_jump_loop", 0.4f);
		p.audio_Step1 = Sound("step_1", 0.1f);
		p.audio_Step2 = Sound("step_2", 0.1f);
		// Relies on the camera child tagged in MainGame, which is built before Player.
		p.moveUpPivot = GameObject.FindGameObjectWithTag("Move Up Pivot").transform;
		p.layer_UI = 1 << UiLayer;
		// The title clip does not play on its own.
		p.TitleAnimation = Anim(Go("Title", null, 0, 8, 0), null, false, Clip("Take 001", 1f));
		return floor;
	}

	static GameObject CoinBurst()
	{
		GameObject burst = Engine.Prefab("Coin Burst");
		// The burst clip plays on its own and fires StartCollectStar at 0.5 s. Its three stars sit
		// at x -1, 0 and 1, y 1, each with a coin range of (1, 4).
		Anim(burst, "burst", true, Clip("burst", 0.5f, "StartCollectStar"));
		PlatformPresentStarExplode explode = burst.AddComponent<PlatformPresentStarExplode>();
		explode.allStar = new List<PlatformPresentStarBehaviour>();
		for (int i = 0; i < 3; i++) {
			GameObject star = Go("Burst Star " + i, burst.transform, i - 1, 1, 0);
			Box(star, true, 0.5f, 0.5f);
			PlatformPresentStarBehaviour b = star.AddComponent<PlatformPresentStarBehaviour>();
			b.starSelfRotateAnimation = Anim(star, "Take 001", true, Clip("Take 001", 1f));
			b.coinRange = new Vector2(1, 4);
			explode.allStar.Add(b);
		}
		return burst;
	}

	// The climbing course: the platform set, collectibles and the scenery.
	static void Course(GameObject floor)
	{
		GameObject platforms = Go("Platforms", null);
		platforms.AddComponent<AllRandomPlatformSingleton>().allPlatformPrefab = PlatformSet();

		for (int i = 0; i < 2; i++) {
			// i * 2 - 2 places the two stars at x -2 and 0. Each star is a pivot parent with a
			// body resting on the floor and a bottom trigger at -0.3.
			GameObject star = Go("Star " + i, null, i * 2 - 2, 0, 0);
			GameObject starBody = Go("Star Body", star.transform);
			Box(starBody, false, 0.5f, 0.5f);
			Engine.Rest(starBody.AddComponent<Rigidbody>(), floor);
			EnemyBehaviour enemy = starBody.AddComponent<EnemyBehaviour>();
			enemy.enemyPivotPoint = star.transform;
			enemy.parentToDestroy = star;
			enemy.my_Audio = Audio(starBody, null, false);
			enemy.coin_AudioClip = Sound("coin", 0.3f);
			enemy.star_Animation = Anim(starBody, null, false, Clip("Star_Dissappear", 1f));
			starBody.AddComponent<EnemyWallCollison>().enemyBehaviour = enemy;
			GameObject bottom = Go("Star Bottom", star.transform, 0, -0.3f, 0);
			Box(bottom, true, 0.5f, 0.2f);
			enemy.collisionTrigger = bottom.AddComponent<EnemyCollisionTriggerBottom>();
		}
		Heart(Go("Heart", null, 3, 2, 0));
		GameObject rainbowStar = Go("Rainbow Star", null, -3, 6, 5);
		Anim(rainbowStar, "Take 001", true, Clip("Take 001", 1f));
		rainbowStar.AddComponent<RandomAnimationFrameRainbowStar>();
		Scenery();
	}

	static GameObject PlatformSet()
	{
		// The set object holds every platform template as a child, alongside a 40-wide generator
		// trigger.
		GameObject set = Engine.Prefab("All Platform");
		GameObject generatorObject = Go("Platform Generator", set.transform);
		Box(generatorObject, true, 40, 1);
		PlatformGenerator generator = generatorObject.AddComponent<PlatformGenerator>();
		GameObject heartPrefab = Heart(Engine.Prefab("Coin Heart"));
		// platform_spring appears in both levels as two separate objects. Only the first easy
		// platform gets the mesh collider.
		generator.allLevel = new List<PlatformGenerator.AllPlatform> {
			new PlatformGenerator.AllPlatform { name = "easy", unlockScore = 0, startingChance = 100, maxChance = 100, platform = new List<GameObject> {
				Platform(set, "platform_normal", true), Platform(set, "platform_normal", false), Platform(set, "platform_spring", false),
				Platform(set, "platform_treadmill_C", false), PresentPlatform(set), RotatingPlatform(set, heartPrefab) } },
			new PlatformGenerator.AllPlatform { name = "hard", unlockScore = 10, startingChance = 20, maxChance = 60, platform = new List<GameObject> {
				Platform(set, "platform_treadmill_L", false), Platform(set, "platform_treadmill_R", false), Platform(set, "platform_spring", false) } }
		};
		GameObject flower = Engine.Prefab("Flower");
		Box(flower, true, 0.5f, 0.5f);
		Anim(flower, null, false, Clip("Take 001", 0.5f));
		flower.AddComponent<FlowerBehaviour>();
		// Runs after allLevel is filled, so every platform in both levels gets a Flower Spot at
		// (1, 0.5).
		foreach (PlatformGenerator.AllPlatform level in generator.allLevel) {
			foreach (GameObject platform in level.platform) {
				Go("Flower Spot", platform.transform, 1, 0.5f, 0).AddComponent<GenerateFlower>().flowerPrefab = flower;
			}
		}
		return set;
	}

	/// <summary>
	/// Adds a trigger body to the given object and returns that same object, so it can wrap both a
	/// scene object and a prefab.
	/// </summary>
	static GameObject Heart(GameObject heart)
	{
		GameObject body = Go("Heart Body", heart.transform);
		Box(body, true, 1, 1);
		body.AddComponent<CurrenyHearthController>().coinParent = heart;
		return heart;
	}

	/// <summary>
	/// With faceFilter the collider is the tilted-face mesh plus PlatformCollision; otherwise it is
	/// a solid 4 x 0.5 box. Every platform gets an End Point 6 units up and a trigger just above
	/// its top.
	/// </summary>
	static GameObject Platform(GameObject set, string name, bool faceFilter)
	{
		GameObject platform = Go(name, set.transform);
		platform.tag = "Platform";
		if (faceFilter) {
			platform.AddComponent<MeshCollider>().sharedMesh = PlatformMesh();
			platform.AddComponent<PlatformCollision>();
		}
		else {
			Box(platform, false, 4, 0.5f);
		}
		platform.AddComponent<PlatformResetController>().presentToRandom = new List<GameObject>();
		Go("End Point", platform.transform, 0, 6, 0);
		Box(Go("Collision Trigger", platform.transform, 0, 0.5f, 0), true, 4, 0.5f);
		if (name == "platform_spring") {
			Anim(platform, null, false, Clip("animation_01", 0.3f), Clip("animation_02", 0.3f), Clip("animation_03", 0.3f));
		}
		// Matches all three treadmill variants (C, L and R), each with a looping sound.
		if (name.StartsWith("platform_treadmill")) {
			platform.AddComponent<PlatformTreadmillSlowMotion>().thisAudio = Audio(platform, Sound("treadmill", 2), true);
		}
		return platform;
	}

	// A top face, a face tilted 40 degrees, one tilted 50 degrees and a side wall.
	public static Mesh PlatformMesh()
	{
		List<Vector3> v = new List<Vector3>();
		List<int> tris = new List<int>();
		foreach (float tilt in new[] { 0f, 40f, 50f, 90f }) {
			// The third vertex is (cos, sin, 0): 40 degrees gives about (0.766, 0.643, 0). The
			// cross product of the first two edges is (-sin, cos, 0), so the face normals lie 0,
			// 40, 50 and 90 degrees from straight up.
			float r = tilt * Mathf.Deg2Rad;
			int i = v.Count;
			v.Add(new Vector3(0, 0, 0));
			v.Add(new Vector3(0, 0, 1));
			v.Add(new Vector3(Mathf.Cos(r), Mathf.Sin(r), 0));
			// Indices start at 0, 3, 6 and 9, giving 12 vertices and 4 triangles.
			tris.AddRange(new[] { i, i + 1, i + 2 });
		}
		return new Mesh { vertices = v.ToArray(), triangles = tris.ToArray() };
	}

	static GameObject PresentPlatform(GameObject set)
	{
		GameObject platform = Platform(set, "platform_normal", false);
		// Built from a normal platform and renamed afterwards, so the Platform call does not treat
		// it as a special case.
		platform.name = "platform_gift";
		PlatformResetController reset = platform.GetComponent<PlatformResetController>();
		reset.presentSpawnChance = 100;
		for (int i = 0; i < 2; i++) {
			// Two presents at x -1 and 1, both listed in the reset controller's presentToRandom.
			GameObject present = Go("platform_present", platform.transform, i * 2 - 1, 1, 0);
			present.tag = "Rotate Trigger";
			Box(present, true, 1, 1);
			PlatformPresentController controller = present.AddComponent<PlatformPresentController>();
			controller.rotateAnimation = Anim(present, null, false, Clip("open", 1f), Clip("turn", 0.5f), Clip("looping_01", 0.5f));
			reset.presentToRandom.Add(present);
		}
		return platform;
	}

	static GameObject RotatingPlatform(GameObject set, GameObject heartPrefab)
	{
		GameObject platform = Platform(set, "platform_normal", false);
		platform.name = "platform_rotate";
		GameObject rotate = Go("Rotate Trigger", platform.transform, 0, 1, 0);
		Box(rotate, true, 4, 1);
		PlatformRotation rotation = rotate.AddComponent<PlatformRotation>();
		// The animation sits on the platform itself, not on the trigger child that holds
		// PlatformRotation.
		rotation.rotateAnimation = Anim(platform, null, false, Clip("Take 001", 0.5f));
		rotation.currencyHeartPrefab = heartPrefab;
		Audio(rotate, Sound("rotate", 0.5f), false);
		return platform;
	}

	static void Scenery()
	{
		// Background pieces use Fixed_Distance from a start of 10; side pieces use Spawn_Point
		// from 0.
		Pieces("Background Pieces", DynamicRandomGenerator.RandomMode.Fixed_Distance, 10);
		Pieces("Side Pieces", DynamicRandomGenerator.RandomMode.Spawn_Point, 0);

		// The bonus platform starts at x -10; the recycle trigger stands at x 12, on the other
		// side.
		GameObject bonus = Go("Bonus Platform", null, -10, 20, 0);
		GameObject bonusBody = Go("Bonus Body", bonus.transform);
		Box(bonusBody, true, 3, 0.5f);
		bonusBody.AddComponent<BonusPlatformBehaviour>().parentTransform = bonus.transform;
		Box(Go("Recycle Trigger", null, 12, 20, 0), true, 1, 10);

		GameObject cloud = Go("Moving Cloud", null, 0, 30, 20);
		cloud.AddComponent<MeshRenderer>();
		cloud.AddComponent<MovingSideScript>().speed_Range = new Vector2(1, 2);
		GameObject ghost = Go("Ghost", null, 0, 40, 20);
		Go("Ghost Body", ghost.transform).AddComponent<MeshRenderer>();
		ghost.AddComponent<MovingSideGhostScript>().speed_Range = new Vector2(1, 2);
		GameObject leaf = Go("Falling Leaf", null, 3, 30, 20);
		Go("Leaf Body", leaf.transform).AddComponent<MeshRenderer>();
		leaf.AddComponent<FallingDownScript>().speed_Range = new Vector2(1, 2);
		Go("Rock", null, -6, 10, 20).AddComponent<BackgroundObjectRandomRotate>().rotateAround = BackgroundObjectRandomRotate.RotateAround.Y;

		GameObject birds = Engine.Prefab("Bird Burst");
		GameObject birdParticle = Go("Birds", birds.transform);
		// The controller's particle system is the component added on the same object.
		birdParticle.AddComponent<BirdParticleController>().particle_System = birdParticle.AddComponent<ParticleSystem>();
		Go("Bird Spawner", null).AddComponent<BackgroundObjectController>().particle_Bird_Prefab = birds;

		GameObject animated = Go("Background Animated", null, 0, 60, 20);
		Anim(animated, "Take 001", false, Clip("Take 001", 1f));
		GameObject hit = Go("Background Hit", animated.transform);
		Box(hit, true, 1, 1);
		hit.AddComponent<BackgroundTrigger>();
	}

	static void Pieces(string name, DynamicRandomGenerator.RandomMode mode, float start)
	{
		// A holder at z 30 with five hidden pieces. Each piece has a Spawn Point 10 up and a
		// Collector 5 up, and the vertical range is 8 to 12.
		GameObject holder = Go(name, null, 0, 0, 30);
		DynamicRandomGenerator generator = holder.AddComponent<DynamicRandomGenerator>();
		generator.randomMode = mode;
		generator.randomRange_Y = new Vector2(8, 12);
		generator.startingPoint = start;
		generator.randomObjectsArray = new List<DynamicRandomGenerator.RandomObject>();
		for (int i = 0; i < 5; i++) {
			GameObject piece = Go(name + " " + i, holder.transform);
			Go("Spawn Point", piece.transform, 0, 10, 0);
			generator.randomObjectsArray.Add(new DynamicRandomGenerator.RandomObject { randomObject = Inactive(piece), collector = Go("Collector", piece.transform, 0, 5, 0).transform });
		}
	}

	static List<GameObject> Digits()
	{
		List<GameObject> digits = new List<GameObject>();
		// Prefabs named "0" to "9", so a digit's value equals its index in the list.
		for (int i = 0; i < 10; i++) { digits.Add(Engine.Prefab(i.ToString())); }
		return digits;
	}

	static GameObject Character(string name, GameObject maxPower)
	{
		GameObject go = Engine.Prefab(name);
		// The walk clip plays on its own; the three jump clips are 0.4 s each.
		Anim(go, "My_walk", true, Clip("My_walk", 1f), Clip("My_jump_01", 0.4f), Clip("My_jump_02", 0.4f), Clip("My_jump_03", 0.4f));
		go.AddComponent<AudioSource>();
		PlayerBlinkController blink = go.AddComponent<PlayerBlinkController>();
		blink.characterMateriala = new List<PlayerBlinkController.CharacterMaterial> {
			new PlayerBlinkController.CharacterMaterial {
				// The material is named after the character, one per character.
				material = new Material(name), default_color = Color.white, blink_color = new Color(1, 1, 0.5f),
				max_color = new Color(1, 0.3f, 0.3f), grey_color = Color.grey
			}
		};
		CharacterRandomEffect effect = go.AddComponent<CharacterRandomEffect>();
		effect.maxPowerEffect = maxPower;
		effect.randomCharacterSound = new List<AudioClip> { Sound(name + "_voice", 1) };
		effect.maxPowerSound = new List<AudioClip> { Sound("max_power", 0.5f) };
		effect.soundChance = 30;
		return go;
	}

	// Helpers.

	public static GameObject Go(string name, Transform parent, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null) {
			// SetParent with false keeps the given coordinates local. The child takes its parent's
			// layer unless the caller changes it; without a parent the position is a world
			// position.
			go.transform.SetParent(parent, false);
			go.layer = parent.gameObject.layer;
		}
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// Returns its argument so it can wrap a construction inline.
	/// </summary>
	static GameObject Inactive(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	static GameObject Blank(string name, System.Type script)
	{
		GameObject go = Engine.Prefab(name);
		go.AddComponent(script);
		return go;
	}

	static Collider Box(GameObject go, bool trigger, float width, float height)
	{
		// Sizes the collider by scaling the transform, keeping the existing z scale, so children
		// created under the object inherit this scale.
		go.transform.localScale = new Vector3(width, height, go.transform.localScale.z);
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.isTrigger = trigger;
		return box;
	}

	static ButtonController Button(string name, Transform parent, float x, float y, Tab type, Fn function)
	{
		GameObject go = Go(name, parent, x, y, 0);
		// Set after Go, so every button is on the UI layer whatever its parent's layer.
		go.layer = UiLayer;
		Box(go, false, 2, 2);
		// Only tab buttons fire TabRaycastEndInvoke, at the end of Release.
		Anim(go, null, false, Clip("Press", 0.2f), Clip("Release", 0.2f, type == Tab.tab ? "TabRaycastEndInvoke" : null),
			Clip("Press On", 0.2f), Clip("Release On", 0.2f), Clip("SetAsOff", 0.2f), Clip("Blink", 0.5f));
		ButtonController button = go.AddComponent<ButtonController>();
		button.buttonType = type;
		button.buttonFunction = function;
		return button;
	}

	struct ClipData
	{
		public string name;
		public float length;
		public string endEvent;
	}

	static ClipData Clip(string name, float length, string endEvent = null)
	{
		return new ClipData { name = name, length = length, endEvent = endEvent };
	}

	static Animation Anim(GameObject go, string defaultClip, bool playAutomatically, params ClipData[] clips)
	{
		Animation anim = go.AddComponent<Animation>();
		// defaultClip may be null when nothing should play by default.
		anim.clip = defaultClip;
		anim.playAutomatically = playAutomatically;
		foreach (ClipData c in clips) {
			AnimationClip clip = anim.AddClip(c.name, c.length);
			// Each end event is placed at the clip's length, so it fires when the clip finishes.
			if (c.endEvent != null) { clip.AddEvent(c.length, c.endEvent); }
		}
		return anim;
	}

	static AudioSource Audio(GameObject go, AudioClip clip, bool loop)
	{
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = clip;
		source.loop = loop;
		return source;
	}

	static AudioClip Sound(string name, float length)
	{
		// A blank clip carrying only a name and a length.
		return new AudioClip { name = name, length = length };
	}
}
