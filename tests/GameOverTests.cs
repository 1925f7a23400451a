/*
 * Ends runs at the Dead Line and checks what follows: score and best, saved prefs, leaderboard
 * submission, holiday character unlocks, the review prompt and the game over page count-up. RunTo
 * starts a jump and then teleports the player. Each height used is half a unit above a multiple of
 * four, and the score read back is that multiple divided by four: 20.5 gives 5, 84.5 gives 21 and
 * 200.5 gives 50. Tests that share a prefs file reopen it in a second Game to check what was
 * saved.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameOverTests
{
	static int Count(string log, string text) { return log.Split('\n').Count(l => l.Contains(text)); }

	static void RunTo(Game game, float height)
	{
		// A short press and release first, so the teleport happens during a run; two frames then
		// let the score catch up.
		game.Do("mouse down 540 960\nframes 2\nmouse up 540 960\nframes 2");
		Game.Obj("Player").transform.position = new Vector3(0, height, 0);
		game.Do("frames 2");
	}

	[Fact]
	public void TheDeadLineEndsTheRunOnce()
	{
		using (Game game = new Game().ToMenu()) {
			RunTo(game, 20.5f);
			// One Dead Line touch must print the Game Over analytics line with the run score and
			// set both score and best.
			string over = game.Do("trigger PlayerCollider \"Dead Line\"\nframes 1\nstate");
			Assert.Contains("Analytics: Game Over Score=5", over);
			Assert.Contains("status=GameOver score=5 best=5", over);
			Assert.True(Game.Obj("UI/Game Over Page").activeSelf);
			Assert.False(Game.Obj("UI/Pause Button").activeSelf);
			Assert.Null(Game.Obj("Player").GetComponentInChildren<PlayerBlinkController>());
			Assert.NotNull(GameObject.Find("High Score Object"));
			Assert.Contains("game_over", Game.Get<AudioSource>("Player").playedClips);
			// A second touch after game over must not end the run again.
			string again = game.Do("trigger PlayerCollider \"Dead Line\"\nframes 1");
			Assert.DoesNotContain("Game Over", again);
		}
	}

	[Fact]
	public void ABestRunIsSavedAndSubmittedAndAShortRunLeavesIt()
	{
		// One prefs file shared by both Games carries the best score from the first to the second.
		string prefs = Game.NewPrefs();
		using (Game game = new Game("--prefs", prefs).ToMenu()) {
			RunTo(game, 40.5f);
			// A new best of 10 is submitted to the leaderboard.
			Assert.Contains("Game services: score YOUR_LEADERBOARD_ID 10", game.Do("trigger PlayerCollider \"Dead Line\"\nframes 1"));
			game.Do("frames 100\ntap \"Play Button\"\nframes 100");
			Assert.Contains("score=0 best=10", game.Do("state"));
			RunTo(game, 20.5f);
			game.Do("trigger PlayerCollider \"Dead Line\"\nframes 1");
			// A run scoring 5 leaves the best at 10.
			Assert.Contains("score=5 best=10", game.Do("state"));
		}
		// Offline, the saved best loads and a new best of 15 is kept, but nothing is submitted.
		using (Game game = new Game("--prefs", prefs, "--offline").ToMenu()) {
			Assert.Contains("best=10", game.Do("state"));
			RunTo(game, 60.5f);
			string over = game.Do("trigger PlayerCollider \"Dead Line\"\nframes 1\nstate");
			Assert.Contains("best=15", over);
			Assert.DoesNotContain("Game services: score", over);
		}
	}

	[Fact]
	public void XmasTreeUnlocksForTheNutcrackerAtAHundredJumps()
	{
		using (Game game = new Game().ToMenu()) {
			GameMaster gm = GameMaster.instance;
			// The unlock needs both the nutcracker in use and at least 100, so 100 alone and 99
			// with the nutcracker both leave the unlockable empty.
			gm.UnlockXmasTree(100);
			Assert.Equal(string.Empty, PlayerPrefs.GetString("unlockable"));
			gm.CurrentCharacter = "character_nutcracker";
			gm.UnlockXmasTree(99);
			Assert.Equal(string.Empty, PlayerPrefs.GetString("unlockable"));
			gm.UnlockXmasTree(100);
			Assert.Equal("character_xmastree", PlayerPrefs.GetString("unlockable"));
			gm.SetUnlockable(string.Empty);
			// Once the tree is owned, even 150 unlocks nothing.
			gm.AddNewCharacterToList("character_xmastree");
			gm.UnlockXmasTree(150);
			Assert.Equal(string.Empty, PlayerPrefs.GetString("unlockable"));
		}
	}

	[Fact]
	public void SnowmanUnlocksForThePolarBearAfterRunsEndingAtTwelveAndTwentyFive()
	{
		using (Game game = new Game().ToMenu()) {
			GameMaster.instance.CurrentCharacter = "character_polarBear";
			// Score 12, then score 24, unlocks nothing; only the later run ending at 25 sets the
			// snowman.
			RunTo(game, 48.5f);
			game.Do("trigger PlayerCollider \"Dead Line\"\nframes 100\ntap \"Play Button\"\nframes 100");
			Assert.Equal(string.Empty, PlayerPrefs.GetString("unlockable"));
			RunTo(game, 96.5f);
			game.Do("trigger PlayerCollider \"Dead Line\"\nframes 1");
			Assert.Equal(string.Empty, PlayerPrefs.GetString("unlockable"));
			game.Do("frames 100");
			// The coin total is zeroed before Play is tapped.
			GameMaster.instance.CurrentCoin = 0;
			game.Do("tap \"Play Button\"\nframes 100");
			RunTo(game, 100.5f);
			game.Do("trigger PlayerCollider \"Dead Line\"\nframes 1");
			Assert.Equal("character_snowman", PlayerPrefs.GetString("unlockable"));
		}
	}

	[Fact]
	public void SantaUnlocksWhenFourOfTheFiveXmasCharactersAreOwned()
	{
		using (Game game = new Game().ToMenu()) {
			GameMaster gm = GameMaster.instance;
			// Three owned holiday characters are not enough, and the fourth sets the Santa unlock.
			foreach (string name in new[] { "character_reindeer", "character_rabbit_xmas", "character_polarBear" }) { gm.AddNewCharacterToList(name); }
			gm.UnlockSantaClaus();
			Assert.Equal(string.Empty, PlayerPrefs.GetString("unlockable"));
			gm.AddNewCharacterToList("character_gingerbreadMan");
			gm.UnlockSantaClaus();
			Assert.Equal("character_santaClaus", PlayerPrefs.GetString("unlockable"));
		}
	}

	[Fact]
	public void ABestOfFiftyAsksForAReview()
	{
		using (Game game = new Game().ToMenu()) {
			// Separate Games so each best starts fresh: a best of 49 asks for no review and 50
			// asks.
			RunTo(game, 196.5f);
			Assert.DoesNotContain("Review asked", game.Do("trigger PlayerCollider \"Dead Line\"\nframes 1"));
		}
		using (Game game = new Game().ToMenu()) {
			RunTo(game, 200.5f);
			Assert.Contains("Review asked", game.Do("trigger PlayerCollider \"Dead Line\"\nframes 1"));
		}
	}

	[Fact]
	public void TheGameOverPageShowsScoreBestAndCountsTheRunCoinsIntoTheBar()
	{
		using (Game game = new Game().ToMenu()) {
			// A total of 450 coins, a run scoring 21 and 90 run coins set up the count-up.
			GameMaster.instance.CurrentCoin = 450;
			RunTo(game, 84.5f);
			CoinController.instance.AddCoin(90);
			game.Do("trigger PlayerCollider \"Dead Line\"\nframes 2");
			// Scores show as digit clones, most significant first, so 21 reads 2 then 1.
			Assert.Equal(new[] { "2(Clone)", "1(Clone)" }, Children("Score Board"));
			Assert.Equal(new[] { "2(Clone)", "1(Clone)" }, Children("Best Board"));
			// The totals are already final (540 = 450 + 90), while the bar still shows the old
			// 450.
			Assert.Contains("coins=540 runcoins=90", game.Do("state"));
			Assert.Equal(new[] { "4(Clone)", "5(Clone)", "0(Clone)" }, Children("Coin Bar/Coin Pos"));
			Assert.False(Game.Obj("UI/Game Over Page/Prize Box Button").activeSelf);
			game.Do("frames 50");
			Assert.Equal("450", Digits("Coin Bar/Coin Pos"));
			game.Do("frames 30");
			Assert.True(Game.Obj("Coin Bar/Bar Particle").activeSelf);
			int shown = int.Parse(Digits("Coin Bar/Coin Pos"));
			// Midway the bar and the run counter are between their ends, and after 200 frames the
			// bar reads 540 with 0 left and the prize box button shown.
			Assert.InRange(shown, 451, 539);
			Assert.InRange(int.Parse(Digits("Coins")), 1, 89);
			Assert.False(Game.Obj("UI/Game Over Page/Prize Box Button").activeSelf);
			game.Do("frames 120");
			Assert.True(Game.Obj("UI/Game Over Page/Prize Box Button").activeSelf);
			Assert.Equal("540", Digits("Coin Bar/Coin Pos"));
			Assert.Equal("0", Digits("Coins"));
			Assert.Contains("Take 001", Game.Get<Animation>("Prize Box").playedClips);
		}
	}

	static string[] Children(string path)
	{
		// Names of the clone children in child order.
		return Game.Obj(path).transform.Cast<Transform>().Where(t => t.name.EndsWith("(Clone)")).Select(t => t.name).ToArray();
	}

	static string Digits(string path)
	{
		// The first character of each clone name, joined, so 4(Clone), 5(Clone), 0(Clone) reads
		// "450".
		return string.Concat(Children(path).Select(n => n.Substring(0, 1)));
	}
}
