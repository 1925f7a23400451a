/*
 * Spins an object steadily about one chosen local axis, picking a fresh speed and direction each
 * time it is enabled.
 */
using UnityEngine;

public class BackgroundObjectRandomRotate : MonoBehaviour {
	/*
	Rotate yourself around X or Y or Z axis , with random rotating speed and direction
	*/
	
	public enum RotateAround {X,Y,Z}

	public RotateAround rotateAround;
	public Vector2 RandomSpeed = new Vector2(5f , 90f);

	
	private float rotateSpeed;
	private Vector3 rotateDirection;

	void Start () {
	
	}
	
	void OnEnable () 
	{
		// Float Random.Range includes both ends, so the speed runs from RandomSpeed.x to
		// RandomSpeed.y degrees per second.
		rotateSpeed = Random.Range(RandomSpeed.x , RandomSpeed.y);
		
		// 0 or 1, choosing between the two opposite directions of the chosen axis.
		int randDirection = Random.Range(0 , 2);
		
		if (rotateAround == RotateAround.X)
		{
			if (randDirection == 0)
			{
				rotateDirection = Vector3.left;
			}
			else 
			{
				rotateDirection = Vector3.right;
			}
		}
		else if (rotateAround == RotateAround.Y)
		{
			if (randDirection == 0)
			{
				rotateDirection = Vector3.up;
			}
			else 
			{
				rotateDirection = Vector3.down;
			}
		}
		else 
		{
			if (randDirection == 0)
			{
				rotateDirection = Vector3.forward;
			}
			else 
			{
				rotateDirection = Vector3.back;
			}
		}
	}
	
	void Update () 
	{
		this.transform.Rotate(rotateDirection * rotateSpeed * Time.deltaTime);
	}
}
