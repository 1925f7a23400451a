using UnityEngine;

/// <summary>
/// Moves the camera upward after the player, and also climbs by itself faster as the score goes up.
/// </summary>
public class CameraBehaviour : MonoBehaviour {

	//the follow of camera will base on player position
	public Transform playerPos;
	public Transform playerRotation;
	//the rotation will base on player rotation
	public Transform cameraRotatePivot;
	
	public static CameraBehaviour instance{get; private set;}
	public float cameraChaseBuffer = 7f;
	
	private float cameraChasePos;
	private float cameraChaseSpeed;
	
	void Awake(){
		instance = this;
	}
	
	// Use this for initialization
	void Start () {
		// The climb starts at the camera's placed height, so the first frames do not jump.
		cameraChasePos = transform.position.y;
	}
	
	// Update is called once per frame
	void Update () {
		CameraChase();
	}
	
	void CameraFollowPlayer(){
		if(playerPos.position.y > transform.position.y){
			//make camera follow player
			Vector3 targetPos = new Vector3(transform.position.x, playerPos.position.y, 
				transform.position.z);
			transform.position = Vector3.Lerp(transform.position, targetPos, 0.9f * Time.deltaTime);
		}
	}
	
	float round;
	void CameraChase(){
		
		if(GameMaster.instance.PauseGame) return;
		
		//camera's chase speed increase with gameplay
		if(GameMaster.instance.GameStatus == GameMaster.GamePlayStatus.InGame){
			if(GameMaster.instance.CurrentScore > 1){
				// Climb speed rises 0.01 per point from 0.5 and is capped at 3. For example, score
				// 100 gives 1.5 and score 250 or more gives 3. At a score of 1 or less the target
				// does not climb.
				cameraChaseSpeed = 0.5f + (GameMaster.instance.CurrentScore/100f);
				if(cameraChaseSpeed >= 3f){
					cameraChaseSpeed = 3.0f;
				}
				
				cameraChasePos += cameraChaseSpeed * Time.deltaTime;
			}
			
		}
		//the chase speed will decrease when in game over
		else{
			if(cameraChaseSpeed > 0){
				// Outside play the speed decays by 30% per second, and below 0.2 it snaps to zero.
				// Only the speed decays; the position is no longer advanced outside play.
				cameraChaseSpeed -= ((cameraChaseSpeed * 0.3f) * Time.deltaTime);
				
				if(cameraChaseSpeed < 0.2f){
					cameraChaseSpeed = 0.0f;
				}
			}
		}
		
		// The target never falls more than cameraChaseBuffer below the player, so a fast-rising
		// player drags the camera up.
		if(cameraChasePos < (playerPos.position.y - cameraChaseBuffer)){
			cameraChasePos = (playerPos.position.y - cameraChaseBuffer);
		}
		Vector3 targetPos = new Vector3(transform.position.x, cameraChasePos, transform.position.z);
		// The camera eases toward the target at 1.3 times deltaTime each frame, so it lags behind
		// instead of snapping.
		transform.position = Vector3.Lerp(transform.position, targetPos, 1.3f * Time.deltaTime);
		
	}
	
	void CameraAutoRotate(){
		//rotate base on player 
		cameraRotatePivot.rotation = Quaternion.Lerp(cameraRotatePivot.rotation, playerRotation.rotation, 0.2f);
		
		//limit the camera rotation
		if(cameraRotatePivot.eulerAngles.y > 30f && cameraRotatePivot.eulerAngles.y < 300f){
			cameraRotatePivot.eulerAngles = new Vector3(0, 30f, 0);
		}
		else if(cameraRotatePivot.eulerAngles.y > 50f && cameraRotatePivot.eulerAngles.y < 330f){
			cameraRotatePivot.eulerAngles = new Vector3(0, 330f, 0);
		}
	}

	void CameraRotate(){
		//rotate base on the device acceleration
		round = Input.acceleration.x;
		round *= -50f;
		// The int cast truncates to one decimal. For example, tilt 0.123 becomes -6.15 and then
		// -6.1.
		round = (int)(round * 10f);
		round = round/10f;
		
		if(cameraRotatePivot.eulerAngles.y > 20f && cameraRotatePivot.eulerAngles.y < 30f){
			cameraRotatePivot.eulerAngles = new Vector3(
				cameraRotatePivot.eulerAngles.x,
				20f,
				cameraRotatePivot.eulerAngles.z
			);
		}
		else if(cameraRotatePivot.eulerAngles.y < 340f && cameraRotatePivot.eulerAngles.y > 330f){
			cameraRotatePivot.eulerAngles = new Vector3(
				cameraRotatePivot.eulerAngles.x,
				340f,
				cameraRotatePivot.eulerAngles.z
			);
		}
		
	}

	void OnGUI(){
	}
}
