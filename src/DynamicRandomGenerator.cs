/*
 * Keeps a vertical run of pooled objects placed ahead of play. Start places four random picks from
 * the pool. Each frame, once the oldest placed object's collector falls below the tagged collect
 * point, that object is hidden, returned to the pool and replaced by a new pick placed above the
 * rest. The pool and used lists trade objects one for one, so the used list stays at four and the
 * pool must start with at least four entries.
 */
using UnityEngine;
using System.Collections.Generic;

public class DynamicRandomGenerator : MonoBehaviour {

	public RandomMode randomMode; 

	public Vector2 randomRange_Y;
	public float startingPoint;

	public Transform collectPoint; 
	public List <RandomObject> randomObjectsArray;

	private float currentGeneratePos = -30f;
	private List<RandomObject> UsedObjects = new List<RandomObject>();

	public enum RandomMode
	{
		Fixed_Distance,
		Spawn_Point
	}

	[System.Serializable]
	public class RandomObject
	{
		public GameObject randomObject;
		public Transform collector;
		 
	}
	// Use this for initialization
	void Start () {

		collectPoint = GameObject.FindGameObjectWithTag("Object Collect Point").transform;

		if(randomMode == RandomMode.Fixed_Distance)
		{
			// Starting one minimum gap below the starting point makes the first random step land
			// at or above it: startingPoint 0 and range (5, 8) give -5, and a step of 6 puts the
			// first object at 1.
			currentGeneratePos = startingPoint - randomRange_Y.x;
		}else{
			currentGeneratePos = startingPoint;
		}
		AddRandomObject();
		AddRandomObject();
		AddRandomObject();
		AddRandomObject();
	}
	
	// Update is called once per frame
	void Update () {

		CheckRecycle();
	
	}
	//==================================================================================================
	//For Adding and Recylce Object
	//==================================================================================================
	void AddRandomObject()
	{
		if(randomMode == RandomMode.Fixed_Distance)
		{
			FixedDistance();
		}else if(randomMode == RandomMode.Spawn_Point)
		{
			SpawnPoint();
		}

	}

	void FixedDistance()
	{
		int randomObjectNumber = Random.Range(0,randomObjectsArray.Count);
		float random_Y = Random.Range(randomRange_Y.x,randomRange_Y.y); 
		
		RandomObject randomObject = randomObjectsArray[randomObjectNumber];

		
		// Removing the pick from the pool keeps an active object from being chosen again until it
		// is recycled.
		randomObjectsArray.RemoveAt(randomObjectNumber);
		
		currentGeneratePos+=random_Y;
		
		randomObject.randomObject.transform.position = new Vector3(0,currentGeneratePos,0);
		
		randomObject.randomObject.SetActive(true);
		
		UsedObjects.Add(randomObject);
	}

	void SpawnPoint()
	{
		int randomObjectNumber = Random.Range(0,randomObjectsArray.Count);
		
		RandomObject randomObject = randomObjectsArray[randomObjectNumber];
		
		randomObjectsArray.RemoveAt(randomObjectNumber);
		
		randomObject.randomObject.transform.position = new Vector3(0,currentGeneratePos,0);
		
		randomObject.randomObject.SetActive(true);
		
		// The object is placed and activated before its Spawn Point child is read, so the next
		// object starts exactly at that child's height.
		currentGeneratePos = randomObject.randomObject.transform.FindChild("Spawn Point").position.y;
		
		UsedObjects.Add(randomObject);
	}

	void RecyclePlatform()
	{
		RandomObject recycleObject = UsedObjects[0];
		
		recycleObject.randomObject.SetActive(false);
		
		UsedObjects.RemoveAt(0);
		
		randomObjectsArray.Add(recycleObject);
		
		AddRandomObject();
	}

	void CheckRecycle()
	{
		 // Only the oldest object, first in the list, is checked, so at most one object is
		 // recycled per frame.
		 if(UsedObjects[0].collector.position.y < collectPoint.position.y)
		 {
			RecyclePlatform();
		 }
	}


	void RecyclePlatform(GameObject recycleObj)
	{
			
	}

	void OnTriggerEnter(Collider col)
	{
	}



}
