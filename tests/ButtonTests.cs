/*
 * Checks the game-over page buttons: their press and release animations, what each opens, and that
 * a release off a button runs nothing. Over, which the other test classes reuse, holds the screen
 * centre for 30 frames, releases, then triggers the player against the dead line and waits 200
 * frames so the run has ended.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ButtonTests
{
	static string[] Clips(string name) { return Game.Get<Animation>(name).playedClips.ToArray(); }

	public static Game Over(Game game)
	{
		game.Do("mouse down 540 960\nframes 30\nmouse up 540 960\nframes 60\ntrigger PlayerCollider \"Dead Line\"\nframes 200");
		return game;
	}

	[Fact]
	public void PlayAgainFadesAndStartsANewRunKeepingCoinsAndBest()
	{
		using (Game game = Over(new Game().ToMenu())) {
			GameMaster.instance.CurrentCoin = 120;
			int best = GameMaster.instance.HighestScore;
			Assert.True(best > 0);
			game.Do("tap \"Play Button\"");
			// A tap plays Press and Release at once, but the fade keeps the status at GameOver for
			// at least 20 frames.
			Assert.Equal(new[] { "Press", "Release" }, Clips("Play Button"));
			Assert.Contains("status=GameOver", game.Do("frames 20\nstate"));
			Assert.Equal(new[] { "transition" }, Game.Get<Animation>("Game Over Transition").playedClips.ToArray());
			game.Do("frames 80");
			Assert.Contains("state: scene=MainGame status=MainMenu score=0 best=" + best + " coins=120 runcoins=0", game.Do("state"));
			Assert.Equal(10, game.Log.Split('\n').Count(l => l.StartsWith("New Platform")));
			// A single Main Camera after the new run shows the reload left no copy of the old one;
			// the next run must still be pausable.
			Assert.Single(Engine.LiveObjects(), go => go.name == "Main Camera");
			game.Do("mouse down 540 960\nframes 30\nmouse up 540 960\nframes 60\ntap \"Pause Button\"");
			Assert.Contains("status=Pause", game.Do("state"));
		}
	}

	[Fact]
	public void AReleaseOffTheButtonRunsNoActionAndComingBackPressesAgain()
	{
		using (Game game = Over(new Game().ToMenu())) {
			Vector3 on = Host.ScreenPoint(Game.Obj("Setting Button"));
			game.Do("mouse down " + on.x + " " + on.y + "\nframes 1\nmouse move 540 1500\nframes 1");
			Assert.Equal(new[] { "Press", "Release" }, Clips("Setting Button"));
			// Moving back onto the held button presses it again and leaving releases it, yet the
			// release off the button opens no page.
			game.Do("mouse move " + on.x + " " + on.y + "\nframes 1\nmouse move 540 1500\nframes 1\nmouse up 540 1500\nframes 30");
			Assert.Equal(new[] { "Press", "Release", "Press", "Release" }, Clips("Setting Button"));
			Assert.False(Game.Obj("UI/Setting Page").activeSelf);
			game.Do("tap \"Setting Button\"\nframes 30");
			Assert.True(Game.Obj("UI/Setting Page").activeSelf);
			Assert.False(Game.Obj("UI/Game Over Page").activeSelf);
		}
	}

	[Fact]
	public void ATouchPressesAndReleasesAButtonOnce()
	{
		using (Game game = Over(new Game().ToMenu())) {
			Animation button = Game.Get<Animation>("Setting Button");
			Vector3 on = Host.ScreenPoint(button.gameObject);
			game.Do("touch began " + on.x + " " + on.y + "\nframes 1\ntouch ended " + on.x + " " + on.y + "\nframes 30");
			Assert.Equal(new[] { "Press", "Release" }, button.playedClips.ToArray());
			Assert.True(Game.Obj("UI/Setting Page").activeSelf);
		}
	}

	[Fact]
	public void PlayOpensThePrizePageAtFiveHundredCoinsOrThePendingUnlock()
	{
		using (Game game = Over(new Game().ToMenu())) {
			GameMaster.instance.CurrentCoin = 500;
			game.Do("tap \"Play Button\"\nframes 30");
			Assert.True(Game.Obj("UI/Gachapon Page").activeSelf);
			Assert.False(Game.Obj("UI/Game Over Page").activeSelf);
		}
		using (Game game = Over(new Game().ToMenu())) {
			// With a pending unlock, Play opens the Unlock page and the status stays GameOver
			// instead of a run starting.
			GameMaster.instance.SetUnlockable("character_snowman");
			game.Do("tap \"Play Button\"\nframes 30");
			Assert.True(Game.Obj("UI/Unlock Page").activeSelf);
			Assert.Contains("status=GameOver", game.Do("state"));
		}
	}
}
