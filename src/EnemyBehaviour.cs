/*
 * Runs a collectible that walks sideways along platforms, reverses at walls and speeds up or slows
 * down on treadmills. If it is not touched in time, it fades out. Touching the player starts a
 * flight to the coin collect point that adds one coin and removes parentToDestroy. A lifetime
 * countdown removes it in any case, and all timers stop while the game is paused.
 */
using UnityEngine;

public class EnemyBehaviour : MonoBehaviour {

	public Transform enemyPivotPoint;

	public AudioSource my_Audio;
	public AudioClip coin_AudioClip;

	public Animation star_Animation;

	private bool directionIsLeft = false;

	private float movementSpeed = 4f; 
	public float autoSelfDestroyTimer = 20f; 

	private float movementSpeed_Normal = 4f;
	private float movementSpeed_Fast = 8f;
	private float movementSpeed_Slow = 1f;

	public bool collected = false;
	private float CollectSpeed = 0.01f;
	private float disappearTimer = 10f;
	private float collectDisappearTimer = 2f;

	public GameObject parentToDestroy;
	public EnemyCollisionTriggerBottom collisionTrigger;
	private GameObject collectPoint; 
	private bool starTimeOut = false;

	private bool inTreadmill = false;

	private float preventCollisionTimer = 0f;


	// Use this for initialization
	void Start () {

		// Each instance rolls its own speeds; movementSpeed stays 4 until the first platform
		// contact.
		movementSpeed_Normal = Random.Range(3f,5f);
		movementSpeed_Fast = Random.Range(7f,9f);
		movementSpeed_Slow = Random.Range(0.5f,2.5f);

		collectPoint = GameObject.FindGameObjectWithTag("Coin Collect Point");

	
	}
	
	// Update is called once per frame
	void Update () {

		if(GameMaster.instance.PauseGame)
		{
			return;
		}

		SelfDestroy();

		// After ten seconds of uncollected movement, the fade starts once: the lifetime drops to
		// three seconds and the disappear clip plays. From then on the object only waits for
		// SelfDestroy.
		if(disappearTimer <= 0 && !collected)
		{
			if(!starTimeOut)
			{
				starTimeOut = true;
				autoSelfDestroyTimer = 3;
				star_Animation.Play("Star_Dissappear");
			}

			return;
		}

		if(collected)
		{
			collectCoin();
		}else{
			enemyMoveSide();

			PreventChangeDirection();

			disappearTimer -= Time.deltaTime;
		}
	}

	void enemyMoveSide()
	{
		if(!directionIsLeft)
		{
			enemyPivotPoint.Translate(Vector3.right * movementSpeed*Time.deltaTime);
		}else{
			enemyPivotPoint.Translate(Vector3.left * movementSpeed*Time.deltaTime);
		}
	}

	void OnCollisionEnter(Collision col)
	{
		if(col.gameObject.tag == "Wall")
		{
		}else if(col.gameObject.tag == "Platform")
		{

			if(col.gameObject.name == "platform_treadmill_C" || col.gameObject.name == "platform_treadmill_L" || col.gameObject.name == "platform_treadmill_R")
			{
				inTreadmill = true;
				bool isTurned = false;
				bool isMirrored = false;

				// A y rotation strictly between 90 and 270 degrees counts as turned around.
				if(col.gameObject.transform.eulerAngles.y > 90f)
				{
					if(col.gameObject.transform.eulerAngles.y < 270f)
					{
						isTurned = true;
					}
				}

				if(col.gameObject.transform.lossyScale.x < 0)
				{
					isMirrored = true;
				}

				// Turning and mirroring cancel out, so with both or neither the belt counts as
				// unflipped: moving left is fast and moving right is slow. A single flip swaps the
				// two.
				if(isTurned == isMirrored)
				{
					if(directionIsLeft)
					{
						movementSpeed = movementSpeed_Fast;
					}else{
						movementSpeed = movementSpeed_Slow;
					}
				}else{
					if(directionIsLeft)
					{
						movementSpeed = movementSpeed_Slow;
					}else{
						movementSpeed = movementSpeed_Fast;
					}
				}


			}else{
				movementSpeed = movementSpeed_Normal;
			}


		}
	}

	void OnTriggerEnter(Collider other)
	{

		if(other.gameObject.name == "PlayerCollider" && !collected)
		{
			if(GameMaster.instance.GameStatus == GameMaster.GamePlayStatus.GameOver)
			{
				return;
			}

			my_Audio.PlayOneShot(coin_AudioClip);

			collected = true;
			// Gravity is turned off so the lerp in collectCoin can carry the object to the collect
			// point without it falling.
			GetComponent<Rigidbody>().useGravity = false;
			CollectSpeed = 0.01f;

			collisionTrigger.Collected();

		}else if(other.gameObject.name == "Coin Collect Point")
		{
			CoinController.instance.AddCoin(1);

			Destroy(parentToDestroy);
		}

	}

	public void collectCoin()
	{
		// CollectSpeed starts at 0.01 and rises by 1 per second, so each frame closes a growing
		// share of the remaining gap. Near one second the fraction reaches 1 and the object sits
		// on the point.
		transform.position = Vector3.Lerp(transform.position,collectPoint.transform.position,CollectSpeed);
		CollectSpeed += 1 * Time.deltaTime;

		collectDisappearTimer -= Time.deltaTime;

		if(collectDisappearTimer <= 0)
		{
			CoinController.instance.AddCoin(1);

			Destroy(parentToDestroy);
		}

	}

	public void ChangeDirection()
	{
		if(preventCollisionTimer > 0)
			return; 

		if(inTreadmill)
		{
			// On a treadmill, reversing switches between moving with and against the belt, so fast
			// and slow trade places. A normal speed is left as is.
			if(movementSpeed == movementSpeed_Fast)
			{
				movementSpeed = movementSpeed_Slow;
			}else if(movementSpeed == movementSpeed_Slow)
			{
				movementSpeed = movementSpeed_Fast;
			}
		}


		directionIsLeft = !directionIsLeft;
		// Wall trigger and wall collision can both call this for one hit, and the 0.1 second
		// lockout keeps that from reversing twice.
		preventCollisionTimer = 0.1f;
	}

	void PreventChangeDirection()
	{
		if(preventCollisionTimer > 0)
		{
			preventCollisionTimer -= Time.deltaTime;
		}
	}

	void SelfDestroy()
	{
		autoSelfDestroyTimer -= Time.deltaTime;
		if(autoSelfDestroyTimer <= 0)
		{
			Destroy(parentToDestroy);
		}
	}
}
