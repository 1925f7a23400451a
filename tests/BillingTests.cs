/*
 * Drives the character page's buy button and the settings restore button against billing, where a
 * SKU marked with testOnlyMarkPaid is bought and an unmarked one fails. SKUs are taken from the
 * lines the game logs at start, so tests look them up by their last dotted part. Checks cover the
 * purchase event, ownership, the saved prefs and which buttons stay on screen.
 */
using System.Linq;
using Prime31;
using UnityEngine;
using Xunit;

public class BillingTests
{
	static int Index(string name) { return System.Array.IndexOf(Scenes.CharacterNames, name); }

	// A SKU as the game asked billing for it at start.
	static string Sku(Game game, string ending)
	{
		// Takes the first logged SKU ending in a dot plus the given part; First throws when none
		// matches, which fails the test.
		return game.Log.Split('\n').Where(l => l.StartsWith("sku: ")).Select(l => l.Substring(5)).First(sku => sku.EndsWith("." + ending));
	}

	static Game FocusOn(Game game, string character)
	{
		CharacterPageTests.OnPage(game).Do("trigger Focus " + Index(character) + "\nframes 15");
		return game;
	}

	[Fact]
	public void AnUnpaidPurchaseFailsAndLeavesTheCharacterToBuy()
	{
		using (Game game = FocusOn(new Game(), "character_pig")) {
			int completes = 0;
			GameMaster.PurchaseComplete count = ok => { Assert.False(ok); completes++; };
			GameMaster.PurchaseCompleteEvent += count;
			string asked = game.Do("tap \"Buy Button\"\nframes 12");
			GameMaster.PurchaseCompleteEvent -= count;
			Assert.Contains("Billing: purchase " + Sku(game, "porcorico"), asked);
			Assert.Equal(1, completes);
			Assert.False(GameMaster.instance.Purchasing);
			Assert.DoesNotContain("character_pig", GameMaster.instance.ownedCharacter);
			Assert.True(Game.Obj("UI/Character Page/Buy Button").activeSelf);

			// After the failed purchase the row must still follow a drag and a second tap must ask
			// billing again, so nothing is left locked.
			Transform slots = Game.Obj("UI/Character Page/Slots").transform;
			float x = slots.localPosition.x;
			game.Do("touch began 540 960\nframes 1\ntouch moved 700 960\nframes 5");
			Assert.NotEqual(x, slots.localPosition.x);
			game.Do("touch ended 700 960\nframes 1");
			Assert.Contains("Billing: purchase " + Sku(game, "porcorico"), game.Do("tap \"Buy Button\"\nframes 12"));
		}
	}

	[Fact]
	public void APaidPurchaseOwnsTheCharacter()
	{
		using (Game game = new Game().ToMenu()) {
			GoogleIAB.testOnlyMarkPaid(Sku(game, "porcorico"));
			FocusOn(game, "character_pig");
			PlayerBlinkController.CharacterMaterial pig = Game.Obj(Index("character_pig").ToString()).GetComponentInChildren<PlayerBlinkController>().characterMateriala[0];
			Assert.Equal(pig.grey_color, pig.material.color);
			game.Do("tap \"Buy Button\"\nframes 12");
			Assert.Contains("character_pig", GameMaster.instance.ownedCharacter);
			Assert.Equal(pig.default_color, pig.material.color);
			Assert.True(Game.Obj("UI/Character Page/Pick Button").activeSelf);
			Assert.NotNull(GameObject.Find("Cheering Sound(Clone)"));
			Assert.NotNull(GameObject.Find("Confetti(Clone)"));
			// Matches the PlayerPrefs file format: key, type and value separated by tabs.
			Assert.Contains("ownedCharacter_1\tstring\tcharacter_pig", SavedPrefs(game));
		}
	}

	static string SavedPrefs(Game game)
	{
		// Values reach the file only on Save, so it is forced before reading.
		PlayerPrefs.Save();
		return System.IO.File.ReadAllText(game.prefs);
	}

	[Fact]
	public void RestoreTurnsEveryHeldSkuBackIntoItsCharacter()
	{
		using (Game game = ButtonTests.Over(new Game().ToMenu())) {
			GoogleIAB.testOnlyMarkPaid(Sku(game, "babu"));
			GoogleIAB.testOnlyMarkPaid(Sku(game, "reindeer"));
			string restored = game.Do("tap \"Setting Button\"\nframes 20\ntap \"Restore Button\"\nframes 20");
			Assert.Contains("Alert \"Restore Purchase\": Restore Completed", restored);
			Assert.Contains("character_owl", GameMaster.instance.ownedCharacter);
			Assert.Contains("character_reindeer", GameMaster.instance.ownedCharacter);
			// Three owned means the two restored characters plus the one owned before the restore.
			Assert.Equal(3, GameMaster.instance.ownedCharacter.Count);
		}
	}

	[Fact]
	public void APurchaseWithNothingInProgressIsRestoredBySku()
	{
		using (Game game = new Game().ToMenu()) {
			string sku = Sku(game, "gong");
			GoogleIAB.testOnlyMarkPaid(sku);
			// Buying an already paid SKU with no purchase under way makes the next frame restore
			// it by its SKU.
			GoogleIAB.purchaseProduct(sku);
			Assert.Contains("restore with ID : " + sku, game.Do("frames 1"));
			Assert.Contains("character_gong", GameMaster.instance.ownedCharacter);
		}
	}
}
