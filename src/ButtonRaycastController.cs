using UnityEngine;

/// <summary>
/// Finds the menu button under a press and tells it when the press begins, slides off, slides back
/// and ends.
/// </summary>
public class ButtonRaycastController : MonoBehaviour {

	public LayerMask layerToHit;

	private ButtonController currentButton;
	private bool isTracking;

	// Update is called once per frame
	// A touch also drives the mouse, so the mouse is read only when no finger is down.
	void Update () {
		if(Input.touchCount > 0){
			TouchController();
		}
		else{
			MouseController();
		}
	}

	void TouchController(){
		Touch touch = Input.GetTouch(0);
		switch(touch.phase){
		case TouchPhase.Began:
			BeginTouch(touch.position);
			break;
		case TouchPhase.Moved:
			MovingTouch(touch.position);
			break;
		case TouchPhase.Ended:
		case TouchPhase.Canceled:
			EndingTouch(touch.position);
			break;
		}
	}

	void MouseController(){
		if(Input.GetMouseButtonDown(0)){
			BeginTouch(Input.mousePosition);
		}
		else if(Input.GetMouseButtonUp(0)){
			EndingTouch(Input.mousePosition);
		}
		else if(Input.GetMouseButton(0)){
			MovingTouch(Input.mousePosition);
		}
	}

	ButtonController ButtonAt(Vector2 position){
		Ray ray = Camera.main.ScreenPointToRay(position);
		RaycastHit hit;
		if(Physics.Raycast(ray, out hit, 1000f, layerToHit)){
			return hit.collider.GetComponent<ButtonController>();
		}
		return null;
	}

	void BeginTouch(Vector2 position){
		currentButton = ButtonAt(position);
		if(currentButton != null){
			isTracking = true;
			currentButton.RaycastHitBegin();
		}
	}

	void MovingTouch(Vector2 position){
		if(currentButton == null){
			return;
		}
		bool onButton = ButtonAt(position) == currentButton;
		if(isTracking && !onButton){
			isTracking = false;
			currentButton.RaycastLossTracking();
		}
		else if(!isTracking && onButton){
			isTracking = true;
			currentButton.RaycastRetracking();
		}
	}

	void EndingTouch(Vector2 position){
		if(currentButton == null){
			return;
		}
		currentButton.RaycastEnd(ButtonAt(position) == currentButton);
		currentButton = null;
	}
}
