/*
 * Animates one character slot on the selection screen. OnFocus moves the slot under the object
 * tagged "Select Character" and reports its name to GameMaster. Update then eases the slot toward
 * focusPoint and grows it. LoseFocus returns the slot to the parent and local position recorded by
 * Init, easing it back to normal size. The slot spins continuously the whole time.
 */
using UnityEngine;


public class CharacterSlotController : MonoBehaviour
{
	////////// DECLARATION //////////
	GameObject selectCharacter;

	Vector3 selfLocalPos;
	Vector3 focusPoint;
	Vector3 bigScale = new Vector3(1.5f, 1.5f, 1.5f);
	Vector3 normalScale = new Vector3(.5f, .5f, .5f);
	
	Transform selfParent;
	
	bool isOnFocus = false;
	bool isLosingFocus = false;
	bool isOwned = false;
	
	string characterName;
	
	
	////////// MAIN //////////
	void Awake()
	{
	}
    // Use this for initialization
    void Start ()
    {
		Init();
    }


    // Update is called once per frame
    void Update ()
    {

		if (isOnFocus)
		{
			FocusFunction();
		}
		else if (isLosingFocus)
		{
			UnfocusFunction();
		}

		SelfRotate();
	}

    ////////// SYSTEM //////////
    void OnEnable()
    {
	    if (selectCharacter == null)
	    {
		    selectCharacter = GameObject.FindGameObjectWithTag("Select Character");
	    }
	    
	    // If the slot was disabled while focused, this snaps it straight back to its home parent,
	    // position and scale without easing.
	    if (transform.parent == selectCharacter.transform)
	    {
		    transform.parent = selfParent;
		    transform.localPosition = selfLocalPos;
		    transform.localScale = normalScale;
		    isLosingFocus = false;
	    }
    }

    ////////// PERSONAL FUNCTION //////////
    public void Init()
    {	   
	    // Init runs from Start, so the home parent and position are whatever the slot had at that
	    // moment.
	    selfParent = transform.parent;

	    selfLocalPos = transform.localPosition;

    }

    public void SetCharacterName()
    {
	    // The name is taken from the first child, which a slot must have.
	    characterName = transform.GetChild(0).name;
	    Debug.Log("characterName : " + characterName);
    }

    public string GetCharacterName()
    {
	    return characterName;
    }
    
    public void OnFocus(Vector3 focusPoint)
    {
	    this.focusPoint = focusPoint;
	    
	    isOnFocus = true;
	    isLosingFocus = false;
	    
	    // Only reparents here. The motion toward focusPoint happens on later frames in
	    // FocusFunction.
	    transform.parent = selectCharacter.transform;

	    Debug.Log("focus name : " + characterName);

	    GameMaster.instance.CurrentFocusCharacter = characterName;
    }

    public void LoseFocus()
    {
	    isOnFocus = false;
	    isLosingFocus = true;
    }

    public void UnfocusFunction()
    {
	    if (transform.parent == selectCharacter.transform)
	    {
		    transform.parent = selfParent;
	    }


	    if (transform.localPosition != selfLocalPos)
	    {
		    // Closes 30% of the gap each frame. Unity's Vector3 equality tolerates tiny
		    // differences, so the check below eventually passes and stops the easing.
		    transform.localPosition = Vector3.Lerp(transform.localPosition, selfLocalPos, .3f);
		    transform.localScale = Vector3.Lerp(transform.localScale, normalScale, .3f);

		    if (transform.localPosition == selfLocalPos)
		    {
			    isLosingFocus = false;
		    }
	    }
    }

    public void FocusFunction()
    {
	    // Eases the world position because focusPoint is a world point, while the scale is local.
	    transform.position = Vector3.Lerp(transform.position, focusPoint, 0.4f);
	    transform.localScale = Vector3.Lerp(transform.localScale, bigScale, 0.4f);
    }

    public bool IsOwned
    {
	    get { return isOwned; }
	    set { isOwned = value; }
    }
    
    
    ////////// SHIT //////////
    void SelfRotate()
    {
	    // Spins at 50 degrees per second about world up, focused or not.
	    transform.Rotate(Vector3.up * 50 * Time.deltaTime, Space.World);
    }
}
