/*
 * About every 8 seconds of unpaused play, rolls 0-99 and spawns a bird particle at the world
 * origin if the roll is above 80. That gives a 19 in 100 chance per roll.
 */
using UnityEngine;

public class BackgroundObjectController : MonoBehaviour {
	public GameObject particle_Bird_Prefab;
	
	private float generatorTimer;
	
	void Start () {
	
	}
	
	void Update () {
		ParticleGenerator();
	}
	
	private void ParticleGenerator()
	{
		generatorTimer += Time.deltaTime;
		if (generatorTimer > 8 && !GameMaster.instance.PauseGame)
		{
			int rand = Random.Range(0 ,100);
			if (rand > 80)
			{
				Instantiate(particle_Bird_Prefab ,new Vector3(0,0,0) , Quaternion.identity);
			}
			generatorTimer = 0;
		}
	}
	
	void OnGUI()
	{
	}
}
