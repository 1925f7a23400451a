using UnityEngine;

public class EnemyWallCollison : MonoBehaviour {

	public EnemyBehaviour enemyBehaviour;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Walls are handled both as triggers and as solid hits; EnemyBehaviour's short lock keeps this
	/// to one turn.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "Wall")
		{
			enemyBehaviour.ChangeDirection();
		}
	}

	void OnCollisionEnter(Collision col)
	{
		if(col.gameObject.tag == "Wall")
		{
			enemyBehaviour.ChangeDirection();
		}
	}
}
