using UnityEngine;

/// <summary>
/// Keeps one platform generator alive across scenes.
/// </summary>
public class AllRandomPlatformSingleton : MonoBehaviour {
	/*
	Keeps a single platform generator across scenes
	When another instance starts, the existing generator is reset and the new instance is destroyed
	*/
	
		public static AllRandomPlatformSingleton instance
	{
		get;
		private set;
	}

	public GameObject allPlatformPrefab;
	private static PlatformGenerator platformGenerator;
	private static GameObject platformGeneratorObject;
	
	void Start () {
		// A later copy hands its work to the surviving generator: it resets that generator and
		// then removes itself.
		if (instance != null)
		{
			platformGenerator.ResetGame();
			Destroy(this.gameObject);
		}
		else 
		{
			instance = this;
			// The generator is a child of this object, so it survives scene loads with it.
			DontDestroyOnLoad(this.gameObject);
			GameObject newInstantiatePlatform = (GameObject) Instantiate(allPlatformPrefab);
			newInstantiatePlatform.transform.parent = this.transform;
			// The prefab must contain a child named exactly "Platform Generator" that carries a
			// PlatformGenerator component.
			platformGeneratorObject = newInstantiatePlatform.transform.FindChild("Platform Generator").gameObject;
			platformGenerator = platformGeneratorObject.GetComponent<PlatformGenerator>();
			platformGenerator.ResetGame();
		}
	}

	void Update () {
	}

}
