/*
 * Covers start-up: the fresh-profile state, prefs carried between two Game instances, the loading
 * scene, screen layout, offline score submission and the debug GUI. Each test builds a Game from
 * command-line style options and reads results through GameMaster, scene objects and the log.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void FirstPlayOwnsOneStarterAndASecondStartReadsItBack()
	{
		// Both games share one prefs store, so values written in the first are read by the second.
		// The second game uses a different seed, which shows the owned list comes from prefs
		// rather than a fresh random pick.
		string prefs = Game.NewPrefs();
		string owned;
		using (Game game = new Game("--prefs", prefs).ToMenu()) {
			GameMaster gm = GameMaster.instance;
			Assert.Single(gm.ownedCharacter);
			owned = gm.ownedCharacter[0];
			Assert.Contains(owned, new[] { "character_chicken", "character_duck", "character_cat" });
			Assert.Equal(0, gm.CurrentCoin);
			Assert.Equal(0, gm.HighestScore);
			Assert.Equal("isOn", PlayerPrefs.GetString("soundIsOn"));
			Assert.Equal("isOn", PlayerPrefs.GetString("musicIsOn"));
			// Values set here before disposal must appear in the second game's state line.
			gm.CurrentCoin = 42;
			gm.HighestScore = 7;
		}
		using (Game game = new Game("--prefs", prefs, "--seed", "99").ToMenu()) {
			Assert.Equal(new[] { owned }, GameMaster.instance.ownedCharacter.ToArray());
			Assert.Contains("best=7 coins=42 runcoins=0 character=" + owned + " owned=1", game.Do("state"));
		}
	}

	[Fact]
	public void LoadingShowsTheSplashPingsAndOpensTheGameAfterThreeSeconds()
	{
		using (Game game = new Game()) {
			// After 170 frames the Loading scene is still up, and 30 more frames reach the main
			// menu.
			string loading = game.Do("frames 170\nstate");
			Assert.Contains("aspect ratio is 16:9", loading);
			Assert.Contains("ConversionTracking", loading);
			Assert.Contains("scene=Loading", loading);
			string menu = game.Do("frames 30\nstate");
			Assert.Contains("state: scene=MainGame status=MainMenu score=0 best=0 coins=0 runcoins=0", menu);
			Assert.Contains("Game services: signed in", menu);
			Assert.Contains("Analytics session started", menu);
			Assert.Contains("queryInventorySucceededEvent. total purchases: 0", game.Log);
			Assert.Equal(Game.Get<BackgroundMusicController>("Background Music").music_Origin, BackgroundMusicController.instance.GetAudioSource().clip);
			Assert.True(BackgroundMusicController.instance.GetAudioSource().isPlaying);
			// For the fresh profile, Number Pos holds exactly one child.
			Assert.Equal(1, Game.Obj("Owned Number").transform.FindChild("Number Pos").childCount);
		}
	}

	[Fact]
	public void FourByThreeScreenTakesTheFourByThreeLayout()
	{
		// A 1536x2048 screen reports 4:3, which sets a chase buffer of 4 and scales the UI to
		// 0.75.
		using (Game game = new Game("--screen", "1536x2048").ToMenu()) {
			Assert.Contains("aspect ratio is 4:3", game.Log);
			Assert.Equal("4:3", GameMaster.instance.aspectRatio);
			Assert.Equal(4f, CameraBehaviour.instance.cameraChaseBuffer);
			Assert.Equal(new Vector3(0.75f, 0.75f, 0.75f), Game.Obj("UI").transform.localScale);
		}
	}

	[Fact]
	public void OfflineSubmitsNoScoreAtStart()
	{
		using (Game online = new Game().ToMenu()) {
			Assert.Contains("Game services: score", online.Log);
		}
		using (Game offline = new Game("--offline").ToMenu()) {
			Assert.DoesNotContain("Game services: score", offline.Log);
		}
	}

	[Fact]
	public void GuiShowsTheDebugWindowAndTheFrameRate()
	{
		using (Game game = new Game().ToMenu()) {
			string gui = game.Do("frames 80\ngui");
			Assert.Contains("this is a testing debug log", gui);
			// Takes the single trimmed gui: line whose remainder is non-empty and all digits, then
			// parses it as the frame rate. Single fails the test if there is no such line or more
			// than one.
			int fps = gui.Split('\n').Select(l => l.Trim()).Where(l => l.StartsWith("gui: ")).Select(l => l.Substring(5)).Where(l => l.All(char.IsDigit) && l.Length > 0).Select(int.Parse).Single();
			Assert.InRange(fps, 55, 65);
		}
	}
}
