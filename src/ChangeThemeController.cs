/*
 * Switches the scene's look to match the selected character. It maps the character's prefab name
 * to a Theme, picks a music track and a ThemeMaterial, then recolours the shared materials, swaps
 * the background material and tutorial overlay, and rebuilds the background decorations.
 * ChangeTheme() is hooked to GameMaster.CharacterChangedEvent in Awake and also runs once in
 * Start, but it only acts outside gameplay and when the mapped theme differs from currentTheme.
 * Applying a ThemeMaterial records currentMat, which ChangeFog reads later, so a theme must be
 * applied before fog is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChangeThemeController : MonoBehaviour {
    /// <summary>
    /// Set in Awake, so if several instances exist, the last one to wake is the one reachable here.
    /// </summary>
    public static ChangeThemeController instance;

    /// <summary>
    /// Its material is replaced by the active theme's background_Material.
    /// </summary>
    public MeshRenderer background_Image;

    /// <summary>
    /// Prefabs cloned by SetBackgroundObject. The exceptions are rainbow_ParticleStar, starfall and
    /// xmas_Snow: the referenced objects themselves are switched on and off with SetActive.
    /// </summary>
    public GameObject cloud, root, big_Rock, small_Stone;
    public GameObject mario_Pipe, mario_Floating_Wall, mario_SideWall;
    public GameObject rainbow_BlinkStar, rainbow_ParticleStar, rainbow_Stone;
    public GameObject squirrel_Nut;
    public GameObject pacman_Ghost;
    public GameObject rabbit_Carrot;
    public GameObject pug_Bone;
    public GameObject starfall;
    public GameObject panda_Rock;
    public GameObject halloween_Pumpkin, halloween_Tree, halloween_Lantern;
    public GameObject xmas_Present, xmas_Wand, xmas_Tree, xmas_Snow;
    public GameObject tutorial_Black, tutorial_White;

    /// <summary>
    /// Clones created by SetBackgroundObject, kept so that DestroyAll can remove the previous
    /// theme's decorations.
    /// </summary>
    private GameObject cloud_Object, root_Object, big_Rock_Object, small_Stone_Object;
    private GameObject mario_Pipe_Object, mario_Floating_Wall_Object, mario_SideWall_Object;
    private GameObject rainbow_BlinkStar_Object, rainbow_ParticleStar_Object, rainbow_Stone_Object;
    private GameObject squirrel_Nut_Object;
    private GameObject pacman_Ghost_Object;
    private GameObject rabbit_Carrot_Object;
    private GameObject pug_Bone_Object;
    private GameObject starfall_Object;
    private GameObject panda_Rock_Object;
    private GameObject halloween_Pumpkin_Object, halloween_Tree_Object, halloween_Lantern_Object;
    private GameObject xmas_Present_Object, xmas_Wand_Object, xmas_Tree_Object, xmas_Snow_Object;
    private GameObject tutorial_Black_Object, tutorial_White_Object;


    /// <summary>
    /// One settings block per theme, chosen by the switch in ChangeTheme(Theme).
    /// </summary>
    public ThemeMaterial normal;
    public ThemeMaterial ironMan;
    public ThemeMaterial pacMan;
    public ThemeMaterial mario;
    public ThemeMaterial rainbow;
    public ThemeMaterial squirrel;
    public ThemeMaterial rabbit;
    public ThemeMaterial pug;
    public ThemeMaterial panda;
    public ThemeMaterial halloween;
    public ThemeMaterial xmas;

    /// <summary>
    /// currentTheme starts as Nil and the name mapping never yields Nil, so the first ChangeTheme()
    /// call always passes the inequality check and applies a theme.
    /// </summary>
    Theme currentTheme = Theme.Nil, themeToChange;
    /// <summary>
    /// Defaults to Weather.Normal, the first enum value, until ChangeFog(Weather) is called.
    /// </summary>
    Weather currentWeather;
    /// <summary>
    /// Null until a ThemeMaterial is applied; ChangeFog dereferences it.
    /// </summary>
    ThemeMaterial currentMat;

    void Awake()
    {
        instance = this;
        // Paired with the unsubscribe in OnDestroy, so the static event does not keep calling into
        // a destroyed controller.
        GameMaster.CharacterChangedEvent += ChangeTheme;
    }

    void Start () {
        // Applies the initial theme even if the character-changed event never fires.
        ChangeTheme();
    }
	
	void Update () {

	}

    void OnDestroy()
    {
        GameMaster.CharacterChangedEvent -= ChangeTheme;
    }


    public void ChangeTheme()
    {
        // Character changes during InGame are ignored, so the theme stays as it was until a call
        // arrives outside gameplay.
        if (GameMaster.instance.GameStatus == GameMaster.GamePlayStatus.InGame) return;

        string prefabName;

        // A negative StartingCharacter means the name comes from CurrentCharacterInUsed; otherwise
        // it indexes allCharacter. For example, StartingCharacter 2 uses allCharacter[2].name.
        if (GameMaster.instance.StartingCharacter < 0)
        {
            prefabName = GameMaster.instance.CurrentCharacterInUsed;
        }
        else
        {
            prefabName = GameMaster.instance.allCharacter[GameMaster.instance.StartingCharacter].name;
        }

        // Any name not listed falls to default and becomes Normal; for example "character_ghost"
        // becomes Halloween, and an unknown name becomes Normal. Theme.other and Theme.Nil are
        // never produced here.
        switch (prefabName)
        {
            default :
                themeToChange = Theme.Normal;
                break;
            case "character_IronMan":
                themeToChange = Theme.Irong_Man;
                break;
            case "character_pacMan":
                themeToChange = Theme.Pacman;
                break;
            case "character_cubebro":
            case "character_gong":
            case "character_xi":
            case "character_fa":
            case "character_cai":
                themeToChange = Theme.Mario;
                break;
            case "character_unicorn":
                themeToChange = Theme.Rainbow;
                break;
            case "character_squirrel":
                themeToChange = Theme.Squirrel;
                break;
            case "character_rabbit_02":
                themeToChange = Theme.Rabbit;
                break;
            case "character_pug":
                themeToChange = Theme.Pug;
                break;
            case "character_panda":
                themeToChange = Theme.Panda;
                break;
            case "character_vampire":
            case "character_pumpkin":
            case "character_ghost":
                themeToChange = Theme.Halloween;
                break;
            case "character_xmastree":
            case "character_present":
            case "character_gingerbreadMan":
            case "character_nutcracker":
            case "character_polarBear":
            case "character_snowman":
            case "character_rabbit_xmas":
            case "character_reindeer":
            case "character_santaClaus":
                themeToChange = Theme.Xmas;
                break;
        }

        // Skipping an unchanged theme avoids restarting the music and destroying and re-creating
        // every decoration.
        if (currentTheme != themeToChange)
        {
            ChangeTheme(themeToChange);


        }
    }

    /// <summary>
    /// currentTheme is set first, even for Theme.other and Theme.Nil, which match no case; for
    /// those two, nothing else changes. Halloween and Xmas get their own music tracks, and every
    /// other theme uses "normal".
    /// </summary>
    public void ChangeTheme(Theme theme)
    {
        currentTheme = theme;
        switch (theme)
        {
            case Theme.Irong_Man:
                BackgroundMusicController.instance.ChangeMusic("normal");
                ChangeTheme(ironMan);
                break;
            case Theme.Normal:
                BackgroundMusicController.instance.ChangeMusic("normal");
                ChangeTheme(normal);
                break;
            case Theme.Pacman:
                BackgroundMusicController.instance.ChangeMusic("normal");
                ChangeTheme(pacMan);
                break;
            case Theme.Mario:
                BackgroundMusicController.instance.ChangeMusic("normal");
                ChangeTheme(mario);
                break;
            case Theme.Rainbow:
                BackgroundMusicController.instance.ChangeMusic("normal");
                ChangeTheme(rainbow);
                break;
            case Theme.Squirrel:
                BackgroundMusicController.instance.ChangeMusic("normal");
                ChangeTheme(squirrel);
                break;
            case Theme.Rabbit:
                BackgroundMusicController.instance.ChangeMusic("normal");
                ChangeTheme(rabbit);
                break;
            case Theme.Pug:
                BackgroundMusicController.instance.ChangeMusic("normal");
                ChangeTheme(pug);
                break;
            case Theme.Panda:
                BackgroundMusicController.instance.ChangeMusic("normal");
                ChangeTheme(panda);
                break;
            case Theme.Halloween:
                BackgroundMusicController.instance.ChangeMusic("halloween");
                ChangeTheme(halloween);
                break;
            case Theme.Xmas:
                BackgroundMusicController.instance.ChangeMusic("xmas");
                ChangeTheme(xmas);
                break;
        }
    }

    /// <summary>
    /// Toggles between the Iron Man and normal materials through the ThemeMaterial overload, so
    /// neither the music change nor the GameStatus check runs; currentTheme is updated only after
    /// the visuals are applied.
    /// </summary>
    public void ChangeThemeTest()
    {
        
        if (currentTheme == Theme.Irong_Man)
        {
            ChangeTheme(normal);
            currentTheme = Theme.Normal;
        }
        else
        {
            ChangeTheme(ironMan);
            currentTheme = Theme.Irong_Man;
        }
    }

    /// <summary>
    /// Stores the weather, then applies that weather's fog from currentMat; calling this before any
    /// theme is applied leaves currentMat null.
    /// </summary>
    public void ChangeFog(Weather weather)
    {
        currentWeather = weather;
        ChangeFog();
    }

    /// <summary>
    /// A shared Material together with the colour that a theme writes into it.
    /// </summary>
    [System.Serializable]
    public class MaterialVariable
    {
        public string name;
        public Material material;
        public Color color;
    }

    /// <summary>
    /// Start and end distances written to RenderSettings.fogStartDistance and fogEndDistance.
    /// </summary>
    [System.Serializable]
    public class FogSetting
    {
        public Color fog_color;
        public float range_Start;
        public float range_End;
    }

    /// <summary>
    /// Everything one theme changes: material colour lists, two fog presets, decoration flags,
    /// tutorial colour and background material.
    /// </summary>
    [System.Serializable]
    public class ThemeMaterial
    {
        public List<MaterialVariable> normalPlatform;
        public List<MaterialVariable> springPlatform;
        public List<MaterialVariable> steelPlatform;
        public List<MaterialVariable> TreadmillPlatform;
        public List<MaterialVariable> TriggerPlatform;

        public List<MaterialVariable> backgroundBigRock;
        public List<MaterialVariable> backgroundSmallRock;

        public List<MaterialVariable> others;

        public FogSetting fog_Normal;
        public FogSetting fog_Rain;

        public BackgroundObject backgroundObject;

        public Tutorial tutorial_Color;

        public Material background_Material;

    }

    /// <summary>
    /// Flags read by SetBackgroundObject; each true flag creates or activates the matching
    /// decoration.
    /// </summary>
    [System.Serializable]
    public struct BackgroundObject
    {
        public bool cloud;
        public bool root, big_Rock, small_Stone;
        public bool mario_Pipe, mario_Floating_Wall, mario_SideWall;
        public bool rainbow_BlinkStar, rainbow_ParticleStar, rainbow_Stone;
        public bool squirrel_Nut;
        public bool pacman_Ghost;
        public bool rabbit_Carrot;
        public bool pug_Bone;
        public bool starfall;
        public bool panda_Rock;
        public bool halloween_Pumpkin, halloween_Tree, halloween_Lantern;
        public bool xmas_Present, xmas_Wand, xmas_Tree, xmas_Snow;
    }

    public enum Weather {Normal, Rain}
    /// <summary>
    /// Nil is the starting value of currentTheme and is never returned by the name mapping.
    /// </summary>
    public enum Theme { Normal, Irong_Man, Pacman, Mario, other, Rainbow, Squirrel, Rabbit, Pug, Panda, Halloween, Xmas, Nil }
    public enum Tutorial { Black, White }

    /// <summary>
    /// Applies a theme's visuals in a fixed order: material colours, background image, tutorial
    /// overlay, currentMat, then the decorations. Fog is not refreshed here; it changes only
    /// through ChangeFog(Weather).
    /// </summary>
    void ChangeTheme(ThemeMaterial mat)
    {



        // Each entry writes its colour into its Material object, so every renderer sharing that
        // material changes colour; an entry with no material assigned throws here.
        for (int n = 0; n < mat.normalPlatform.Count; n++)
        {
            mat.normalPlatform[n].material.color = mat.normalPlatform[n].color;
        }

        for (int n = 0; n < mat.springPlatform.Count; n++)
        {
            mat.springPlatform[n].material.color = mat.springPlatform[n].color;
        }

        for (int n = 0; n < mat.steelPlatform.Count; n++)
        {
            mat.steelPlatform[n].material.color = mat.steelPlatform[n].color;
        }

        for (int n = 0; n < mat.TreadmillPlatform.Count; n++)
        {
            mat.TreadmillPlatform[n].material.color = mat.TreadmillPlatform[n].color;
        }

        for (int n = 0; n < mat.TriggerPlatform.Count; n++)
        {
            mat.TriggerPlatform[n].material.color = mat.TriggerPlatform[n].color;
        }

        for (int n = 0; n < mat.backgroundBigRock.Count; n++)
        {
            mat.backgroundBigRock[n].material.color = mat.backgroundBigRock[n].color;
        }

        for (int n = 0; n < mat.backgroundSmallRock.Count; n++)
        {
            mat.backgroundSmallRock[n].material.color = mat.backgroundSmallRock[n].color;
        }

        for (int n = 0; n < mat.others.Count; n++)
        {
            mat.others[n].material.color = mat.others[n].color;
        }

        background_Image.material = mat.background_Material;
        SetTutorial(mat.tutorial_Color);

        // Recorded so that a later ChangeFog call uses this theme's fog presets.
        currentMat = mat;

        // Must run before SetBackgroundObject, which overwrites the *_Object fields; otherwise the
        // old clones would lose their references and stay in the scene.
        DestroyAll();
        SetBackgroundObject(mat);

    }

    /// <summary>
    /// Copies the preset for currentWeather into RenderSettings.
    /// </summary>
    void ChangeFog()
    {
        switch(currentWeather)
        {
            case Weather.Normal :
                RenderSettings.fogColor = currentMat.fog_Normal.fog_color;
                RenderSettings.fogStartDistance = currentMat.fog_Normal.range_Start;
                RenderSettings.fogEndDistance = currentMat.fog_Normal.range_End;
                break;

            case Weather.Rain:
                // Only the rain branch logs.
                Debug.Log("rain");
                RenderSettings.fogColor = currentMat.fog_Rain.fog_color;
                RenderSettings.fogStartDistance = currentMat.fog_Rain.range_Start;
                RenderSettings.fogEndDistance = currentMat.fog_Rain.range_End;
                break;
        }
    }

    /// <summary>
    /// Leaves exactly one of the two tutorial objects active.
    /// </summary>
    void SetTutorial(Tutorial col)
    {
        if(col == Tutorial.Black)
        {
            tutorial_Black.SetActive(true);
            tutorial_White.SetActive(false);
        }
        else
        {
            tutorial_White.SetActive(true);
            tutorial_Black.SetActive(false);
        }
    }

    public void DestroyUnused()
    {
    }

    /// <summary>
    /// Destroys each tracked clone that is not already null and deactivates the three toggled
    /// objects. The fields are not cleared; Unity's overloaded == makes a destroyed object compare
    /// equal to null, so a second call skips them.
    /// </summary>
    public void DestroyAll()
    {
        if (cloud_Object != null) Destroy(cloud_Object);
        if (root_Object != null) Destroy(root_Object);
        if (big_Rock_Object != null) Destroy(big_Rock_Object);
        if (small_Stone_Object != null) Destroy(small_Stone_Object);

        if (mario_Pipe_Object != null) Destroy(mario_Pipe_Object);
        if (mario_Floating_Wall_Object != null) Destroy(mario_Floating_Wall_Object);
        if (mario_SideWall_Object != null) Destroy(mario_SideWall_Object);

        if (rainbow_BlinkStar_Object != null) Destroy(rainbow_BlinkStar_Object);
        // Deactivated rather than destroyed, because SetBackgroundObject reactivates this same
        // object instead of cloning it.
        rainbow_ParticleStar.SetActive(false);
        if (rainbow_Stone_Object != null) Destroy(rainbow_Stone_Object);

        if (squirrel_Nut_Object != null) Destroy(squirrel_Nut_Object);

        if (pacman_Ghost_Object != null) Destroy(pacman_Ghost_Object);

        if (rabbit_Carrot_Object != null) Destroy(rabbit_Carrot_Object);

        if (pug_Bone_Object != null) Destroy(pug_Bone_Object);

        // Same handling as rainbow_ParticleStar: switched off here, switched back on by
        // SetBackgroundObject when the flag is set.
        starfall.SetActive(false);

        if (panda_Rock_Object != null) Destroy(panda_Rock_Object);

        if (halloween_Tree_Object != null) Destroy(halloween_Tree_Object);
        if (halloween_Lantern_Object != null) Destroy(halloween_Lantern_Object);
        if (xmas_Tree_Object != null) Destroy(xmas_Tree_Object);
        if (halloween_Pumpkin_Object != null) Destroy(halloween_Pumpkin_Object);

        // xmas_Snow is also reused across themes, so it is switched off rather than destroyed.
        xmas_Snow.SetActive(false);
        if (xmas_Wand_Object != null) Destroy(xmas_Wand_Object);
        if (xmas_Present_Object != null) Destroy(xmas_Present_Object);

    }

    /// <summary>
    /// Each set flag clones its prefab with Instantiate at the prefab's own position and rotation,
    /// storing the clone so DestroyAll can remove it later.
    /// </summary>
    void SetBackgroundObject(ThemeMaterial mat)
    {
        if (mat.backgroundObject.cloud) cloud_Object = Instantiate(cloud) as GameObject;
        if (mat.backgroundObject.root) root_Object = Instantiate(root) as GameObject;
        if (mat.backgroundObject.big_Rock) big_Rock_Object = Instantiate(big_Rock) as GameObject;
        if (mat.backgroundObject.small_Stone) small_Stone_Object = Instantiate(small_Stone) as GameObject;
        if (mat.backgroundObject.mario_Pipe) mario_Pipe_Object = Instantiate(mario_Pipe) as GameObject;
        if (mat.backgroundObject.mario_Floating_Wall) mario_Floating_Wall_Object = Instantiate(mario_Floating_Wall) as GameObject;
        if (mat.backgroundObject.mario_SideWall) mario_SideWall_Object = Instantiate(mario_SideWall) as GameObject;
        if (mat.backgroundObject.rainbow_BlinkStar) rainbow_BlinkStar_Object = Instantiate(rainbow_BlinkStar) as GameObject;
        if (mat.backgroundObject.rainbow_ParticleStar) rainbow_ParticleStar.SetActive(true);
        if (mat.backgroundObject.rainbow_Stone) rainbow_Stone_Object = Instantiate(rainbow_Stone) as GameObject;
        if (mat.backgroundObject.squirrel_Nut) squirrel_Nut_Object = Instantiate(squirrel_Nut) as GameObject;
        if (mat.backgroundObject.pacman_Ghost) pacman_Ghost_Object = Instantiate(pacman_Ghost) as GameObject;
        if (mat.backgroundObject.rabbit_Carrot) rabbit_Carrot_Object = Instantiate(rabbit_Carrot) as GameObject;
        if (mat.backgroundObject.pug_Bone) pug_Bone_Object = Instantiate(pug_Bone) as GameObject;
        if (mat.backgroundObject.starfall) starfall.SetActive(true);
        if (mat.backgroundObject.panda_Rock) panda_Rock_Object = Instantiate(panda_Rock) as GameObject;
        if (mat.backgroundObject.halloween_Tree) halloween_Tree_Object = Instantiate(halloween_Tree) as GameObject;
        if (mat.backgroundObject.halloween_Lantern) halloween_Lantern_Object = Instantiate(halloween_Lantern) as GameObject;
        if (mat.backgroundObject.xmas_Tree) xmas_Tree_Object = Instantiate(xmas_Tree) as GameObject;

        // When the quality level index is 7, the pumpkin, snow, wand and present are skipped, so
        // those themes appear without them at that level.
        if (QualitySettings.GetQualityLevel() == 7) return;

        if (mat.backgroundObject.halloween_Pumpkin) halloween_Pumpkin_Object = Instantiate(halloween_Pumpkin) as GameObject;
        if (mat.backgroundObject.xmas_Snow) xmas_Snow.SetActive(true);
        if (mat.backgroundObject.xmas_Wand) xmas_Wand_Object = Instantiate(xmas_Wand) as GameObject;
        if (mat.backgroundObject.xmas_Present) xmas_Present_Object = Instantiate(xmas_Present) as GameObject;
    }
}
