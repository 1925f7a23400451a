/*
 * Lets the player drag a row of character slots sideways with touch or the mouse, then fling it.
 * Each press is raycast against layerToHit, and only a hit starts a drag. While the press is held,
 * the strip eases toward the finger. On release, the gap between the strip and its last drag
 * target becomes a fling target. LingerForce then eases toward that target every frame. Both
 * dragging and flinging keep x within [-scrollLimitRight, 1.5].
 */
using UnityEngine;


public class CharacterScrollingController : MonoBehaviour
{
	////////// DECLARATION //////////
	private Ray ray;
	public LayerMask layerToHit;
	public Transform scrollingObject;
	
	float startingScrollPos;
	float initialTouchPos;
	/// <summary>
	/// Used negated as the lower bound. With 5 characters spaced 1.5 apart it is 5*1.5-1.5 = 6, so
	/// x stays within [-6, 1.5].
	/// </summary>
	float scrollLimitRight;

	/// <summary>
	/// Set only when the press raycast hits. Touch and mouse share this flag, so a second drag
	/// can't begin while one is active.
	/// </summary>
	bool mousePressOnce = false;
	bool isLingerForce = false;

	/// <summary>
	/// Holds the drag target while pressed and the fling target after release.
	/// </summary>
	Vector3 posToGo;
	Vector3 posToGoTouch;
	
	////////// MAIN //////////
	void Start ()
	{
	
		scrollLimitRight = GameMaster.instance.allCharacter.Count * 1.5f - 1.5f;
	
	}
	
	public void SetPosition(int currentCharacter)
	{
		// Slots are 1.5 apart, so index 3 puts the strip at x = -4.5. Any running fling is stopped
		// so it doesn't drag the strip away again.
		scrollingObject.localPosition = new Vector3(-(currentCharacter * 1.5f), 0f, 0f);
		isLingerForce = false;
	}

	void Update ()
	{
		if (GameMaster.instance.Purchasing)
			return;
		TouchController();
		MouseController();
		
		LingerForce();
	}

	////////// SYSTEM //////////
	void OnEnable()
	{
	}

	////////// PERSONAL FUNGTION //////////
	void TouchController()
	{
		if (Input.touchCount > 0)
		{
			Touch touch = Input.GetTouch(0);
			switch (touch.phase)
			{
				case TouchPhase.Began:
					
					if (!mousePressOnce)
					{
						BeginTouch(touch.position);
					}
					
					break;
				
				case TouchPhase.Moved:
				
					break;
					case TouchPhase.Ended:
				case TouchPhase.Canceled:
					if (!mousePressOnce)
						break;

					// Keeps the last drag target so EndingTouch can measure how far the strip
					// still lags behind it.
					posToGoTouch = posToGo;
					
					EndingTouch(touch.position);
					mousePressOnce = false;
					
					break;

			}
			
			
			if (mousePressOnce)
			{
				MovingTouch(touch.position);
			}
		}
		
	}

	void MouseController()
	{
		if (Input.GetMouseButtonDown(0))
		{
			if (!mousePressOnce)
			{
				BeginTouch(Input.mousePosition);
				// Returning skips the move step on the press frame.
				return;
			}
		}
		else if (Input.GetMouseButtonUp(0) && mousePressOnce)
		{
			posToGoTouch = posToGo;
			EndingTouch(Input.mousePosition);
			mousePressOnce = false;
		}


		if (mousePressOnce)
		{
			MovingTouch(Input.mousePosition);
		}
	}
	
	void BeginTouch(Vector2 position)
	{
		ray = Camera.main.ScreenPointToRay(position);
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit, 1000f, layerToHit))
		{
			startingScrollPos = scrollingObject.localPosition.x;
			initialTouchPos = hit.point.x;
			posToGo = scrollingObject.localPosition;

			isLingerForce = false;
			mousePressOnce = true;
		}
	}

	void MovingTouch(Vector2 position)
	{
		ray = Camera.main.ScreenPointToRay(position);
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit, 1000f, layerToHit))
		{
			// Subtracts the finger's x travel on the hit surface from the start position. A drag
			// of +0.5 from x = 0 targets -0.5.
			float moveX = startingScrollPos - (hit.point.x - initialTouchPos);

			posToGo = new Vector3(moveX, 0f, 0f);
			
			// Closes only 20% of the gap per frame. The strip therefore lags the finger, and
			// EndingTouch reads that lag as speed.
			scrollingObject.localPosition = Vector3.Lerp(scrollingObject.localPosition, posToGo, .2f);

			
			if (scrollingObject.localPosition.x >= 1.5f)
			{
				scrollingObject.localPosition = new Vector3(1.5f, 0f, 0f);
			}
			else if(scrollingObject.localPosition.x <= -scrollLimitRight)
			{
				scrollingObject.localPosition = new Vector3(-scrollLimitRight, 0f, 0f);
			}
		}
	}
	
	void EndingTouch(Vector2 position)
	{
		ray = Camera.main.ScreenPointToRay(position);
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit, 1000f, layerToHit))
		{
			posToGo = posToGoTouch;

			float moveX = scrollingObject.localPosition.x - posToGo.x;

			if (Mathf.Abs(moveX) > .1f)
			{
				// For example, strip at 2.0 with target 2.5 gives moveX = -0.5, so the target
				// becomes 2.0 + 5 = 7.0. LingerForce's clamp then stops the strip at 1.5.
				posToGo = new Vector3(scrollingObject.localPosition.x - (moveX * 10), 0f, 0f);
				isLingerForce = true;
			}
			else
			{
				// A lag of 0.1 or less ends without a fling.
				posToGo = Vector3.zero;
				isLingerForce = false;
			}

			
		}
	}

	void LingerForce()
	{
		if (isLingerForce)
		{
			// Closes 10% of the remaining gap per frame, with the same bounds as dragging.
			scrollingObject.localPosition = Vector3.Lerp(scrollingObject.localPosition, posToGo, 0.1f);
			if (scrollingObject.localPosition.x >= 1.5f)
			{
				scrollingObject.localPosition = new Vector3(1.5f, 0f, 0f);
			}
			else if(scrollingObject.localPosition.x <= -scrollLimitRight)
			{
				scrollingObject.localPosition = new Vector3(-scrollLimitRight, 0f, 0f);
			}
		}
	}
	
	
}
