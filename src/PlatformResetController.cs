/*
 * On each enable, rolls the percent chance and, on success, resets the present on one random
 * listed platform while setting all others to normal; Awake deactivates the object at load.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlatformResetController : MonoBehaviour
{
	public List<GameObject> presentToRandom;
	public int presentSpawnChance; //1 to 100 percent

	void Awake()
	{
		gameObject.SetActive (false);
	}

	void Start ()
	{
	}
	
	void OnEnable()
	{
		RandomPresent ();
	}

	void RandomPresent()
	{
		if (presentToRandom.Count == 0) {
			return;			
		}

		bool _rollPresent = false;
		int _randomIndex = -1;

		// The int overload excludes 100, so a chance of 30 succeeds on 30 of the 100 values.
		if (Random.Range (0, 100) < presentSpawnChance) {
			_rollPresent = true;
		}

		if (_rollPresent) {
			_randomIndex = Random.Range (0, presentToRandom.Count);
		}

		for (int i = 0; i < presentToRandom.Count; i++) {
			// Without a roll the index stays -1, so every platform becomes normal.
			if (i != _randomIndex) {
				presentToRandom [i].GetComponent<PlatformPresentController>().SetToNormalPlatform();
			} else {
				presentToRandom [i].GetComponent<PlatformPresentController>().ResetPresent();
			}
		}
	}
}
