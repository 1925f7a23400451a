/*
 * Opens the character page from the menu and checks its layout, focusing, dragging and picking.
 * Slots is a row of children named by index, each holding one character model, plus a dice slot;
 * focusing a slot moves its model under Focus, enlarges it and switches the page buttons. The row
 * sits at x = -1.5 times the current character's index, so drags and flings are measured against
 * that spacing and against limits of 1.5 and minus the last slot's offset.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CharacterPageTests
{
	public static Game OnPage(Game game)
	{
		game.ToMenu().Do("tap \"Character Button\"\nframes 20");
		return game;
	}

	static int Index(string name) { return System.Array.IndexOf(Scenes.CharacterNames, name); }

	static Transform Slots { get { return Game.Obj("UI/Character Page/Slots").transform; } }

	static bool Shown(string name) { return Game.Obj("UI/Character Page/" + name).activeSelf; }

	static string Focus(Game game, string slot)
	{
		return game.Do("trigger Focus " + slot + "\nframes 15");
	}

	[Fact]
	public void ThePageLaysOutEveryCharacterOnTheCurrentOne()
	{
		using (Game game = OnPage(new Game())) {
			Assert.Contains("status=CharacterPage", game.Do("state"));
			Assert.True(Game.Obj("UI/Character Page").activeSelf);
			// The dice slot has no character index, so it is left out before slots are matched to
			// names.
			Transform[] slots = Slots.Cast<Transform>().Where(t => t.name != "dice").ToArray();
			Assert.Equal(Scenes.CharacterNames.Length, slots.Length);
			for (int i = 0; i < slots.Length; i++) {
				Assert.Equal(i.ToString(), slots[i].name);
				Assert.Equal(Scenes.CharacterNames[i], slots[i].GetChild(0).name);
				Assert.False(slots[i].GetChild(0).GetComponent<Animation>().isPlaying);
			}
			string current = GameMaster.instance.CurrentCharacter;
			// Index 3 would put the row at x = -4.5, compared to three decimal places.
			Assert.Equal(-1.5f * Index(current), Slots.localPosition.x, 3);
			// Owned characters show their default colour and the others the grey one.
			PlayerBlinkController.CharacterMaterial owned = Game.Obj(Index(current).ToString()).GetComponentInChildren<PlayerBlinkController>().characterMateriala[0];
			Assert.Equal(owned.default_color, owned.material.color);
			PlayerBlinkController.CharacterMaterial other = Game.Obj(Index("character_pig").ToString()).GetComponentInChildren<PlayerBlinkController>().characterMateriala[0];
			Assert.Equal(other.grey_color, other.material.color);

			// A copy made with doubleChecker set must lose its PlayerBlinkController within a
			// frame and leave the page's own pig grey.
			GameObject preview = (GameObject)Object.Instantiate(GameMaster.instance.allCharacter[Index("character_pig")]);
			preview.GetComponent<PlayerBlinkController>().doubleChecker = "character_pig";
			game.Do("frames 1");
			Assert.True(preview != null && preview.GetComponent<PlayerBlinkController>() == null);
			Assert.Equal(other.grey_color, other.material.color);
		}
	}

	[Fact]
	public void FocusPicksTheIconNameAndSound()
	{
		using (Game game = OnPage(new Game())) {
			string current = GameMaster.instance.CurrentCharacter;
			GameObject first = Game.Obj(Index(current).ToString());
			AudioSource scroll = Game.Get<AudioSource>("Focus");
			Focus(game, first.name);
			// Focusing the character that is already current plays no scroll sound.
			Assert.Empty(scroll.playedClips);
			Assert.Equal("Focus", first.transform.parent.name);
			Assert.True(first.transform.localScale.x > 1.4f);
			Assert.True(first.transform.GetChild(0).GetComponent<Animation>().isPlaying);
			Assert.True(Shown("Pick Button") && !Shown("Buy Button") && !Shown("Unlock Icon") && Shown("Character Share Button"));
			Assert.NotNull(GameObject.Find("name_" + current + "(Clone)"));

			// Moving focus sends the old model back under Slots at a small scale and plays scroll
			// once.
			Focus(game, Index("character_pig").ToString());
			Assert.Equal(new[] { "scroll" }, scroll.playedClips.ToArray());
			Assert.Equal("Slots", first.transform.parent.name);
			Assert.True(first.transform.localScale.x < 0.6f);
			Assert.True(!Shown("Pick Button") && Shown("Buy Button") && Shown("Character Share Button") && Shown("Background Normal"));
			Assert.Equal("character_pig", GameMaster.instance.CurrentFocusCharacter);
			Assert.False(Game.Obj(Index("character_pig").ToString()).transform.GetChild(0).GetComponent<Animation>().isPlaying);

			Focus(game, Index("character_snowman").ToString());
			Assert.True(Shown("Unlock Icon") && !Shown("Buy Button") && Shown("Background Unlock") && !Shown("Background Normal"));
			Assert.NotNull(GameObject.Find("name_locked(Clone)"));
			Assert.NotNull(GameObject.Find("description_character_snowman(Clone)"));
			Assert.Null(GameObject.Find("name_character_pig(Clone)"));

			GameMaster.instance.AddNewCharacterToList("character_snowman");
			game.Do("tap \"Character Back Button\"\nframes 20\ntap \"Character Button\"\nframes 20");
			Focus(game, Index("character_snowman").ToString());
			Assert.True(Shown("Pick Button") && Shown("Background Unlock"));
			Assert.NotNull(GameObject.Find("name_character_snowman(Clone)"));

			// The clip list still grows to two while MuteSound is set, and the dice slot hides the
			// share button.
			GameMaster.instance.MuteSound = true;
			Focus(game, "dice");
			Assert.Equal(2, scroll.playedClips.Count);
			Assert.True(Shown("Pick Button") && !Shown("Character Share Button"));
			Assert.NotNull(GameObject.Find("name_dice(Clone)"));
		}
	}

	[Fact]
	public void DraggingMovesTheRowWithinItsLimitsAndAQuickReleaseFlings()
	{
		using (Game game = OnPage(new Game())) {
			float current = -1.5f * Index(GameMaster.instance.CurrentCharacter);
			Slots.localPosition = Vector3.zero;
			// A fast mouse drag to the right, released after two frames, keeps the row moving left
			// afterwards.
			game.Do("mouse down 540 960\nframes 1\nmouse move 1080 960\nframes 2\nmouse up 1080 960\nframes 1");
			float thrown = Slots.localPosition.x;
			game.Do("frames 120");
			Assert.True(Slots.localPosition.x < thrown - 1);
			// Reopening the page puts the row back on the current character.
			game.Do("tap \"Character Back Button\"\nframes 20\ntap \"Character Button\"\nframes 60");
			Assert.Equal(current, Slots.localPosition.x, 3);

			Slots.localPosition = Vector3.zero;
			game.Do("touch began 540 960\nframes 1");
			for (int i = 0; i < 40; i++) { game.Do("touch moved 640 960\nframes 1"); }
			// A 100-pixel move across the 1080-pixel width maps to 100/1080*2*9 ≈ 1.667 row units
			// against the pointer's direction; repeating the same position for 40 frames adds
			// nothing.
			float travel = 100f / 1080f * 2 * 9f;
			Assert.Equal(-travel, Slots.localPosition.x, 2);
			// A slow release leaves the row where it is, and a tap without motion does not move
			// it.
			game.Do("touch ended 640 960\nframes 30\nmouse down 540 960\nframes 1\nmouse up 540 960\nframes 30");
			Assert.Equal(-travel, Slots.localPosition.x, 2);

			game.Do("touch began 540 960\nframes 1");
			for (int i = 0; i < 40; i++) { game.Do("touch moved 0 960\nframes 1"); }
			// Dragging 540 pixels left would give +9, but the row stops at 1.5.
			Assert.Equal(1.5f, Slots.localPosition.x, 3);

			// The far limit is the last slot's offset; ten names would give 13.5.
			float limit = Scenes.CharacterNames.Length * 1.5f - 1.5f;
			game.Do("touch ended 0 960\nframes 1\ntouch began 0 960\nframes 1");
			game.Do("touch moved 1080 960\nframes 1\ntouch moved 1080 960\nframes 1\ntouch ended 1080 960\nframes 1");
			float flung = Slots.localPosition.x;
			game.Do("frames 120");
			Assert.True(Slots.localPosition.x < flung - 1);
			Assert.True(Slots.localPosition.x >= -limit);
			// Starting one unit inside the far limit, a long drag to the right is held at -limit.
			Slots.localPosition = new Vector3(-limit + 1, 0, 0);
			game.Do("touch began 0 960\nframes 1");
			for (int i = 0; i < 80; i++) { game.Do("touch moved 1080 960\nframes 1"); }
			Assert.Equal(-limit, Slots.localPosition.x, 3);
		}
	}

	[Fact]
	public void PickingAnOwnedCharacterChangesThePlayerThemeAndMusic()
	{
		using (Game game = new Game().ToMenu()) {
			GameMaster.instance.AddNewCharacterToList("character_pumpkin");
			GameMaster.instance.AddNewCharacterToList("character_reindeer");
			OnPage(game);
			Focus(game, Index("character_pumpkin").ToString());
			// Picking logs an analytics event and returns to the menu with the chosen character.
			string picked = game.Do("tap \"Pick Button\"\nframes 20\nstate");
			Assert.Contains("Analytics: Pick Character Picked=character_pumpkin", picked);
			Assert.Contains("status=MainMenu", picked);
			Assert.Contains("character=character_pumpkin", picked);
			Assert.False(Game.Obj("UI/Character Page").activeSelf);
			Assert.Equal("character_pumpkin", Game.Obj("Player").GetComponentInChildren<PlayerBlinkController>().name);
			Assert.Equal("music_halloween", BackgroundMusicController.instance.GetAudioSource().clip.name);
			Assert.NotNull(GameObject.Find("halloween_Tree(Clone)"));

			game.Do("tap \"Character Button\"\nframes 20");
			// One slot per character plus the dice slot.
			Assert.Equal(Scenes.CharacterNames.Length + 1, Slots.childCount);
			Focus(game, Index("character_reindeer").ToString());
			game.Do("tap \"Pick Button\"\nframes 20");
			Assert.Equal("music_xmas", BackgroundMusicController.instance.GetAudioSource().clip.name);

			game.Do("tap \"Character Button\"\nframes 20");
			Focus(game, "dice");
			// The dice picks Random: the model in use becomes another owned character, not the
			// reindeer used before.
			Assert.Contains("character=Random", game.Do("tap \"Pick Button\"\nframes 20\nstate"));
			Assert.NotEqual("character_reindeer", GameMaster.instance.CurrentCharacterInUsed);
			Assert.Contains(GameMaster.instance.CurrentCharacterInUsed, GameMaster.instance.ownedCharacter);

			game.Do("tap \"Character Button\"\nframes 20");
			Focus(game, Index("character_pumpkin").ToString());
			string inUse = GameMaster.instance.CurrentCharacterInUsed;
			// Leaving by the back button after focusing keeps the model in use, and the stored
			// choice stays Random.
			Assert.Contains("status=MainMenu", game.Do("tap \"Character Back Button\"\nframes 20\nstate"));
			Assert.False(Game.Obj("UI/Character Page").activeSelf);
			Assert.Equal(inUse, GameMaster.instance.CurrentCharacterInUsed);
			Assert.Equal("Random", GameMaster.instance.CurrentCharacter);
		}
	}
}
