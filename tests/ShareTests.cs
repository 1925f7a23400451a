/*
 * Checks the share, leaderboard and rate buttons by tapping them through the Game runner and
 * reading the log text each step returns. Online games log a login, analytics lines and one Social
 * dialog line per share. Games started with --offline log the analytics click but nothing social
 * or from game services. Index maps a character name to its position in Scenes.CharacterNames for
 * the Focus trigger and gives -1 when the name is absent.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShareTests
{
	static int Index(string name) { return System.Array.IndexOf(Scenes.CharacterNames, name); }

	[Fact]
	public void AFirstShareWaitsForLoginThenPostsTheScore()
	{
		using (Game game = ButtonTests.Over(new Game().ToMenu())) {
			int score = GameMaster.instance.CurrentScore;
			// The first share logs a login and exactly one dialog line, so the post follows the
			// login and is not sent twice.
			string shared = game.Do("tap \"Share Button\"\nframes 20");
			Assert.Contains("Social: login", shared);
			Assert.Contains("Analytics: Share Score Clicked", shared);
			Assert.Contains("picture=http://share.example/fb_share/gameover.jpg | caption=I got " + score + " points", shared);
			Assert.Single(shared.Split('\n').Where(l => l.StartsWith("Social dialog")));
			// The second share reuses the session: it logs no new login and still exactly one
			// dialog.
			string again = game.Do("tap \"Share Button\"\nframes 20");
			Assert.DoesNotContain("Social: login", again);
			Assert.Single(again.Split('\n').Where(l => l.StartsWith("Social dialog")));
		}
	}

	[Fact]
	public void OfflineAShareDoesNothing()
	{
		using (Game game = ButtonTests.Over(new Game("--offline").ToMenu())) {
			string shared = game.Do("tap \"Share Button\"\nframes 20");
			Assert.Contains("Analytics: Share Score Clicked", shared);
			Assert.DoesNotContain("Social", shared);
			// Extra frames and a check of the full log catch a dialog that would only appear after
			// a delay.
			game.Do("frames 5");
			Assert.DoesNotContain("Social dialog", game.Log);
		}
	}

	[Fact]
	public void ACharacterShareCaptionsOwnedAndWishedCharacters()
	{
		using (Game game = CharacterPageTests.OnPage(new Game())) {
			string owned = GameMaster.instance.CurrentCharacter;
			// Focus takes the index in CharacterNames. Sharing the owned current character gives
			// the unlock caption, while character_pig gives the wishlist caption below.
			game.Do("trigger Focus " + Index(owned) + "\nframes 15\ntap \"Character Share Button\"\nframes 20");
			Assert.Contains("I've just unlocked a new character!", game.Log.Split('\n').Last(l => l.StartsWith("Social dialog")));
			string wished = game.Do("trigger Focus " + Index("character_pig") + "\nframes 15\ntap \"Character Share Button\"\nframes 20");
			Assert.Contains("name=Porco Rico | picture=http://share.example/fb_share/porco_rico.jpg | caption=Adding this character to my wishlist.", wished);
			Assert.Contains("Analytics: Select Character Share Clicked", wished);
			// An unknown name passed straight to ShareImage opens no dialog.
			FacebookController.instance.ShareImage("character_unknown");
			Assert.DoesNotContain("Social dialog", game.Do("frames 5"));
		}
	}

	[Fact]
	public void APrizeShareNamesTheDrawnCharacter()
	{
		using (Game game = new Game().ToMenu()) {
			GameMaster.instance.CurrentCoin = 500;
			// 500 coins pays for exactly one draw before the share.
			ButtonTests.Over(game).Do("tap \"Play Button\"\nframes 45\ntap \"Draw Button\"\nframes 40");
			string shared = game.Do("tap \"Gacha Share Button\"\nframes 20");
			Assert.Contains("Analytics: Share Character Clicked", shared);
			Assert.Contains("I've just unlocked a new character!", shared);
		}
	}

	[Fact]
	public void TheLeaderboardShowsWhenSignedInAndSignsInOtherwise()
	{
		using (Game game = ButtonTests.Over(new Game().ToMenu())) {
			string shown = game.Do("tap \"Leaderboard Button\"\nframes 20");
			Assert.Contains("Analytics: Leaderboard Clicked", shown);
			Assert.Contains("Game services: leaderboard", shown);
		}
		using (Game game = new Game()) {
			// The static flag is cleared before the menu loads, so the leaderboard tap signs in
			// instead of showing the board.
			GameMaster.signInGooglePlay = false;
			ButtonTests.Over(game.ToMenu());
			string signIn = game.Do("tap \"Leaderboard Button\"\nframes 20");
			Assert.Contains("Game services: signed in", signIn);
			Assert.DoesNotContain("Game services: leaderboard", signIn);
		}
		using (Game game = ButtonTests.Over(new Game("--offline").ToMenu())) {
			string offline = game.Do("tap \"Leaderboard Button\"\nframes 20");
			Assert.Contains("Analytics: Leaderboard Clicked", offline);
			Assert.DoesNotContain("Game services", offline);
		}
	}

	[Fact]
	public void RateOpensTheStoreReviewPage()
	{
		using (Game game = ButtonTests.Over(new Game().ToMenu())) {
			string rate = game.Do("tap \"Rate Button\"\nframes 20");
			Assert.Contains("Analytics: Rating Clicked", rate);
			Assert.Contains("Store review page opened", rate);
		}
	}
}
