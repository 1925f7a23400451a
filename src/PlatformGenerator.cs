/*
 * Keeps pools of platform objects sorted by tier and stacks active platforms up the y axis, each
 * one starting at the previous one's End Point. ResetGame must run first: it numbers the tiers,
 * resets the spawn chances, returns every active platform to its pool and lays five new ones. Each
 * time a platform's collider enters this object's trigger, that platform goes back to its pool,
 * the unlocked tiers and chances are recomputed from the current score, and one new platform is
 * added on top. The object survives scene loads; during play it is parented to the Move Up Pivot,
 * and it is detached on game over.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlatformGenerator : MonoBehaviour {
	/// <summary>
	/// One tier of platforms. ResetGame sets level to the tier's list index. currentChance is a
	/// percentage recomputed from the score.
	/// </summary>
	[System.Serializable]
	public class AllPlatform
	{
		public string name;

		[HideInInspector]
		public int level;

		public int unlockScore;

		public int startingChance;
		[HideInInspector]
		public float currentChance;

		public int maxChance;

		public List<GameObject> platform = new List<GameObject>();
	}

	public List<AllPlatform> allLevel;

	/// <summary>
	/// The world y for the next platform. It starts at 12 and is then taken from each placed
	/// platform's End Point child.
	/// </summary>
	float nextPlatformPosY = 12;

	public List<GameObject> idlePlatform = new List<GameObject>();
	public List<GameObject> usingPlatform = new List<GameObject>();

	/// <summary>
	/// Tiers 0 to nextUnlockLevel - 1 can be picked. ResetGame sets this to 1, so only tier 0 is
	/// open at first.
	/// </summary>
	int nextUnlockLevel = 1;

	/// <summary>
	/// Records an active platform with its tier, so that recycling can return it to the right pool.
	/// </summary>
	public class UsedPlatform
	{
		public GameObject platform;
		public int level;
	}

	List<UsedPlatform> allUsedPlatform = new List<UsedPlatform>();

	// Use this for initialization
	void Start () {
		DontDestroyOnLoad(gameObject);
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void AddRandomPlatform()
	{
		int randomLevel = RandomLevel();

		// The chosen platform leaves its pool, so it cannot be placed again while it is active.
		int randomPlatform = Random.Range(0, allLevel[randomLevel].platform.Count);

		GameObject platform = allLevel[randomLevel].platform[randomPlatform];
		allLevel[randomLevel].platform.RemoveAt(randomPlatform);

		Debug.Log("New Platform : " + platform.name);


		//keep track usedPlatform
		UsedPlatform usedPlatformTemp = new UsedPlatform();
		usedPlatformTemp.platform = platform;
		usedPlatformTemp.level = allLevel[randomLevel].level;
		allUsedPlatform.Add(usedPlatformTemp);

		platform.transform.position = new Vector3(0, nextPlatformPosY, 0);
		platform.transform.eulerAngles = new Vector3(0, 0, 0);

		// Half the time, the platform is mirrored on x.
		if(Random.Range(0, 2) == 0)
		{
			platform.transform.localScale = new Vector3(1, 1, 1);	
		}
		else
		{
			platform.transform.localScale = new Vector3(-1, 1, 1);	
		}

		// The platform needs a child named End Point, whose world y becomes the next platform's
		// position.
		platform.SetActive(true);

		//update next platform position
		nextPlatformPosY = platform.transform.FindChild("End Point").position.y;
	}

	int RandomLevel()
	{
		// Walks from the highest unlocked tier down. Each non-empty tier gets a roll from 0 to 99
		// and is taken if the roll is below its currentChance. For example, a tier at 30 is taken
		// on rolls 0–29; otherwise the next lower tier is tried.
		for(int i = (nextUnlockLevel - 1); i >= 0; i--)
		{
			if(allLevel[i].platform.Count > 0)
			{
				int chance = Random.Range(0, 100);

				if(chance < allLevel[i].currentChance)
				{
					return i;
				}
			}
		}
		// Tier 0 is the fallback whenever no tier wins its roll.
		return 0;
	}

	void CheckUnlockNewLevel()
	{
		// At most one new tier unlocks per call, and only once the score reaches that tier's
		// unlockScore.
		if(allLevel.Count > nextUnlockLevel)
		{
			int currentScore = GameMaster.instance.CurrentScore;

			if(currentScore >= allLevel[nextUnlockLevel].unlockScore)
			{
				nextUnlockLevel++;
			}
		}
	}

	void CalculatePlatformSpawnChance()
	{
		int currentScore = GameMaster.instance.CurrentScore;

		for(int i = 0; i < allLevel.Count; i++)
		{
			if(allLevel[i].unlockScore <= currentScore)
			{
				int scoreDiff = currentScore - allLevel[i].unlockScore;
				// Integer division adds 1 percent for every full 5 points above the tier's unlock
				// score. For example, with startingChance 20, unlockScore 10 and score 37: 27 / 5
				// = 5, giving 25, capped at maxChance.
				scoreDiff = scoreDiff / 5;

				allLevel[i].currentChance = allLevel[i].startingChance + scoreDiff;


				if(allLevel[i].currentChance > allLevel[i].maxChance)
				{
					allLevel[i].currentChance = allLevel[i].maxChance;
				}
			}
		}
	}
	
	void RecyclePlatform(GameObject recycleObj)
	{
		Debug.Log("RecyclePlatform : " + recycleObj.name);
		CheckUnlockNewLevel();
		CalculatePlatformSpawnChance();

		// Finds the record by object reference and returns the platform to the pool whose level
		// matches. The method returns straight after RemoveAt, so the loop never continues over
		// the changed list.
		for(int i = 0; i < allUsedPlatform.Count; i++)
		{
			if(allUsedPlatform[i].platform == recycleObj)
			{
				for(int j = 0; j < allLevel.Count; j++)
				{
					if(allLevel[j].level == allUsedPlatform[i].level)
					{
						allLevel[j].platform.Add(allUsedPlatform[i].platform);
						allUsedPlatform[i].platform.SetActive(false);
						allUsedPlatform.RemoveAt(i);

						// Each recycled platform is replaced at once, so the number of active
						// platforms stays the same.
						AddRandomPlatform();
						return;
					}
				}
			}
		}
	}

	public void ResetGame()
	{
		nextPlatformPosY = 12;
		nextUnlockLevel = 1;

		// As a child of the pivot, the generator moves with it. The position set next is in world
		// space.
		transform.parent = GameObject.FindGameObjectWithTag("Move Up Pivot").transform;
		transform.position = new Vector3(0, -11.05f, 0);


		GameMaster.GameOverEvent += GameIsOver;

		for(int i = 0; i < allLevel.Count; i++)
		{
			//level
			allLevel[i].level = i;

			//chance
			allLevel[i].currentChance = allLevel[i].startingChance;
		}

		// Returns every active platform to its pool. Each record's level matches a tier index
		// assigned just above, so every pass removes one record.
		while(allUsedPlatform.Count > 0)
		{
			for(int i = 0; i < allLevel.Count; i++)
			{
				if(allLevel[i].level == allUsedPlatform[0].level)
				{
					allLevel[i].platform.Add(allUsedPlatform[0].platform);
					allUsedPlatform[0].platform.SetActive(false);
					allUsedPlatform.RemoveAt(0);
					break;
				}
			}
		}


		//add initial platforms
		AddRandomPlatform();
		// With the call above, five platforms are laid from y = 12, each one placed on the
		// previous platform's End Point.
		AddRandomPlatform();
		AddRandomPlatform();
		AddRandomPlatform();
		AddRandomPlatform();
	}

	public void GameIsOver()
	{
		GameMaster.GameOverEvent -= GameIsOver;
		// Detaching stops the generator from following the pivot after the game ends.
		transform.parent = null;
	}
	
	public void OnDestroy()
	{
		Debug.Log("destroying platform generator");
		transform.parent = null;
	}

	void OnTriggerEnter(Collider col)
	{
		// The collider that enters belongs to a child of the platform's root. The parent is
		// recycled, since that root is the object held in allUsedPlatform.
		RecyclePlatform(col.transform.parent.gameObject);
	}

	void OnCollisionEnter(Collision col)
	{
		
	}
}
