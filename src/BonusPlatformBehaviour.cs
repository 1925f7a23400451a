/*
 * Slides the parent along its local x at 3 units per second. On hitting the recycle trigger it
 * jumps back 23 units, with y and z reset to 0.
 */
using UnityEngine;

public class BonusPlatformBehaviour : MonoBehaviour {
	public Transform parentTransform;
	
	void Update () {
		parentTransform.Translate(Vector3.right * 3f * Time.deltaTime);
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (other.name == "Recycle Trigger")
		{
			parentTransform.localPosition = new Vector3(parentTransform.localPosition.x - 23f, 0, 0);
		}
	}
}
