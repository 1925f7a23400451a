/*
 * Drives the player with mouse presses, collisions and teleports, then checks velocities, clips,
 * sounds, score and camera. Body and Character are looked up on every access, Clip returns the
 * last clip played on an object, and RunSpeed turns 6 frames of travel into units per second. Jump
 * speed follows the charge length in frames: 26 + 13 × frames / 60, reaching 39 at 60 frames. So a
 * 1-frame charge gives about 26.22 and a 30-frame charge gives 32.5, with a spring adding 10 on
 * top.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests
{
	static Rigidbody Body { get { return Game.Get<Rigidbody>("Player"); } }

	/// <summary>
	/// The character model is found as the child carrying PlayerBlinkController.
	/// </summary>
	static GameObject Character { get { return Game.Obj("Player").GetComponentInChildren<PlayerBlinkController>().gameObject; } }

	static string Clip(GameObject go) { return go.GetComponent<Animation>().playedClips.Last(); }

	[Fact]
	public void ChargeJumpRiseFallAndLand()
	{
		using (Game game = new Game().ToMenu()) {
			AudioSource audio = Game.Get<AudioSource>("Player");
			Material material = Character.GetComponent<PlayerBlinkController>().characterMateriala[0].material;
			game.Do("mouse down 540 960\nframes 1");
			Assert.True(Game.Obj("Player/Charge Effect").activeSelf);
			bool blinked = false;
			for (int i = 0; i < 29; i++) {
				game.Do("frames 1");
				// The material must leave white at least once during the charge.
				blinked |= material.color != Color.white;
			}
			Assert.True(blinked);
			Assert.Equal(new[] { "charge_jump", "charge_jump_loop" }, audio.playedClips.Where(c => c.StartsWith("charge")).Distinct().ToArray());
			game.Do("mouse up 540 960\nframes 1");
			// 30 frames of charge: 26 + 13 × 30 / 60 = 32.5.
			Assert.Equal(32.5f, Body.velocity.y, 2);
			Assert.False(Game.Obj("Player/Charge Effect").activeSelf);
			Assert.Contains("jump", audio.playedClips);
			Assert.Equal("My_jump_01", Clip(Character));

			// A floor contact while still rising must not land the player.
			game.Do("frames 30\ncollide Player \"Start Floor\"\nframes 1");
			Assert.Equal("My_jump_01", Clip(Character));
			Assert.True(Body.velocity.y > 0);
			game.Do("frames 180");
			Assert.Equal("My_jump_02", Clip(Character));
			// After 180 frames the player is falling, and a score of 13 shows as digits 1 then 3.
			Assert.Contains("score=13", game.Do("state"));
			Assert.Equal(new[] { "1(Clone)", "3(Clone)" }, Game.Obj("Current Score").transform.Cast<Transform>().Select(d => d.name).ToArray());
			game.Do("collide Player \"Start Floor\"");
			// The landing particle spawns at the player's position.
			Assert.Equal(Game.Obj("Player").transform.position, GameObject.Find("Landing Particle(Clone)").transform.position);
			game.Do("frames 1");
			Assert.Equal("My_jump_03", Clip(Character));
			Assert.Equal(0f, Body.velocity.y);
			audio.playedClips.Clear();
			game.Do("frames 40");
			Assert.Contains(audio.playedClips, c => c.StartsWith("step_"));
		}
	}

	[Fact]
	public void AFullChargeStopsAtThirtyNineWithTheMaxPowerEffect()
	{
		using (Game game = new Game().ToMenu()) {
			PlayerBlinkController blink = Character.GetComponent<PlayerBlinkController>();
			Material material = blink.characterMateriala[0].material;
			bool maxColour = false;
			game.Do("mouse down 540 960");
			// 90 frames of charge pass the 60-frame cap, so the release gives 39 with the max
			// power effect and sound.
			for (int i = 0; i < 90; i++) {
				game.Do("frames 1");
				maxColour |= material.color == blink.characterMateriala[0].max_color;
			}
			Assert.True(maxColour);
			game.Do("mouse up 540 960\nframes 1");
			Assert.Equal(39f, Body.velocity.y, 3);
			Assert.NotNull(GameObject.Find("Max Power Effect(Clone)"));
			Assert.Contains("max_power", Character.GetComponent<AudioSource>().playedClips);
		}
	}

	[Fact]
	public void AReleaseInTheAirAndAPressOnAButtonMakeNoJump()
	{
		using (Game game = new Game().ToMenu()) {
			game.Do("mouse down 540 960\nframes 5\nmouse up 540 960\nframes 20");
			float rising = Body.velocity.y;
			// A press and release in the air adds no speed and shows no charge effect.
			game.Do("mouse down 540 960\nframes 5\nmouse up 540 960\nframes 1");
			Assert.True(Body.velocity.y < rising);
			Assert.False(Game.Obj("Player/Charge Effect").activeSelf);

			game.Do("frames 400\ncollide Player \"Start Floor\"\nframes 1");
			Vector3 button = Host.ScreenPoint(Game.Obj("Pause Button"));
			// A press on the Pause Button, placed via Host.ScreenPoint, must not start charging.
			game.Do("mouse down " + button.x + " " + button.y + "\nframes 1");
			Assert.False(Game.Obj("Player/Charge Effect").activeSelf);
		}
	}

	[Fact]
	public void ASpringPrimesOnLandingAddsTenAndIsReleasedElsewhere()
	{
		using (Game game = new Game().ToMenu()) {
			GameObject spring = Game.Obj("platform_spring");
			game.Do("mouse down 540 960\nframes 1\nmouse up 540 960\nframes 220");
			// Landing on the spring primes it with animation_01.
			game.Do("collide Player platform_spring\nframes 1");
			Assert.Equal("animation_01", Clip(spring));
			game.Do("mouse down 540 960\nframes 1\nmouse up 540 960\nframes 1");
			Assert.Equal("animation_03", Clip(spring));
			// A 1-frame charge plus the spring's 10: 26 + 13/60 + 10.
			Assert.Equal(26f + 13f / 60f + 10f, Body.velocity.y, 2);
			Assert.Contains("spring_jump", Game.Get<AudioSource>("Player").playedClips);

			game.Do("frames 400\ncollide Player platform_spring\nframes 1\ncollide Player \"Start Floor\"\nframes 1");
			// Landing on the spring and then on Start Floor resets it to animation_02, so the next
			// jump gets no bonus.
			Assert.Equal("animation_02", Clip(spring));
			game.Do("mouse down 540 960\nframes 1\nmouse up 540 960\nframes 1");
			Assert.Equal(26f + 13f / 60f, Body.velocity.y, 2);
		}
	}

	static float RunSpeed(Game game)
	{
		float x = Game.Obj("Player").transform.position.x;
		game.Do("frames 6");
		// Taking frames as sixtieths of a second, 6 frames last a tenth of one, so multiplying by
		// 10 gives units per second.
		return (Game.Obj("Player").transform.position.x - x) * 10f;
	}

	[Fact]
	public void TreadmillSpeedFollowsTheBeltFacingAndTheRunningDirection()
	{
		using (Game game = new Game().ToMenu()) {
			Transform belt = Game.Obj("platform_treadmill_C").transform;
			// Each row is belt y rotation, belt x scale and expected speed; turning the belt 180
			// or mirroring it flips its direction, and doing both cancels out.
			float[][] table = {
				new[] { 0f, 1f, 1f }, new[] { 180f, 1f, 8f }, new[] { 0f, -1f, 8f }, new[] { 180f, -1f, 1f }
			};
			foreach (float[] row in table) {
				belt.eulerAngles = new Vector3(0, row[0], 0);
				belt.localScale = new Vector3(row[1], 1, 1);
				// Uncolliding and colliding again makes the belt's new facing be read.
				game.Do("uncollide Player platform_treadmill_C\ncollide Player platform_treadmill_C");
				Assert.Equal(row[2], RunSpeed(game), 1);
			}
			game.Do("trigger \"Side Trigger Right\" \"Right Wall\"");
			// Turned left on the belt in its last setting, the speed becomes -8.
			Assert.Equal(-8f, RunSpeed(game), 1);
			game.Do("uncollide Player platform_treadmill_C\nframes 2\ncollide Player \"Start Floor\"");
			// Back on the plain floor the leftward speed is 4.
			Assert.Equal(-4f, RunSpeed(game), 1);
		}
	}

	[Fact]
	public void AWallTurnsThePlayerOnceWithinAFortiethOfASecond()
	{
		using (Game game = new Game().ToMenu()) {
			Assert.True(RunSpeed(game) > 0);
			// Both side triggers touching the right wall in one step turn the player once, so it
			// ends up going left and not back to the right.
			game.Do("trigger \"Side Trigger Right\" \"Right Wall\"\ntrigger \"Side Trigger Left\" \"Right Wall\"");
			Assert.True(RunSpeed(game) < 0);
			game.Do("trigger \"Side Trigger Left\" \"Left Wall\"");
			Assert.True(RunSpeed(game) > 0);
		}
	}

	[Fact]
	public void ScoreCountsHeightStartsTheRunAtTwoAndTheCameraClimbs()
	{
		using (Game game = new Game().ToMenu()) {
			Transform player = Game.Obj("Player").transform;
			player.position = new Vector3(0, 7.9f, 0);
			// At y 7.9 the score is 1 and the run has not started; at 8.1 the score becomes 2 and
			// the run starts.
			Assert.Contains("score=1 ", game.Do("frames 1\nstate"));
			Assert.Contains("status=MainMenu", game.Do("state"));
			player.position = new Vector3(0, 8.1f, 0);
			string started = game.Do("frames 2\nstate");
			Assert.Contains("Analytics: Start Game Character Used=", started);
			Assert.Contains("status=InGame score=2 ", started);
			Assert.False(Game.Obj("UI/Character Button").activeSelf);
			Assert.NotNull(GameObject.Find("Pause Button"));

			player.position = new Vector3(0, 2, 0);
			// Dropping back to y 2 keeps the score at 2.
			Assert.Contains("score=2 ", game.Do("frames 1\nstate"));

			Transform cam = Game.Obj("Main Camera").transform;
			Engine.Rest(Body, Game.Obj("Start Floor"));
			float before = cam.position.y;
			game.Do("frames 120");
			Assert.True(cam.position.y > before);

			player.position = new Vector3(0, 100, 0);
			game.Do("frames 600");
			// At height 100, the camera gets within 7.5 units below after 600 frames.
			Assert.True(cam.position.y >= 100 - 7 - 0.5f);
		}
	}

	[Fact]
	public void AFallIsHeldAtForty()
	{
		using (Game game = new Game().ToMenu()) {
			game.Do("mouse down 540 960\nframes 1\nmouse up 540 960\nframes 600");
			// After a long fall the downward speed is held at 40.
			Assert.Equal(-40f, Body.velocity.y, 3);
		}
	}
}
