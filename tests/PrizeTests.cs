/*
 * Drives the prize page end to end through the Game script runner. Each test starts from the menu
 * with a chosen coin balance and enters the page. It then clicks the box or taps buttons and
 * checks coins, owned characters, played clips, log lines and which buttons are shown. OnPrizePage
 * builds that shared start, and Prize finds the spawned character under a holder object. State
 * flows through the GameMaster singleton, which tests set directly before driving the scene and
 * read back afterwards.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PrizeTests
{
	/// <summary>
	/// Coins are set before the Play tap, so the page opens with that balance. The assert stops the
	/// test early if 45 frames were not enough for the prize page to become active.
	/// </summary>
	static Game OnPrizePage(int coins)
	{
		Game game = new Game().ToMenu();
		GameMaster.instance.CurrentCoin = coins;
		ButtonTests.Over(game).Do("tap \"Play Button\"\nframes 45");
		Assert.True(Game.Obj("UI/Gachapon Page").activeSelf);
		return game;
	}

	/// <summary>
	/// Returns the first direct child of the holder whose name starts with character_, or null when
	/// nothing was spawned. Deeper descendants are not searched.
	/// </summary>
	static GameObject Prize(string holder)
	{
		return Game.Obj(holder).transform.Cast<Transform>().Select(t => t.gameObject).FirstOrDefault(go => go.name.StartsWith("character_"));
	}

	[Fact]
	public void ADrawSpendsFiveHundredForANewCharacter()
	{
		// 1600 pays for the two draws made here: 1600 - 500 = 1100 after the box click, then 1100
		// - 500 = 600 after Buy Again and Draw.
		using (Game game = OnPrizePage(1600)) {
			Assert.False(Game.Obj("UI/Coins").activeSelf);
			Animation box = Game.Get<Animation>("Gachapon Box");
			Assert.Contains("attention", box.playedClips);
			Material body = Game.Get<GachaponBoxController>("Gachapon Box").color_Body;
			// The body colour must be one of the box's palette colours, so a colour is already
			// picked when the page opens.
			Assert.Contains(body.color, Game.Get<GachaponBoxController>("Gachapon Box").boxColor.Select(c => c.color_Body));

			// A click on the box itself starts the draw, and the Draw Button hides once it has
			// started.
			game.Do("mouse down 540 960\nframes 1\nmouse up 540 960\nframes 1");
			Assert.Equal("Gachapon_Click2", box.playedClips.Last());
			Assert.True(Game.Get<AudioSource>("Gachapon Box").isPlaying);
			Assert.False(Game.Obj("UI/Gachapon Page/Draw Button").activeSelf);
			// A second click 5 frames later must not replay the click clip, so a draw in progress
			// ignores further clicks.
			game.Do("frames 5\nmouse down 540 960\nframes 1\nmouse up 540 960\nframes 1");
			Assert.Single(box.playedClips.Where(c => c == "Gachapon_Click2"));
			string drawn = game.Do("frames 40\nstate");
			Assert.Contains("coins=1100", drawn);
			string prize = GameMaster.instance.CurrentGachaCharacter;
			int index = System.Array.IndexOf(Scenes.CharacterNames, prize);
			// The index must lie between 0 and Length - 5 inclusive, so the last four entries of
			// CharacterNames are never drawn here.
			Assert.InRange(index, 0, Scenes.CharacterNames.Length - 5);
			Assert.Equal(prize + "(Clone)", Prize("Gachapon").name);
			Assert.NotNull(GameObject.Find("name_" + prize + "(Clone)"));
			Assert.Contains(prize, GameMaster.instance.ownedCharacter);
			Assert.True(Game.Obj("UI/Gachapon Page/New").activeSelf);
			// A first new character logs the first-character achievement but not the
			// five-character one.
			Assert.Contains("Game services: achievement ACHIEVEMENT_ID_FIRST_CHARACTER", drawn);
			Assert.DoesNotContain("ACHIEVEMENT_ID_5_CHARACTERS", drawn);
			Assert.NotNull(GameObject.Find("Confetti(Clone)"));
			Assert.True(Game.Obj("UI/Gachapon Page/Gacha Pick Button").activeSelf);
			Assert.True(Game.Obj("UI/Gachapon Page/Gacha Share Button").activeSelf);
			Assert.True(Game.Obj("UI/Gachapon Page/Buy Again Button").activeSelf);
			Assert.False(Game.Obj("UI/Gachapon Page/Buy Again Grey").activeSelf);

			// Buy Again resets the page: the box returns, the Draw Button shows and the previous
			// prize is removed.
			game.Do("tap \"Buy Again Button\"\nframes 40");
			Assert.True(Game.Obj("UI/Gachapon Page/Draw Button").activeSelf);
			Assert.True(Game.Obj("Gachapon Box/Box").activeSelf);
			Assert.Null(Prize("Gachapon"));
			game.Do("tap \"Draw Button\"\nframes 40");
			Assert.Contains("coins=600", game.Do("state"));
			Assert.True(Game.Obj("UI/Gachapon Page/Buy Again Button").activeSelf);
			Assert.False(Game.Obj("UI/Gachapon Page/Buy Again Grey").activeSelf);
		}
	}

	[Fact]
	public void ADrawOfAnOwnedCharacterSaysTryAgainAndChangesNothing()
	{
		// 900 coins leaves 400 after one 500 draw. Every name is added to owned first, so whatever
		// is drawn is a repeat.
		using (Game game = OnPrizePage(900)) {
			foreach (string name in Scenes.CharacterNames) { GameMaster.instance.AddNewCharacterToList(name); }
			int owned = GameMaster.instance.ownedCharacter.Count;
			string drawn = game.Do("tap \"Draw Button\"\nframes 40");
			Assert.True(Game.Obj("UI/Gachapon Page/Try Again").activeSelf);
			Assert.False(Game.Obj("UI/Gachapon Page/New").activeSelf);
			Assert.Equal(owned, GameMaster.instance.ownedCharacter.Count);
			Assert.DoesNotContain("Game services: achievement", drawn);
			Assert.Contains("coins=400", game.Do("state"));
			// After a repeat draw, Buy Again shows only as its grey version.
			Assert.False(Game.Obj("UI/Gachapon Page/Buy Again Button").activeSelf);
			Assert.True(Game.Obj("UI/Gachapon Page/Buy Again Grey").activeSelf);
		}
	}

	[Fact]
	public void TooFewCoinsSpawnNothing()
	{
		using (Game game = OnPrizePage(700)) {
			// The page opens with 700 and the balance then drops to 300 before Draw. This shows
			// the draw checks the current balance, not the one present when the page opened.
			GameMaster.instance.CurrentCoin = 300;
			game.Do("tap \"Draw Button\"\nframes 40");
			Assert.True(Game.Obj("UI/Gachapon Page/Gacha Pick Button").activeSelf);
			Assert.Null(Prize("Gachapon"));
			Assert.Contains("coins=300", game.Do("state"));
		}
	}

	[Fact]
	public void PickPlaysTheDrawnCharacterAndBackRestarts()
	{
		// Each using block starts a fresh Game, so the Back case begins from a new menu with 500
		// coins.
		using (Game game = OnPrizePage(500)) {
			game.Do("tap \"Draw Button\"\nframes 40");
			string prize = GameMaster.instance.CurrentGachaCharacter;
			// Pick returns to the main menu with score 0 and makes the drawn character current,
			// down to the name of the Player's blink child.
			Assert.Contains("status=MainMenu score=0", game.Do("tap \"Gacha Pick Button\"\nframes 100\nstate"));
			Assert.Equal(prize, GameMaster.instance.CurrentCharacter);
			Assert.Equal(prize, Game.Obj("Player").GetComponentInChildren<PlayerBlinkController>().name);
		}
		using (Game game = OnPrizePage(500)) {
			Assert.Contains("status=MainMenu score=0", game.Do("tap \"Gacha Back Button\"\nframes 100\nstate"));
		}
	}

	[Fact]
	public void TheUnlockPageGivesThePendingCharacterForFree()
	{
		// character_snowman is marked unlockable before Play, so the Play tap leads to the unlock
		// page and its own box.
		using (Game game = new Game().ToMenu()) {
			GameMaster.instance.CurrentCoin = 50;
			ButtonTests.Over(game);
			GameMaster.instance.SetUnlockable("character_snowman");
			game.Do("tap \"Play Button\"\nframes 45");
			Animation box = Game.Get<Animation>("Unlock Box");
			Assert.Equal("GachaponXmas_In", box.playedClips.First());
			game.Do("mouse down 540 960\nframes 1\nmouse up 540 960\nframes 40");
			Assert.Contains("GachaponXmas_Clicked", box.playedClips);
			Assert.Equal("character_snowman(Clone)", Prize("Unlock Gachapon").name);
			Assert.True(Game.Obj("UI/Unlock Page/Unlock New").activeSelf);
			Assert.Contains("character_snowman", GameMaster.instance.ownedCharacter);
			// The free unlock leaves the 50 coins untouched.
			Assert.Contains("coins=50", game.Do("state"));
			Assert.True(Game.Obj("UI/Unlock Page/Unlock Pick Button").activeSelf);
		}
	}
}
