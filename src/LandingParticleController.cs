using UnityEngine;

public class LandingParticleController : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Called by an animation event; destroys the parent, not just this object, so it needs a parent.
	/// </summary>
	void DestroyParent()
	{
		Destroy(transform.parent.gameObject);
	}
}
