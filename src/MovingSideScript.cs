/*
 * Moves an object left or right along its local x at a random speed chosen on enable. Each time it
 * is enabled, it returns to its saved position.
 */
using UnityEngine;

public class MovingSideScript : MonoBehaviour {
	/*
	Random Move Left or Right
	*/
	

	public Vector2 speed_Range = new Vector2();
	
	private int direction;
	private float speed;
	private Vector3 originPos;
	private bool startMoving;

	void Awake()
	{
		originPos = this.transform.localPosition;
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
			// Movement begins on the first frame this object's own Renderer reports not visible;
			// until then GetComponent runs every frame.
			startMoving = !this.gameObject.GetComponent<Renderer>().isVisible;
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
