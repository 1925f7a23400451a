/*
 * Holds the resume countdown frozen on its first frame until the player lifts a finger or mouse
 * button, then lets it run. CountDown_ResumeGame hides the parent and clears GameMaster's pause
 * flag.
 */
using UnityEngine;

public class CountDownController : MonoBehaviour {
	
	private bool unpause;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		TouchController();
		MouseController();
	}
	
	void OnEnable(){
		unpause = false;
		Debug.Log("play animation");
		gameObject.GetComponent<Animation>().Play("Countdown");
		// Speed 0 freezes the clip. Unpause sets it to 1 only once, guarded by unpause, which each
		// enable resets.
		gameObject.GetComponent<Animation>()["Countdown"].speed = 0;
	}
	
	void TouchController(){
		if(Input.touchCount > 0){
			switch (Input.GetTouch(0).phase) {
			case TouchPhase.Began:
				break;
			case TouchPhase.Moved:

				break;
			case TouchPhase.Ended:
				Unpause();
				
				break;
			}
		}
	}
	
	void MouseController(){
		if(Input.GetMouseButtonDown(0)){
		}
		else if(Input.GetMouseButtonUp(0)){
			Unpause();
		}
	}
	
	void Unpause(){
		if(!unpause){
			unpause = true;
			gameObject.GetComponent<Animation>()["Countdown"].speed = 1;
		}
	}
	
	void CountDown_ResumeGame(){
		transform.parent.gameObject.SetActive(false);		
		GameMaster.instance.PauseGame = false;
	}
}
