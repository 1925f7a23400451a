/*
 * Counts time each frame: particle emission switches off once 2 seconds have passed, and the
 * parent object is destroyed once the timer passes 7 seconds.
 */
using UnityEngine;

public class BirdParticleController : MonoBehaviour {
	const float particleTime = 2;

	public ParticleSystem particle_System;
	float particle_Timer = 0;
	float generatorTimer = 0;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		particle_Timer += Time.deltaTime;

		// Once emission is off, this test fails, so the else branch takes over and waits until the
		// timer passes 7 (particleTime + 5) before destroying the parent.
		if(particle_Timer > particleTime && particle_System.enableEmission)
		{
			particle_System.enableEmission = false;
		} 
		else if(particle_Timer > particleTime + 5)
		{
			Destroy(transform.parent.gameObject);
		}
	}

	void ParticleGenerator()
	{
		generatorTimer += Time.deltaTime;

		if(generatorTimer > particleTime + 6)
		{
			int randomChance = Random.Range(0, 100);
			if(randomChance > 80)
			{
			}

		}
	}

}
