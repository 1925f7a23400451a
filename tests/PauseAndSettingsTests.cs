/*
 * Tests pausing by button, backgrounding and the back key, resuming through the countdown, and the
 * settings toggles with their saved prefs. InPlay starts a run and requires status InGame before
 * returning it. OnSettingPage ends a run through ButtonTests.Over with a given prefs file and
 * opens the Setting Page. The toggle test opens that page twice with one file, so the second Game
 * shows what the first saved.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PauseAndSettingsTests
{
	static Game InPlay()
	{
		Game game = new Game().ToMenu();
		game.Do("mouse down 540 960\nframes 30\nmouse up 540 960\nframes 40");
		Assert.Contains("status=InGame", game.Do("state"));
		return game;
	}

	[Fact]
	public void PauseHangsThePlayerAndTheCountdownResumesIt()
	{
		using (Game game = InPlay()) {
			Rigidbody body = Game.Get<Rigidbody>("Player");
			Animation rainbow = Game.Get<Animation>("Rainbow Star");
			Transform star = Game.Obj("Star 0").transform;
			game.Do("tap \"Pause Button\"");
			// The private pauseVelocity is read through reflection; it holds the velocity stored
			// when the pause was tapped, with a positive y while the player is rising.
			Vector3 kept = (Vector3)typeof(PlayerBehaviour).GetField("pauseVelocity", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(PlayerBehaviour.instance);
			float y = body.transform.position.y, starX = star.position.x;
			Assert.Contains("status=Pause", game.Do("frames 30\nstate"));
			Assert.True(Game.Obj("UI/Pause Menu").activeSelf);
			Assert.False(body.useGravity);
			// While paused, the player and star stay put and the rainbow animation runs at speed
			// 0.
			Assert.Equal(y, body.transform.position.y);
			Assert.Equal(starX, star.position.x);
			Assert.Equal(0f, rainbow["Take 001"].speed);
			Assert.True(kept.y > 0);

			// The countdown starts on the tap but the game is still paused 30 frames later, and it
			// resumes within the following 35 frames.
			game.Do("tap Countdown\nframes 30");
			Assert.Equal(1f, Game.Get<Animation>("Countdown")["Countdown"].speed);
			Assert.Contains("status=Pause", game.Do("state"));
			game.Do("frames 35");
			Assert.Contains("status=InGame", game.Do("state"));
			Assert.False(Game.Obj("UI/Pause Menu").activeSelf);
			Assert.True(body.useGravity);
			Assert.Equal(1f, rainbow["Take 001"].speed);
			// The lower bound is the stored y less 65 frames of gravity at 9.81 per second, taking
			// 60 frames a second, less a 0.01 tolerance: about kept.y minus 10.64.
			Assert.True(body.velocity.y > kept.y - 65 * 9.81f / 60 - 0.01f);
			Assert.True(Game.Obj("UI/Pause Button").activeSelf);
		}
	}

	[Fact]
	public void GoingToTheBackgroundPausesOnlyInPlay()
	{
		using (Game game = new Game().ToMenu()) {
			// The host's pause command leaves the main menu as it is.
			Assert.Contains("status=MainMenu", game.Do("pause\nframes 1\nstate"));
			Assert.False(Game.Obj("UI/Pause Menu").activeSelf);
		}
		using (Game game = InPlay()) {
			Assert.Contains("status=Pause", game.Do("pause\nframes 1\nstate"));
			Assert.True(Game.Obj("UI/Pause Menu").activeSelf);
		}
	}

	[Fact]
	public void TheBackKeyAsksToQuitAndPausesAPlay()
	{
		using (Game game = new Game().ToMenu()) {
			string menu = game.Do("key escape\nframes 1\nstate");
			Assert.Contains("Alert \"Quit Game\"", menu);
			Assert.Contains("status=MainMenu", menu);
			// Answering No keeps the host running.
			game.Do("alert No\nframes 1");
			Assert.False(game.host.ended);
		}
		using (Game game = InPlay()) {
			// Quitting from play must first save this coin total to the prefs file.
			GameMaster.instance.CurrentCoin = 77;
			string play = game.Do("key escape\nframes 1\nstate");
			Assert.Contains("Alert \"Quit Game\"", play);
			Assert.Contains("status=Pause", play);
			game.Do("alert Yes\nframes 1");
			Assert.True(game.host.ended);
			// The prefs file stores the key, its type and its value on one tab-separated line.
			Assert.Contains("currentCoin\tint\t77", System.IO.File.ReadAllText(game.prefs));
		}
	}

	static Game OnSettingPage(string prefs)
	{
		Game game = ButtonTests.Over(new Game("--prefs", prefs).ToMenu());
		game.Do("tap \"Setting Button\"\nframes 20");
		Assert.True(Game.Obj("UI/Setting Page").activeSelf);
		return game;
	}

	[Fact]
	public void TheTogglesMuteMusicAndSoundAndLowerTheQuality()
	{
		string prefs = Game.NewPrefs();
		using (Game game = OnSettingPage(prefs)) {
			AudioSource music = BackgroundMusicController.instance.GetAudioSource();
			// Each toggle logs analytics, mutes its source and writes isOff or isOn to its pref.
			Assert.Contains("Analytics: Music Muted", game.Do("tap \"Music Toggle\"\nframes 20"));
			Assert.True(music.mute);
			Assert.Equal("isOff", PlayerPrefs.GetString("musicIsOn"));
			game.Do("tap \"Music Toggle\"\nframes 20");
			Assert.False(music.mute);
			Assert.True(music.isPlaying);
			Assert.Equal("isOn", PlayerPrefs.GetString("musicIsOn"));

			Assert.Contains("Analytics: Sound Muted", game.Do("tap \"Sound Toggle\"\nframes 20"));
			Assert.True(EnviromentSoundController.instance.GetAudioSource().mute);
			Assert.True(Game.Get<MuteSoundEvent>("Button Sound").audioToMute.mute);
			Assert.Equal("isOff", PlayerPrefs.GetString("soundIsOn"));
			Assert.True(GameMaster.instance.MuteSound);

			game.Do("tap \"Quality Toggle\"\nframes 20");
			// Low quality selects level 7 and high selects level 6.
			Assert.Equal("low", PlayerPrefs.GetString("quality"));
			Assert.Equal(7, QualitySettings.GetQualityLevel());
			// At low quality, the reindeer brings the tree clone but not the wand.
			GameMaster.instance.CurrentCharacterInUsed = "character_reindeer";
			Assert.NotNull(GameObject.Find("xmas_Tree(Clone)"));
			Assert.Null(GameObject.Find("xmas_Wand(Clone)"));
			game.Do("tap \"Quality Toggle\"\nframes 20");
			Assert.Equal("high", PlayerPrefs.GetString("quality"));
			Assert.Equal(6, QualitySettings.GetQualityLevel());

			// Music is left off before going back, so the second Game can check it.
			game.Do("tap \"Music Toggle\"\nframes 20\ntap \"Setting Back Button\"\nframes 20");
			Assert.False(Game.Obj("UI/Setting Page").activeSelf);
			Assert.True(Game.Obj("UI/Game Over Page").activeSelf);
			Animation sound = Game.Get<Animation>("UI/Setting Page/Sound Toggle");
			game.Do("tap \"Setting Button\"\nframes 20");
			Assert.Equal("SetAsOff", sound.playedClips.Last());
			// Reopening the page shows the sound toggle on its SetAsOff clip held at speed 0.
			Assert.Equal(0f, sound["SetAsOff"].speed);
		}
		using (Game game = OnSettingPage(prefs)) {
			Assert.True(BackgroundMusicController.instance.GetAudioSource().mute);
			Assert.True(EnviromentSoundController.instance.GetAudioSource().mute);
			Assert.Equal("SetAsOff", Game.Get<Animation>("UI/Setting Page/Music Toggle").playedClips.Last());
			// Quality was set back to high, so its toggle never plays SetAsOff.
			Assert.DoesNotContain("SetAsOff", Game.Get<Animation>("UI/Setting Page/Quality Toggle").playedClips);
			Assert.Contains("Analytics: Sound Unmuted", game.Do("tap \"Sound Toggle\"\nframes 20"));
			Assert.False(EnviromentSoundController.instance.GetAudioSource().mute);
		}
	}
}
