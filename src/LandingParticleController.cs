using UnityEngine;

public class LandingParticleController : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Destroys the parent, not just this object; it needs a parent and is not called from this
	/// script.
	/// </summary>
	void DestroyParent()
	{
		Destroy(transform.parent.gameObject);
	}
}
