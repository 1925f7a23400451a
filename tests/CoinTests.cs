/*
 * Drives stars, hearts and gift presents through a fresh Game per test, using host commands, and
 * then reads back printed state, played clips and transforms. Each test disposes its Game, so the
 * check against logged errors runs every time. InPlay starts a run from a Game, and Present
 * readies a single openable present on the gift platform. The present tests repeat ResetPresent
 * and a trigger up to 40 times because the same touch leads to different outcomes across tries.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CoinTests
{
	/// <summary>
	/// Calls ToMenu itself, then holds at 540,960 for 30 frames and waits 40 after release; given a
	/// Game already at the menu, as later tests pass, it simply runs 200 more frames first.
	/// </summary>
	static Game InPlay(Game game)
	{
		game.ToMenu().Do("mouse down 540 960\nframes 30\nmouse up 540 960\nframes 40");
		return game;
	}

	/// <summary>
	/// Read before and after a run of frames, the sign of the difference gives the star's walking
	/// direction.
	/// </summary>
	static float X(string name) { return Game.Obj(name).transform.position.x; }

	[Fact]
	public void AStarWalksTurnsAtWallsAndFollowsTheTreadmill()
	{
		using (Game game = new Game().ToMenu()) {
			float x = X("Star 0");
			game.Do("frames 30");
			Assert.True(X("Star 0") > x);
			// The single frame after the trigger lets the turn take effect before the new baseline
			// x is taken.
			game.Do("trigger \"Star 0/Star Body\" \"Right Wall\"\nframes 1");
			x = X("Star 0");
			game.Do("frames 10");
			Assert.True(X("Star 0") < x);
			// A collision with the wall, not only a trigger, also turns the star.
			game.Do("frames 10\ncollide \"Star 0/Star Body\" \"Left Wall\"\nframes 1");
			x = X("Star 0");
			game.Do("frames 10");
			Assert.True(X("Star 0") > x);

			Transform belt = Game.Obj("platform_treadmill_C").transform;
			// Belt rotation and x scale together set the belt's direction, so both are fixed to
			// identity here to make the drift windows below predictable.
			belt.eulerAngles = Vector3.zero;
			belt.localScale = Vector3.one;
			game.Do("collide \"Star 0/Star Body\" platform_treadmill_C");
			x = X("Star 0");
			game.Do("frames 60");
			// On this belt rightward walking is slowed and leftward walking is sped up, so the
			// same 60 frames give about 0.4 to 2.6 units right but 6.9 to 9.1 units left after the
			// wall turn.
			Assert.InRange(X("Star 0") - x, 0.4f, 2.6f);
			game.Do("trigger \"Star 0/Star Body\" \"Right Wall\"");
			x = X("Star 0");
			game.Do("frames 60");
			Assert.InRange(x - X("Star 0"), 6.9f, 9.1f);
		}
	}

	[Fact]
	public void ATouchedStarFliesToTheCounterAndCountsOnce()
	{
		using (Game game = new Game().ToMenu()) {
			GameObject body = Game.Obj("Star 0/Star Body");
			// The first touch plays the coin clip and turns off gravity so the star can fly toward
			// the collect point.
			game.Do("trigger \"Star 0/Star Body\" PlayerCollider\nframes 1");
			Assert.Contains("coin", body.GetComponent<AudioSource>().playedClips);
			Assert.False(body.GetComponent<Rigidbody>().useGravity);
			float distance = Vector3.Distance(body.transform.position, Game.Obj("Coin Collect Point").transform.position);
			// A second touch must neither restart the flight nor count the star again, and after
			// 30 frames it is nearer the collect point yet still uncounted.
			game.Do("trigger \"Star 0/Star Body\" PlayerCollider\nframes 30");
			Assert.True(Vector3.Distance(body.transform.position, Game.Obj("Coin Collect Point").transform.position) < distance);
			Assert.Contains("runcoins=0", game.Do("state"));
			game.Do("frames 95");
			Assert.Contains("runcoins=1", game.Do("state"));
			Assert.True(body == null);
			// The counter is built from digit clones under Coins, so a run total of 1 shows as a
			// single 1(Clone).
			Assert.Equal(new[] { "1(Clone)" }, Game.Obj("Coins").transform.Cast<Transform>().Where(t => t.name.EndsWith("(Clone)")).Select(t => t.name).ToArray());

			// Triggering a flying star against Coin Collect Point counts it within that frame
			// instead of waiting out the flight.
			game.Do("trigger \"Star 1/Star Body\" PlayerCollider\nframes 1\ntrigger \"Star 1/Star Body\" \"Coin Collect Point\"\nframes 1");
			Assert.Contains("runcoins=2", game.Do("state"));
		}
	}

	[Fact]
	public void AnUntouchedStarVanishesAndNothingIsCollectedAfterGameOver()
	{
		using (Game game = new Game().ToMenu()) {
			Animation star = Game.Get<Animation>("Star 0/Star Body");
			// No clip plays for 560 frames, Star_Dissappear plays within the next 60 and the
			// object is gone within 170 more, so an untouched star lasts between 560 and 620
			// frames.
			game.Do("frames 560");
			Assert.Empty(star.playedClips);
			game.Do("frames 60");
			Assert.Equal(new[] { "Star_Dissappear" }, star.playedClips.ToArray());
			game.Do("frames 170");
			Assert.True(star == null);
		}
		using (Game game = ButtonTests.Over(new Game().ToMenu())) {
			game.Do("trigger \"Star 1/Star Body\" PlayerCollider\nframes 200");
			Assert.Contains("runcoins=0", game.Do("state"));
		}
	}

	[Fact]
	public void AHeartPaysOneAndIsRemoved()
	{
		using (Game game = new Game().ToMenu()) {
			game.Do("trigger \"Heart Body\" PlayerCollider\nframes 1");
			Assert.Contains("runcoins=1", game.Do("state"));
			Assert.Null(GameObject.Find("Heart"));
		}
	}

	[Fact]
	public void APresentOpensOnceIntoACoinBurstAndSlowMotion()
	{
		using (Game game = InPlay(new Game())) {
			PlatformPresentController present = Present();
			// Reclosing first makes the test independent of whether this present was opened
			// earlier.
			present.ResetPresent();
			string opened = game.Do("trigger PlayerCollider platform_present\nframes 1");
			Assert.Contains("Analytics: Get Present", opened);
			Assert.Contains("Analytics: Present Give Coins", opened);
			Assert.Contains("present_explode", Game.Get<AudioSource>("Player").playedClips);
			// Opening drops timeScale to about 0.08, and the music pitch has to match it to three
			// decimals.
			Assert.InRange(Time.timeScale, 0.08f, 0.081f);
			Assert.Equal(Time.timeScale, BackgroundMusicController.instance.GetAudioSource().pitch, 3);
			Assert.DoesNotContain("Get Present", game.Do("trigger PlayerCollider platform_present\nframes 1"));

			GameObject burst = GameObject.Find("Coin Burst(Clone)");
			Vector3 star = burst.transform.FindChild("Burst Star 0").position;
			game.Do("frames 200");
			Assert.Equal(1f, Time.timeScale);
			Assert.NotEqual(star, burst.transform.FindChild("Burst Star 0").position);
			// Collecting one burst star must leave the run total between 1 and 3.
			game.Do("trigger \"Burst Star 0\" \"Coin Collect Point\"\nframes 1");
			int run = GameMaster.instance.CurrentMatchCoin;
			Assert.InRange(run, 1, 3);
		}
	}

	static PlatformPresentController Present()
	{
		// Searched through Engine.LiveObjects because the gift platform may still be inactive,
		// which is why it is activated on the next line.
		GameObject gift = Engine.LiveObjects().First(go => go.name == "platform_gift");
		gift.SetActive(true);
		PlatformPresentController[] presents = gift.transform.Cast<Transform>().Select(t => t.GetComponent<PlatformPresentController>()).Where(p => p != null).ToArray();
		// Turning the second present into a normal platform leaves only the returned first one
		// able to open; fewer than two presents under the gift makes this throw.
		presents[1].SetToNormalPlatform();
		return presents[0];
	}

	[Fact]
	public void WithSeveralOwnedAPresentMaySwapTheCharacterForAnotherOwnedOne()
	{
		using (Game game = new Game().ToMenu()) {
			GameMaster.instance.AddNewCharacterToList("character_pig");
			GameMaster.instance.AddNewCharacterToList("character_owl");
			string saved = GameMaster.instance.CurrentCharacter;
			InPlay(game);
			PlatformPresentController present = Present();
			for (int i = 0; i < 40 && !game.Log.Contains("Present Change Character"); i++) {
				present.ResetPresent();
				game.Do("trigger PlayerCollider platform_present\nframes 1");
			}
			Assert.Contains("Analytics: Present Change Character", game.Log);
			Assert.Contains(GameMaster.instance.CurrentCharacterInUsed, GameMaster.instance.ownedCharacter);
			Assert.Equal(GameMaster.instance.CurrentCharacterInUsed, Game.Obj("Player").GetComponentInChildren<PlayerBlinkController>().name);
			// The swap changes only the character in use, and the saved choice stays as before.
			Assert.Equal(saved, GameMaster.instance.CurrentCharacter);
		}
	}

	[Fact]
	public void AnXmasCharacterCanTurnIntoTheUnownedPresentCharacter()
	{
		using (Game game = new Game().ToMenu()) {
			GameMaster.instance.ResetCharacter();
			GameMaster.instance.CurrentCharacter = "character_reindeer";
			ButtonTests.Over(game).Do("frames 100");
			// The coin total is zeroed before Play is tapped.
			GameMaster.instance.CurrentCoin = 0;
			game.Do("tap \"Play Button\"\nframes 100");
			Assert.Equal("character_reindeer", Game.Obj("Player").GetComponentInChildren<PlayerBlinkController>().name);
			InPlay(game);
			PlatformPresentController present = Present();
			for (int i = 0; i < 40 && !game.Log.Contains("Present Unlock Character Present"); i++) {
				present.ResetPresent();
				game.Do("trigger PlayerCollider platform_present\nframes 1");
			}
			// The unlock writes the unlockable pref and switches the player's model, and the swap
			// path never logs.
			Assert.Equal("character_present", PlayerPrefs.GetString("unlockable"));
			Assert.Equal("character_present", Game.Obj("Player").GetComponentInChildren<PlayerBlinkController>().name);
			Assert.DoesNotContain("Present Change Character", game.Log);
		}
	}
}
