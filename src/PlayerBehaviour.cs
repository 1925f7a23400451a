/*
 * Drives the player character: each frame it checks whether play has started and then, unless
 * paused, over or on the character page, reads touch or mouse input, moves the character sideways,
 * limits fall speed, and advances the charge, jump and sound timers. A press starts a charge that
 * raises jumpPower over time, and the release turns it into an upward impulse. OnCollisionEnter
 * ends the jump on landing and sets the walking speed, while trigger contacts handle presents and
 * the dead line that ends the game. Start spawns the character model, and ChangeCharacter later
 * swaps it.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerBehaviour : MonoBehaviour {

	/// <summary>
	/// Sideways speeds in units per second. Treadmills switch between Fast and Slow, and Jump adds
	/// movementSpeed_Jump on top of the current speed until landing.
	/// </summary>
	private const float movementSpeed_Normal = 4f;
	private const float movementSpeed_Fast = 8f;
	private const float movementSpeed_Slow = 1f;
	private const float movementSpeed_Jump = 3f;

	/// <summary>
	/// A charge starts at jumpPower_Min and grows by jumpPower_PerSec each second up to
	/// jumpPower_Max, so a full charge takes (39 - 26) / 13 = 1 second. A spring adds
	/// jumpPower_Spring after the cap, e.g. 39 + 10 = 49.
	/// </summary>
	private const float jumpPower_Max = 39f;
	private const float jumpPower_Min = 26f;
	private const float jumpPower_PerSec = 13f;
	private const float jumpPower_Spring = 10f;
	
	/// <summary>
	/// LimitDropSpeed clamps any fall faster than this vertical velocity.
	/// </summary>
	private const float dropSpeed_Max = -40f;
	
	
	public static PlayerBehaviour instance {get; private set;}

	public Transform playerPivotPoint;
	public Transform particlePos;
	public Transform direction_Left;
	public Transform direction_Right;

	public GameObject particleChargeEffect;
	public GameObject landingParticle;
	public GameObject pauseMenu;
	public GameObject pauseButton;
	public GameObject highScoreObject;
	public GameObject gameoverMenu;
	public GameObject characterButton;
	public GameObject characerPage;

	public Color chargingColor;

	public GameObject particlePrefab;
	public GameObject coinExplodePrefab;
	public AudioSource my_Audio;
	public AudioClip audio_PresentExplode;
	public AudioClip audio_GameOver;
	public AudioClip jump;
	public AudioClip audio_SpringJump;
	public AudioClip audio_SpringUp;
	public AudioClip audio_ChargeJump;
	public AudioClip audio_ChargeJumpLoop;
	public AudioClip audio_Step1;
	public AudioClip audio_Step2;

	public Transform moveUpPivot;
	public LayerMask layer_UI;

	public List<GameObject> allCharacter;
	public AudioSource backgroundMusic;

	public Animation TitleAnimation;
	
	
	/// <summary>
	/// Jump zeroes the velocity and the impulse only shows at the next physics step, so JumpingUp
	/// would otherwise see velocity.y of 0 and end the rise at once.
	/// </summary>
	private bool ignoreInitialJump = true;

	private bool directionIsLeft;
	/// <summary>
	/// isJumpingUp is true only while rising; isJumping stays true from the jump until a platform
	/// landing.
	/// </summary>
	private bool isJumpingUp;
	private bool isJumping;
	private bool onSpringPlatform;
	private bool chargingJump;

	private float movementSpeed = movementSpeed_Normal;
	private float particleTimer;
	private float stepSoundTimer = 0.3f;
	/// <summary>
	/// After a turn, further wall hits are ignored for 0.025 s so that one wall contact cannot flip
	/// the direction twice.
	/// </summary>
	private float preventCollisionTimer;
	
	
	private GameObject currentCharacter;
	private int currentCharacterNum;

	private Animation characterAnimation;
	private GameObject currentSpringPlatform;
	private bool inTreadmill;

	private bool mousePressOnce;
	/// <summary>
	/// Extra sideways speed while airborne, set by Jump and cleared on landing.
	/// </summary>
	private float jumpSpeed;
	private Rigidbody playerRigidbody;

	private bool gameIsStart;
	private bool gameIsPause;
	private Vector3 pauseVelocity;

	/// <summary>
	/// Counts jumps in this run; it is passed to UnlockXmasTree at game over.
	/// </summary>
	private int jumpCounter;

	private float jumpPower;

	// Use this for initialization
	void Start ()
	{
		PlayerPrefs.SetString("unlockable", string.Empty);
		
		instance = this;
		GameMaster.instance.GameIsOver = false;
		GameMaster.instance.GameIsStart = false;
		
		playerRigidbody = transform.GetComponent<Rigidbody>();
		
		backgroundMusic = BackgroundMusicController.instance.GetAudioSource();
		
		allCharacter = GameMaster.instance.AllCharacterList();
		
		string currentSelected = GameMaster.instance.CurrentCharacter;

		// For "Random", a random index into the owned list is replaced by the position of the same
		// name in allCharacter, e.g. owned index 2 becomes the matching allCharacter index.
		if(currentSelected == "Random")
		{
			List<string> randomList = GameMaster.instance.ownedCharacter;

			if(randomList.Count >= 1)
			{
				currentCharacterNum = Random.Range(0, randomList.Count);

				for(int i = 0; i < allCharacter.Count; i++)
				{
					if(allCharacter[i].name == randomList[currentCharacterNum])
					{
						currentCharacterNum = i;
						break;
					}
				}
			}
		}
		else
		{
			for(int i = 0; i < allCharacter.Count; i++)
			{
				if(allCharacter[i].name == currentSelected)
				{
					currentCharacterNum = i;
					break;
				}
			}
		}

		// A non-negative StartingCharacter overrides both the random and the named choice.
		if(GameMaster.instance.StartingCharacter >= 0)
		{
			currentCharacterNum = GameMaster.instance.StartingCharacter;

		}

		// The clone's name is reset to the prefab name so that later name comparisons in
		// ChangeCharacter and GetPresent match. Local y is set to -1 to place the model under this
		// object.
		GameObject go = MonoBehaviour.Instantiate(allCharacter[currentCharacterNum], new Vector3(0,1.3f,2), transform.rotation) as GameObject;
		go.transform.parent = this.transform;
		go.name = allCharacter[currentCharacterNum].name;
		go.transform.localPosition = new Vector3(go.transform.localPosition.x, -1f, go.transform.localPosition.z);
		currentCharacter = go;

		GameMaster.instance.CurrentCharacterInUsed = go.name;
		
		characterAnimation = go.GetComponent<Animation>();

		gameIsStart = false;

		// These are static events, so ResetGame removes both handlers again.
		GameMaster.GameRestartEvent += ResetGame;
		GameMaster.InCharacterPageEvent += ToCharacterPage;
	}

	// Update is called once per frame
	void Update ()
	{
		// This runs even while paused, and AndroidBackButton below runs in every state.
		ReadyToStartGame();
		
		if(!gameIsPause)
		{
			if(!GameMaster.instance.GameIsOver)
			{
				if(GameMaster.instance.GameStatus != GameMaster.GamePlayStatus.CharacterPage)
				{
					TouchController();
					
					MouseController();
					
					PlayerMoveSide();

					PlayerRotate();
					
					SlowMotionRecover();

					LimitDropSpeed();

					ParticleFunction();

					ChargingJump();

					PreventChangeDirection();

					JumpingUp();

					SteppingSound();

					Scoring.instance.ScoreCounting(transform.position.y);
				}
			}
		}

		AndroidBackButton();
	}

	
	
	private void SteppingSound()
	{
		// No footsteps while airborne.
		if(isJumping == true)
		{
			return;
		}
		
		if(GameMaster.instance.GameStatus != GameMaster.GamePlayStatus.GameOver)
		{
			stepSoundTimer -= Time.deltaTime;
		}

		// Every 0.3 s one of two step clips is picked at random. Landing sets the timer to 0, so a
		// step plays on the next grounded frame.
		if(stepSoundTimer <= 0)
		{
			stepSoundTimer = 0.3f;

			if(Random.Range(0, 2) == 0)
			{
				my_Audio.PlayOneShot(audio_Step1);
			}
			else
			{
				my_Audio.PlayOneShot(audio_Step2);
			}
		}
	}

	void OnCollisionEnter(Collision col)
	{
		if(GameMaster.instance.GameStatus == GameMaster.GamePlayStatus.GameOver)
			return;
		
		if(col.gameObject.tag == "Wall")
		{
		}
		else if(col.gameObject.tag == "Platform")
		{
			// A platform contact while still rising does not count as landing; only a contact
			// after the rise ends clears the jump state.
			if(isJumpingUp == false)
			{
				if(isJumping == true)
				{
					characterAnimation.Play("My_jump_03");

					stepSoundTimer = 0f;
					
					isJumping = false;	

					movementSpeed = movementSpeed_Normal;
					
					jumpSpeed = 0;
	
					Instantiate(landingParticle, transform.position, Quaternion.identity);
				}
			}

			// Only one spring is tracked at a time: the previous one plays animation_02 and the
			// new one plays animation_01. Jump reads currentSpringPlatform for its bonus.
			if(col.gameObject.name == "platform_spring")
			{
				onSpringPlatform = true;

				if(currentSpringPlatform != null)
				{
					currentSpringPlatform.GetComponent<Animation>().Play("animation_02");
					currentSpringPlatform = null;
				}

				currentSpringPlatform = col.gameObject;

				currentSpringPlatform.GetComponent<Animation>().Play("animation_01");
			}
			else
			{
				onSpringPlatform = false;

				if(currentSpringPlatform != null)
				{
					currentSpringPlatform.GetComponent<Animation>().Play("animation_02");
					currentSpringPlatform = null;
				}
			}

			
			// Treadmill speed depends on its facing. Yaw strictly between 90 and 270 and a
			// negative x scale each flip the belt, so two flips cancel. With no flip, moving left
			// is fast and moving right is slow, as for the stars on the same belt.
			if(col.gameObject.name == "platform_treadmill_C" || col.gameObject.name == "platform_treadmill_L" || col.gameObject.name == "platform_treadmill_R")
			{
				inTreadmill = true;

				//	Check player should it be slow or fast when standing on treadmill
				bool isTurned = false;
				bool isMirrored = false;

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

				if(isTurned == isMirrored)
				{
					if(directionIsLeft == true)
					{
						movementSpeed = movementSpeed_Fast;
					}
					else
					{
						movementSpeed = movementSpeed_Slow;
					}
				}
				else
				{
					if(directionIsLeft == true)
					{
						movementSpeed = movementSpeed_Slow;
					}
					else
					{
						movementSpeed = movementSpeed_Fast;
					}
				}
			}
			else if(isJumpingUp == false)
			{
				movementSpeed = movementSpeed_Normal;
			}
		}	
	}
	
	void OnCollisionExit(Collision col)
	{
		// inTreadmill tells ChangeDirection whether turning around should swap between Fast and
		// Slow.
		if(col.gameObject.name == "platform_treadmill_C" || col.gameObject.name == "platform_treadmill_L" || col.gameObject.name == "platform_treadmill_R")
		{
			inTreadmill = false;
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Wall")
		{
		}
		else if(other.tag == "Rotate Trigger")
		{
			// A present counts only under the Rotate Trigger tag and only when its controller
			// allows redeeming.
			if(other.name == "platform_present")
			{
				if(other.GetComponent<PlatformPresentController>().CanRedeem())
				{
					GetPresent();
				}
			}
		}
		else if(other.name == "Dead Line")
		{
			Dictionary<string, string> data = new Dictionary<string, string>();
			data.Add("Score", GameMaster.instance.CurrentScore.ToString());

			// Once the status is GameOver, any further dead-line contacts return here, so the
			// game-over steps run only once.
			if(GameMaster.instance.GameStatus == GameMaster.GamePlayStatus.GameOver)
				return;
			
			Prime31.FlurryAnalytics.logEvent("Game Over", data, false);
			
			gameoverMenu.SetActive(true);
			
			GameMaster.instance.GameStatus = GameMaster.GamePlayStatus.GameOver;

			my_Audio.Stop();
			my_Audio.PlayOneShot(audio_GameOver);
			
			chargingJump = false;
			isJumping = false;
			isJumpingUp = false;
			GameMaster.instance.GameIsOver = true;
			
			pauseButton.SetActive(false);
			
			// The model is destroyed here, and Update stops moving the player because GameIsOver
			// is now true.
			Destroy(currentCharacter);
			
			highScoreObject.SetActive(true);

			GameMaster.instance.UnlockXmasTree(jumpCounter);
			GameMaster.instance.UnlockSnowMan();
			GameMaster.instance.UnlockSantaClaus();


			// The review prompt is offered once the highest score reaches 50.
			if(GameMaster.instance.HighestScore >= 50)
			{
				Prime31.EtceteraAndroid.askForReview(1, 0, 72, "Do you like this game?", "Please review the game if you do!", false);
			}
		}
	}
	
	void OnTriggerExit(Collider other)
	{
	}
	
	public void ChangeDirection()
	{
		if(preventCollisionTimer > 0)
		{
			return;
		}

		// On a belt, turning around reverses the belt's effect, so Fast and Slow swap; Normal is
		// left unchanged.
		if(inTreadmill)
		{
			if(movementSpeed == movementSpeed_Fast)
			{
				movementSpeed = movementSpeed_Slow;
			}
			else if(movementSpeed == movementSpeed_Slow)
			{
				movementSpeed = movementSpeed_Fast;
			}
		}
		
		directionIsLeft = !directionIsLeft;

		preventCollisionTimer = 0.025f;
	}

	void PreventChangeDirection()
	{
		if(preventCollisionTimer > 0)
		{
			preventCollisionTimer -= Time.deltaTime;
		}
	}

	void GetPresent()
	{
		Prime31.FlurryAnalytics.logEvent("Get Present", false);

		// The roll is 0..99. With at most one owned character it is shifted to 25..124, so the
		// change-character branch (< 25) cannot be chosen. Otherwise 0..24 changes character,
		// 25..49 may unlock character_present, and the rest gives coins.
		int random = Random.Range(0, 100);

		if(GameMaster.instance.ownedCharacter.Count <= 1)
		{
			random += 25;
		}

		if(random < 25)
		{
			ChangeCharacter(-1);

			Prime31.FlurryAnalytics.logEvent("Present Change Character", false);

		}
		else 
		{
			if(GameMaster.instance.CheckIsOwned("character_present") == false && random < 50)
			{
				// The unlock happens only while one of these listed models is in use; otherwise
				// this roll gives coins.
				if(currentCharacter.name == "character_xmastree" || currentCharacter.name == "character_snowman" || currentCharacter.name == "character_santaClaus" || 
				   currentCharacter.name == "character_reindeer" || currentCharacter.name == "character_rabbit_xmas" || currentCharacter.name == "character_polarBear" ||
				   currentCharacter.name == "character_nutcracker" || currentCharacter.name == "character_gingerbreadMan")
				{
					// Switches to the model at fixed index 38 of allCharacter and marks
					// character_present as unlockable.
					ChangeCharacter(38);
					
					GameMaster.instance.SetUnlockable("character_present");

					Prime31.FlurryAnalytics.logEvent("Present Unlock Character Present", false);
				}
				else
				{
					Instantiate(coinExplodePrefab, transform.position, Quaternion.identity);
					
					SlowMotion();
					
					my_Audio.PlayOneShot(audio_PresentExplode);

					Prime31.FlurryAnalytics.logEvent("Present Give Coins", false);
				}
			}
			else 
			{
				Instantiate(coinExplodePrefab, transform.position, Quaternion.identity);
				
				SlowMotion();
				
				my_Audio.PlayOneShot(audio_PresentExplode);
				
				Prime31.FlurryAnalytics.logEvent("Present Give Coins", false);
			}
		}
	}

	void JumpingUp()
	{
		if(isJumpingUp == true)
		{
			if(ignoreInitialJump == true)
			{
				ignoreInitialJump = false;
				return;
			}
					
			// The rise ends when vertical velocity reaches zero or below. The falling animation
			// then starts, and from then on OnCollisionEnter can register a landing.
			if(playerRigidbody.velocity.y <= 0)
			{
				isJumpingUp = false;
			
				characterAnimation.Play("My_jump_02");
			}
		}
	}
	
	void PlayerMoveSide()
	{
		if(!directionIsLeft)
		{
			// Moves the pivot, not the rigidbody. The speed is the base plus the jump bonus, e.g.
			// 4 + 3 = 7 units per second in a normal jump.
			playerPivotPoint.Translate(Vector3.right * (movementSpeed + jumpSpeed) * Time.deltaTime);
		}
		else
		{
			playerPivotPoint.Translate(Vector3.left * (movementSpeed + jumpSpeed) * Time.deltaTime);
		}
	}

	void PlayerRotate()
	{
		if(directionIsLeft)
		{
			// Each frame covers half of the remaining angle, so the turn rate depends on frame
			// rate.
			currentCharacter.transform.rotation = Quaternion.Lerp(currentCharacter.transform.rotation, direction_Left.rotation, 0.5f);
		}
		else
		{
			currentCharacter.transform.rotation = Quaternion.Lerp(currentCharacter.transform.rotation, direction_Right.rotation, 0.5f);
		}
	}
	
	void LimitDropSpeed()
	{
		if(playerRigidbody.velocity.y < dropSpeed_Max)
		{
			Vector3 currentVelocity = playerRigidbody.velocity;
			playerRigidbody.velocity = new Vector3(currentVelocity.x, dropSpeed_Max, currentVelocity.z);
		}
	}

	void TouchController()
	{
		if(Input.touchCount > 0)
		{
			// Only the first touch is read: Began starts a charge and Ended releases it, while
			// other phases do nothing.
			TouchPhase phase = Input.GetTouch(0).phase;
			
			switch(phase)
			{
			case TouchPhase.Began:
				BeginCharge();
				break;
			case TouchPhase.Moved:
				break;
			case TouchPhase.Ended:
				Jump();
				break;
			}
		}
	}

	void MouseController()
	{
		if(Input.GetMouseButtonDown(0))
		{
			// mousePressOnce stops a second BeginCharge before a release. If both touch and mouse
			// report a release, the second Jump call finds chargingJump false and does nothing.
			if(mousePressOnce == false)
			{
				BeginCharge();
				
				mousePressOnce = true;
			}
		}
		else if(Input.GetMouseButtonUp(0))
		{
			Jump();
			
			mousePressOnce = false;
		}
	}

	void ReadyToStartGame()
	{
		if(gameIsStart == false)
		{
			// Play counts as started once the score reaches 2; gameIsStart makes this block run
			// once.
			if(GameMaster.instance.CurrentScore >= 2)
			{
				characterButton.SetActive(false);
				
				Dictionary<string, string> data = new Dictionary<string, string>();
				data.Add("Character Used", GameMaster.instance.CurrentCharacter);
				
				Prime31.FlurryAnalytics.logEvent("Start Game", data, false);
				
				gameIsStart = true;
				
				GameMaster.instance.GameIsStart = true;

				pauseButton.SetActive(true);

				GameMaster.instance.GameStatus = GameMaster.GamePlayStatus.InGame;
			}
		}
	}
	
	void BeginCharge()
	{
		// A press that hits a UI-layer collider within 1000 units does not charge, so buttons can
		// be tapped. The mouse position is used for touches as well.
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		
		RaycastHit hit;
		
		if (Physics.Raycast(ray, out hit, 1000, layer_UI))
		{
			return; 
		}

		// The intro clip does not loop; ChargingJump switches to the looping clip when it ends.
		my_Audio.clip = audio_ChargeJump;
		my_Audio.loop = false;
		my_Audio.Play();
		
		chargingJump = true;
		jumpPower = jumpPower_Min;
		
		particleChargeEffect.SetActive(true);

		currentCharacter.GetComponent<PlayerBlinkController>().SetBlinking(true);
	}

	void ChargingJump()
	{
		if(chargingJump == true)
		{
			if(my_Audio.isPlaying == false)
			{
				my_Audio.clip = audio_ChargeJumpLoop;
				my_Audio.Play();
				my_Audio.loop = true;
			}
		
			// For example, 0.5 s into a charge gives 26 + 13 × 0.5 = 32.5.
			jumpPower += jumpPower_PerSec * Time.deltaTime;


			if(jumpPower >= jumpPower_Max)
			{
				// PowerMax makes the model blink in its max colour from now until the next
				// SetBlinking.
				currentCharacter.GetComponent<PlayerBlinkController>().PowerMax();

				jumpPower = jumpPower_Max;
			}
		}
	}

	void ParticleFunction()
	{	
		particleTimer += Time.deltaTime;

		// Every 0.25 s a trail particle is spawned at particlePos at 0.1 scale, turned 180 degrees
		// when moving left.
		if(particleTimer > 0.25f)
		{
			particleTimer = 0;

			GameObject go = Instantiate(particlePrefab, particlePos.position, particlePos.rotation) as GameObject;

			go.transform.localScale = new Vector3(0.1f,0.1f,0.1f);

			if(directionIsLeft == true)
			{
				go.transform.Rotate(0, 180, 0);
			}
			else
			{
				go.transform.localScale = new Vector3(0.1f,0.1f,0.1f);
			}
		}
	}

	void Jump()
	{
		// Only a charge started by BeginCharge can be released.
		if(chargingJump == true && jumpPower > 0)
		{
			particleChargeEffect.SetActive(false);

			currentCharacter.GetComponent<PlayerBlinkController>().SetBlinking(false);

			my_Audio.Stop();
			
			chargingJump = false;
			
			ignoreInitialJump = true;

			// Releasing while airborne cancels the charge without jumping, so there is no mid-air
			// jump.
			if(isJumping == true)
			{
				jumpPower = 0;

				return;
			}
			
			// The spring bonus needs both the flag and the tracked platform. Clearing the platform
			// means one landing gives one bonus.
			if(onSpringPlatform == true)
			{
				if(currentSpringPlatform != null)
				{
					jumpPower += jumpPower_Spring;
					
					currentSpringPlatform.GetComponent<Animation>().Play("animation_03");
					
					my_Audio.PlayOneShot(audio_SpringJump);
					
					currentSpringPlatform = null;
				}
			}


			// Max-power effects also fire for spring-boosted power, e.g. 30 + 10 = 40.
			if(jumpPower >= jumpPower_Max)
			{
				currentCharacter.GetComponent<CharacterRandomEffect>().PlayRandomSound();
				currentCharacter.GetComponent<CharacterRandomEffect>().MaxPowerEffect();
			}

			jumpSpeed = movementSpeed_Jump;
			
			// Zeroing the velocity first makes the impulse give the same lift whatever the fall
			// speed was.
			playerRigidbody.velocity = Vector3.zero;
			
			playerRigidbody.AddForce(Vector3.up * jumpPower, ForceMode.Impulse);

			jumpPower = 0;
			
			my_Audio.PlayOneShot(jump);
			
			characterAnimation.Play("My_jump_01");
			
			isJumpingUp = true;
			isJumping = true;

			jumpCounter ++;
		}	
	}

	public void ChangeCharacter(int characterNum)
	{
		// With -1, a random owned character is picked and re-rolled until it differs from the
		// current model, unless only one is owned. The owned-list index is then mapped to its
		// allCharacter index.
		if(characterNum == -1)
		{
			// The saved choice changes only outside a run, so swaps during play do not overwrite
			// it.
			if(GameMaster.instance.GameStatus != GameMaster.GamePlayStatus.InGame)
			{
				GameMaster.instance.CurrentCharacter = "Random";	
			}

			List<string> unlockedList = GameMaster.instance.ownedCharacter;
			
			if(unlockedList.Count >= 1)
			{
				characterNum = Random.Range(0, unlockedList.Count);

				while(currentCharacter.name == unlockedList[characterNum])
				{
					if(unlockedList.Count <= 1)
					{
						break;
					}

					characterNum = Random.Range(0, unlockedList.Count);
				}

				for(int i = 0; i < allCharacter.Count; i++)
				{
					if(allCharacter[i].name == unlockedList[characterNum])
					{
						characterNum = i;
						break;
					}
				}
			}
		}
		else
		{
			if(GameMaster.instance.GameStatus != GameMaster.GamePlayStatus.InGame)
			{
				GameMaster.instance.CurrentCharacter = allCharacter[characterNum].name;
			}
		}


		// The new model takes the old one's position and rotation, then gets the same parenting
		// and local y of -1 as in Start.
		GameObject newCharacter = Instantiate(allCharacter[characterNum], 
		                                      currentCharacter.transform.position,
		                                      currentCharacter.transform.rotation) as GameObject;
		
		newCharacter.transform.parent = this.transform; 

		newCharacter.transform.localPosition = new Vector3(newCharacter.transform.localPosition.x, -1f, newCharacter.transform.localPosition.z);
		
		newCharacter.name = allCharacter[characterNum].name;
		
		Destroy(currentCharacter);

		currentCharacter = newCharacter;

		GameMaster.instance.CurrentCharacterInUsed = newCharacter.name;

		characterAnimation = newCharacter.GetComponent<Animation>();
		
		currentCharacterNum = characterNum;

		// The new model's blink controller starts with blinking off, so an ongoing charge has to
		// restart it.
		if(chargingJump == true)
		{
			currentCharacter.GetComponent<PlayerBlinkController>().SetBlinking(true);
		}
		
		SlowMotion();
	}


	
	void SlowMotion()
	{
		if(GameMaster.instance.GameStatus == GameMaster.GamePlayStatus.InGame)
		{
			// Time slows to 0.08 and both audio pitches follow. This happens only during play.
			Time.timeScale = 0.08f;
			my_Audio.pitch = Time.timeScale;
			backgroundMusic.pitch = Time.timeScale;
		}
	}	
	
	void SlowMotionRecover()
	{
		if( Time.timeScale < 1f)
		{
			// Each frame adds 6 × timeScale × deltaTime, and deltaTime itself shrinks with
			// timeScale, so recovery starts slowly, speeds up and is clamped at 1.
			Time.timeScale += (Time.timeScale * 6) * Time.deltaTime;
			
			if( Time.timeScale > 1f)
			{
				Time.timeScale = 1f;
			}

			my_Audio.pitch = Time.timeScale;			
			backgroundMusic.pitch = Time.timeScale;
		}
	}

	void ToCharacterPage()
	{
		characerPage.SetActive(true);
	}

	void ResetGame()
	{
		// Static events outlive this object, so both handlers are removed when the game restarts.
		GameMaster.GameRestartEvent -= ResetGame;
		GameMaster.InCharacterPageEvent -= ToCharacterPage;
	}

	public void GamePause()
	{
		Debug.Log("Player GamePause");
		gameIsPause = true;

		pauseMenu.SetActive(true);

		// Gravity is turned off and the velocity is stored and zeroed, which holds the body in
		// place. Update also skips all movement while gameIsPause is true.
		playerRigidbody.useGravity = false;
		pauseVelocity = playerRigidbody.velocity;
		playerRigidbody.velocity = Vector3.zero;

		pauseButton.SetActive(false);
	}

	public void GameUnpause()
	{
		Debug.Log("Player GameUnpause");

		gameIsPause = false;

		pauseMenu.SetActive(false);

		playerRigidbody.useGravity = true;

		// The stored velocity is restored only if it is non-zero; it is then cleared for the next
		// pause.
		if(pauseVelocity != Vector3.zero)
		{
			playerRigidbody.velocity = pauseVelocity;
		}

		pauseVelocity = Vector3.zero;

		pauseButton.SetActive(true);

	}

	public void AndroidBackButton()
	{
		// Escape pauses a run through GameMaster and shows a quit dialog. The answer arrives
		// through alertButtonClickedEvent.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(GameMaster.instance.GameStatus == GameMaster.GamePlayStatus.InGame)
			{
				GameMaster.instance.PauseGame = true;
			}
			
			Prime31.EtceteraAndroid.showAlert("Quit Game", "Do you want to quit game?", "Yes", "No");
		}
	}
	
	void alertButtonClickedEvent( string positiveButton )
	{
		GuiTextDebug.debug( "alertButtonClickedEvent: " + positiveButton );
		
		// Only the "Yes" button quits.
		if(positiveButton == "Yes")
		{
			Application.Quit();
		}
	}
	
	void OnEnable()
	{
		// The alert handler is registered only while this component is enabled.
		Prime31.EtceteraAndroidManager.alertButtonClickedEvent += alertButtonClickedEvent;
	}
	
	void OnDisable()
	{
		Prime31.EtceteraAndroidManager.alertButtonClickedEvent -= alertButtonClickedEvent;
	}

	void OnGUI()
	{
	}
}
