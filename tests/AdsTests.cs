/*
 * Ends a run, taps the ad button and checks the reward. A watched ad spawns a reward whose stars
 * hold still, then drift toward the collect point and add coins when they reach it, while a
 * skipped or failed ad spawns nothing.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class AdsTests
{
	[Fact]
	public void AWatchedAdSendsStarsThatAddCoinsToTheBar()
	{
		using (Game game = ButtonTests.Over(new Game().ToMenu())) {
			string shown = game.Do("tap \"Ads Button\"\nframes 20");
			Assert.Contains("Ad shown", shown);
			GameObject reward = GameObject.Find("Ads Reward(Clone)");
			Assert.NotNull(reward);
			Transform star = reward.transform.FindChild("Ads Star 0");
			Vector3 start = star.position;
			// The stars stay put for the first 25 frames after the ad, then get closer to the
			// collect point over the next 100.
			game.Do("frames 25");
			Assert.Equal(start, star.position);
			game.Do("frames 100");
			Assert.True(Vector3.Distance(star.position, Game.Obj("Star Collect Point").transform.position) < Vector3.Distance(start, Game.Obj("Star Collect Point").transform.position));

			int before = GameMaster.instance.CurrentCoin;
			game.Do("trigger \"Ads Star 0\" \"Star Collect Point\"\nframes 1");
			Assert.InRange(GameMaster.instance.CurrentCoin - before, 6, 8);
			Assert.Contains("coins=" + GameMaster.instance.CurrentCoin, game.Do("state"));
			Assert.True(star == null);
			game.Do("frames 40");
			// The coin bar has one child per digit, named after that digit, so 137 coins reads as
			// children starting with 1, 3 and 7.
			Assert.Equal(GameMaster.instance.CurrentCoin.ToString(), string.Concat(Game.Obj("Coin Bar/Coin Pos").transform.Cast<Transform>().Select(t => t.name.Substring(0, 1))));
		}
	}

	[Fact]
	public void ASkippedOrFailedAdGivesNothing()
	{
		foreach (ShowResult result in new[] { ShowResult.Skipped, ShowResult.Failed }) {
			using (Game game = ButtonTests.Over(new Game().ToMenu())) {
				Advertisement.testOnlyNextResult = result;
				string shown = game.Do("tap \"Ads Button\"\nframes 60");
				Assert.Contains(result == ShowResult.Skipped ? "The ad was skipped" : "The ad failed to be shown", shown);
				Assert.Null(GameObject.Find("Ads Reward(Clone)"));
			}
		}
	}
}
