/*
 * Moves an object left or right along its local x at a random speed, starting only once a renderer
 * on it or a child becomes visible. Enabling it again resets position, direction and speed.
 */
using UnityEngine;

public class MovingSideGhostScript : MonoBehaviour {
	/*
	Random Move Left or Right
	*/
	

	public Vector2 speed_Range = new Vector2();
	
	private int direction;
	private float speed;
	private Vector3 originPos;
	private bool startMoving;
	private Renderer randomChildRenderer;

	void Awake()
	{
		originPos = this.transform.localPosition;
		randomChildRenderer = GetComponentInChildren<Renderer>();
	}
	
	void Start () {
	}
	
	void OnEnable () 
	{
		direction = Random.Range(0 , 2);
		speed = Random.Range(speed_Range.x , speed_Range.y);
		
		this.transform.localPosition = originPos;
		startMoving = false;
	}
	
	void Update () 
	{
		MoveSide();
	}

	private void MoveSide()
	{
		if (!startMoving)
		{
			// Once this is true it stays true, since this branch is skipped from then on.
			startMoving = randomChildRenderer.isVisible;
			return;
		}

		if (direction == 0)
		{
			this.transform.Translate(Vector3.left * speed * Time.deltaTime);
		}
		else 
		{
			this.transform.Translate(Vector3.right * speed * Time.deltaTime);
		}
	}
}
