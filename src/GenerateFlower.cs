/*
 * In Start, with a 1 in 20 chance, spawns a flower as a child here.
 */
using UnityEngine;

public class GenerateFlower : MonoBehaviour {
	public GameObject flowerPrefab;

	void Start () {
		if(Random.Range(0, 20) <= 0)
		{
			GameObject flowerTemp = (GameObject)Instantiate(flowerPrefab, transform.position, transform.rotation);
			flowerTemp.transform.parent = transform;
		}
	}
}
