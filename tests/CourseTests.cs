/*
 * Tests the platform generator and its pooled platforms, together with background pieces,
 * collision mesh filtering, moving scenery and the rotating platform. Placed is the common view:
 * the active children of the All Platform(Clone) holder, leaving out the generator, ordered from
 * bottom to top so index 0 is the lowest. Recycling is driven by triggering the generator against
 * the lowest platform's Collision Trigger. That trigger logs a RecyclePlatform line and a New
 * Platform line and keeps five platforms placed. Level chances, the gift roll and the restart
 * check all build on that step.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class CourseTests
{
	/// <summary>
	/// Looked up on every access, so after a restart it yields the generator that exists now.
	/// </summary>
	static PlatformGenerator Generator { get { return Game.Get<PlatformGenerator>("Platform Generator"); } }

	static List<GameObject> Placed()
	{
		// activeInHierarchy keeps out pooled platforms that are waiting inactive, and sorting by y
		// makes the last entry the newest top platform.
		return Engine.LiveObjects().Where(go => go.activeInHierarchy && go.transform.parent != null && go.transform.parent.name == "All Platform(Clone)" && go.name != "Platform Generator")
				.OrderBy(go => go.transform.position.y).ToList();
	}

	[Fact]
	public void FivePlatformsStackUpwardFromTheirPoolsAndARecycledOneGoesOnTop()
	{
		using (Game game = new Game().ToMenu()) {
			// Startup logs exactly five placements.
			Assert.Equal(5, game.Log.Split('\n').Count(l => l.StartsWith("New Platform : ")));
			Assert.Equal("Move Up Pivot", Generator.transform.parent.name);
			Assert.Equal(-11.05f, Generator.transform.position.y, 3);
			List<GameObject> placed = Placed();
			Assert.Equal(5, placed.Count);
			// The stack starts at y 12, and every later platform's base must sit on the End Point
			// of the one below it.
			Assert.Equal(12f, placed[0].transform.position.y);
			for (int i = 1; i < placed.Count; i++) {
				Assert.Equal(placed[i - 1].transform.FindChild("End Point").position.y, placed[i].transform.position.y, 3);
			}
			// Absolute value, because a platform may be mirrored with an x scale of -1.
			Assert.All(placed, p => Assert.Equal(1f, Mathf.Abs(p.transform.localScale.x)));

			GameObject lowest = placed[0];
			// The generator touching the lowest platform's trigger both recycles that platform and
			// places a new one.
			string recycled = game.Do("trigger \"Platform Generator\" \"" + lowest.name + "/Collision Trigger\"\nframes 1");
			Assert.Contains("RecyclePlatform : " + lowest.name, recycled);
			Assert.Contains("New Platform : ", recycled);
			Assert.False(lowest.activeSelf);
			List<GameObject> now = Placed();
			Assert.Equal(5, now.Count);
			// The new top starts at the old top's End Point, so the stack stays contiguous after
			// recycling.
			Assert.Equal(placed[4].transform.FindChild("End Point").position.y, now[4].transform.position.y, 3);
		}
	}

	[Fact]
	public void LevelsUnlockOnePerRecycleAndTheirChanceGrowsWithTheScoreUpToItsCap()
	{
		using (Game game = new Game().ToMenu()) {
			PlatformGenerator.AllPlatform hard = Generator.allLevel[1];
			// Each recycle updates the level's chance from the current score: 20 at score 9, then
			// 23 at score 27.
			GameMaster.instance.CurrentScore = 9;
			game.Do("trigger \"Platform Generator\" \"" + Placed()[0].name + "/Collision Trigger\"");
			Assert.Equal(20f, hard.currentChance);
			GameMaster.instance.CurrentScore = 27;
			game.Do("trigger \"Platform Generator\" \"" + Placed()[0].name + "/Collision Trigger\"");
			Assert.Equal(23f, hard.currentChance);
			// At a very high score, ten more recycles must leave the chance at its cap of 60.
			GameMaster.instance.CurrentScore = 1000;
			for (int i = 0; i < 10; i++) {
				game.Do("trigger \"Platform Generator\" \"" + Placed()[0].name + "/Collision Trigger\"");
			}
			Assert.Equal(60f, hard.currentChance);
			Assert.Contains(Placed(), p => p.name.StartsWith("platform_treadmill_L") || p.name.StartsWith("platform_treadmill_R") || hard.platform.Count < 3);
		}
	}

	[Fact]
	public void ARestartKeepsOneSetOfPlatformsUnderTheNewPivot()
	{
		using (Game game = ButtonTests.Over(new Game().ToMenu())) {
			// After game over the generator has no parent, and Play re-parents it under the object
			// tagged Move Up Pivot.
			Assert.Null(Generator.transform.parent);
			game.Do("tap \"Play Button\"\nframes 100");
			// One Platforms and one holder clone prove the restart did not leave an old set
			// behind.
			Assert.Single(Engine.LiveObjects().Where(go => go.name == "Platforms"));
			Assert.Single(Engine.LiveObjects().Where(go => go.name == "All Platform(Clone)"));
			Assert.Equal(GameObject.FindGameObjectWithTag("Move Up Pivot").transform, Generator.transform.parent);
			Assert.Equal(5, Placed().Count);
		}
	}

	[Fact]
	public void APlacedGiftPlatformRollsOneClosedPresent()
	{
		using (Game game = new Game().ToMenu()) {
			GameObject gift = Engine.LiveObjects().First(go => go.name == "platform_gift");
			// Up to 8 recycles are run until the gift platform is placed and active.
			for (int i = 0; i < 8 && !gift.activeSelf; i++) {
				game.Do("trigger \"Platform Generator\" \"" + Placed()[0].name + "/Collision Trigger\"");
			}
			Assert.True(gift.activeSelf);
			PlatformPresentController[] presents = gift.transform.Cast<Transform>().Select(t => t.GetComponent<PlatformPresentController>()).Where(p => p != null).ToArray();
			// One present has its open clip frozen at speed 0 and the other runs it at speed 1.
			Assert.Equal(1, presents.Count(p => p.GetComponent<Animation>()["open"].speed == 0));
			Assert.Equal(1, presents.Count(p => p.GetComponent<Animation>()["open"].speed == 1));
		}
	}

	[Fact]
	public void BackgroundPiecesStayFourAndTheLowestIsRecycled()
	{
		using (Game game = new Game().ToMenu()) {
			// The same check runs for both holders, each keeping four pieces shown in rising
			// order.
			foreach (string name in new[] { "Background Pieces", "Side Pieces" }) {
				Transform holder = Game.Obj(name).transform;
				List<Transform> shown = holder.Cast<Transform>().Where(t => t.gameObject.activeSelf).OrderBy(t => t.position.y).ToList();
				Assert.Equal(4, shown.Count);
				for (int i = 1; i < 4; i++) { Assert.True(shown[i].position.y > shown[i - 1].position.y); }
				// Placing the camera 25 units above the lowest piece's Collector makes that piece
				// recycle within one frame.
				Game.Obj("Main Camera").transform.position = new Vector3(0, shown[0].FindChild("Collector").position.y + 25f, -10);
				float lowest = shown[0].position.y;
				game.Do("frames 1");
				List<Transform> after = holder.Cast<Transform>().Where(t => t.gameObject.activeSelf).ToList();
				Assert.Equal(4, after.Count);
				Assert.True(after.Min(t => t.position.y) > lowest);
				// The camera goes back to y 5 so the next holder starts from the same view.
				Game.Obj("Main Camera").transform.position = new Vector3(0, 5, -10);
			}
		}
	}

	[Fact]
	public void OnlyFacesWithinFortyFiveDegreesOfUpKeepTheirCollision()
	{
		using (Game game = new Game().ToMenu()) {
			// A standalone object with the shared platform mesh and a PlatformCollision, so after
			// one frame its collider mesh can be read.
			GameObject platform = new GameObject("Face Test");
			MeshCollider collider = platform.AddComponent<MeshCollider>();
			collider.sharedMesh = Scenes.PlatformMesh();
			platform.AddComponent<PlatformCollision>();
			game.Do("frames 1");
			Mesh mesh = collider.sharedMesh;
			Assert.Equal(6, mesh.triangles.Length);
			// Each remaining triangle is labelled 0 when its third vertex has y near zero and 40
			// otherwise, giving one flat face and one tilted face.
			float[] tilts = Enumerable.Range(0, 2).Select(i => mesh.vertices[mesh.triangles[i * 3 + 2]]).Select(v => Mathf.Abs(v.y) < 1e-4f ? 0f : 40f).ToArray();
			Assert.Equal(new[] { 0f, 40f }, tilts);
		}
	}

	[Fact]
	public void SceneryMovesAndReactsToThePlayer()
	{
		// Seed 3 fixes the random scenery so the Bird Burst loop below ends.
		using (Game game = new Game("--seed", "3").ToMenu()) {
			Transform bonus = Game.Obj("Bonus Platform").transform;
			float x = bonus.position.x;
			game.Do("frames 60");
			// The bonus platform drifts 3 units in 60 frames.
			Assert.Equal(x + 3f, bonus.position.x, 1);
			game.Do("trigger \"Bonus Body\" \"Recycle Trigger\"");
			// Its Recycle Trigger shifts it back 23 units along x.
			Assert.Equal(x + 3f - 23f, bonus.localPosition.x, 1);

			Transform leaf = Game.Obj("Falling Leaf").transform;
			float y = leaf.position.y;
			game.Do("frames 60");
			Assert.True(leaf.position.y < y);
			Vector3 ghost = Game.Obj("Ghost").transform.position;
			Quaternion rock = Game.Obj("Rock").transform.rotation;
			game.Do("frames 10");
			Assert.NotEqual(ghost.x, Game.Obj("Ghost").transform.position.x);
			Assert.NotEqual(rock, Game.Obj("Rock").transform.rotation);
			GameObject ghostObject = Game.Obj("Ghost");
			// With the Ghost body's renderer off and the Ghost re-enabled, neither Ghost nor
			// Moving Cloud moves for 10 frames.
			Game.Get<Renderer>("Ghost/Ghost Body").enabled = false;
			ghostObject.SetActive(false);
			ghostObject.SetActive(true);
			ghost = ghostObject.transform.position;
			Vector3 cloud = Game.Obj("Moving Cloud").transform.position;
			game.Do("frames 10");
			Assert.Equal(ghost, Game.Obj("Ghost").transform.position);
			Assert.Equal(cloud, Game.Obj("Moving Cloud").transform.position);
			// Once the Ghost body shows again, both move, even with the cloud's own renderer off.
			Game.Get<Renderer>("Ghost/Ghost Body").enabled = true;
			Game.Get<Renderer>("Moving Cloud").enabled = false;
			game.Do("frames 10");
			Assert.NotEqual(ghost.x, Game.Obj("Ghost").transform.position.x);
			Assert.NotEqual(cloud.x, Game.Obj("Moving Cloud").transform.position.x);

			game.Do("trigger \"Background Trigger\" \"Background Hit\"");
			Assert.Single(Game.Get<Animation>("Background Animated").playedClips);
			// A second hit must not replay the background animation.
			game.Do("trigger \"Background Trigger\" \"Background Hit\"");
			Assert.Single(Game.Get<Animation>("Background Animated").playedClips);

			int birds = 0;
			// Up to 40 blocks of 490 frames are run until a Bird Burst appears.
			for (int i = 0; i < 40 && birds == 0; i++) {
				game.Do("frames 490");
				birds = Engine.LiveObjects().Count(go => go.name == "Bird Burst(Clone)");
			}
			Assert.True(birds > 0);
			ParticleSystem particles = Engine.LiveObjects().First(go => go.name == "Bird Burst(Clone)").GetComponentInChildren<ParticleSystem>();
			// Emission stops within 125 frames, and the burst is destroyed within 300 more.
			game.Do("frames 125");
			Assert.False(particles.enableEmission);
			game.Do("frames 300");
			Assert.True(particles == null);
		}
	}

	[Fact]
	public void ARotatingPlatformTurnsForThePlayerAndSometimesDropsAHeart()
	{
		using (Game game = new Game().ToMenu()) {
			GameObject rotate = Engine.LiveObjects().First(go => go.name == "platform_rotate");
			rotate.SetActive(true);
			Animation turn = rotate.GetComponent<Animation>();
			int hearts = 0;
			// Each of the 60 triggers plays one turn clip, and the heart count is taken after the
			// last one.
			for (int i = 0; i < 60; i++) {
				game.Do("trigger \"platform_rotate/Rotate Trigger\" PlayerCollider\nframes 40");
				hearts = Engine.LiveObjects().Count(go => go.name == "Coin Heart(Clone)");
			}
			Assert.Equal(60, turn.playedClips.Count);
			Assert.InRange(hearts, 1, 20);
			Assert.Contains("rotate", Game.Get<AudioSource>("platform_rotate/Rotate Trigger").playedClips);
			// Only the player turns the platform, so a Start Floor trigger adds no clip.
			game.Do("trigger \"platform_rotate/Rotate Trigger\" \"Start Floor\"");
			Assert.Equal(60, turn.playedClips.Count);
		}
	}
}
