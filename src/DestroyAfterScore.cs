using UnityEngine;

public class DestroyAfterScore : MonoBehaviour {

	// Use this for initialization
	void Start () {
			
	}
	
	// Update is called once per frame
	void Update () {
	
		// Checked every frame, so the object disappears on the first frame the score passes 10; a
		// score of exactly 10 keeps it.
		if(GameMaster.instance.CurrentScore > 10)
		{
			Destroy(this.gameObject);
		}

	}
}
