/*
 * Drops an object at a random speed once it comes into view. Each time the object is enabled, it
 * returns to its start position and picks a new speed.
 */
using UnityEngine;

public class FallingDownScript : MonoBehaviour {
	/*
	Random Falling Down
	*/
	

	private float speed;
	public Vector2 speed_Range = new Vector2();
	private Vector3 originPos;
	private bool startFalling;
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
		speed = Random.Range(speed_Range.x , speed_Range.y);
		this.transform.localPosition = originPos;
		startFalling = false;
	}
	
	void Update () 
	{
		FallDown();
	}
	
	private void FallDown()
	{
		if (startFalling)
		{
			this.transform.Translate(Vector3.down * speed * Time.deltaTime , Space.World);
		}
		else 
		{
			// Visibility comes from the first Renderer found on this object or its children.
			if (randomChildRenderer.isVisible)
			{
				startFalling = true;
			}
		}
	}
}
