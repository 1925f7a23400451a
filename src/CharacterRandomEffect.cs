/*
 * Drives a character's ambient effects each frame: a chance-based idle sound rolled every five
 * seconds, and a particle object shown only in the main menu or in game, both keyed off
 * GameMaster's status and mute flag. Other code can also request an idle sound at once with
 * PlayRandomSound, or fire the max-power burst.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterRandomEffect : MonoBehaviour {
	public GameObject particleEffect;
	public GameObject maxPowerEffect;

	public AudioSource my_Audio;
	public List<AudioClip> randomCharacterSound;
	public List<AudioClip> maxPowerSound;
	public float soundChance;
	
	private float randomSoundTimer = 5;

	// Use this for initialization
	void Start () {
		// Overwrites any AudioSource set in the inspector with the one on this object.
		my_Audio = GetComponent<AudioSource>();
	}

	// Update is called once per frame
	void Update () {
		RandomSound();
		ParticleEffectController();
	}
	
	private void RandomSound(){
		// On the character page the source is muted and the timer does not tick; leaving the page
		// unmutes it.
		if(GameMaster.instance.GameStatus == GameMaster.GamePlayStatus.CharacterPage){
			my_Audio.mute = true;
			return;
		}
		else{
			if(my_Audio.mute){
				my_Audio.mute = false;
			}		
		}
		
		if(GameMaster.instance.MuteSound){
			return;
		}
		
		// The timer also stops while sound is muted. Every 5 s one roll is made:
		// Random.Range(0,100) gives 0 to 99, so a soundChance of 30 passes on 30 of 100 values. A
		// clip that is already playing is never cut off.
		randomSoundTimer -= Time.deltaTime;
		if(randomSoundTimer <= 0){
			randomSoundTimer = 5f;
			
			if(randomCharacterSound.Count <= 0){
				return;
			}
			
			if(Random.Range(0,100) < soundChance){
				if(my_Audio.isPlaying){
					//do nothing
				}
				else{
					my_Audio.clip = randomCharacterSound[Random.Range(0,randomCharacterSound.Count)];
					my_Audio.Play();
				}
			}
		}
	}
	
	public void PlayRandomSound(){
		
		if( (randomCharacterSound.Count <= 0) || my_Audio.isPlaying || GameMaster.instance.MuteSound){
			return;
		}
		
		my_Audio.clip = randomCharacterSound[Random.Range(0,randomCharacterSound.Count)];
		my_Audio.Play();
	}
	
	public void MaxPowerEffect(){
		if(maxPowerEffect != null){
			Instantiate(maxPowerEffect, transform.position, Quaternion.identity);
			if(maxPowerSound.Count > 0){
				// PlayOneShot lets the burst sound overlap whatever clip is playing, and it plays
				// only when the effect prefab is set.
				my_Audio.PlayOneShot(maxPowerSound[Random.Range(0,maxPowerSound.Count)]);
			}
		}
	}

	void ParticleEffectController(){
		if(particleEffect == null){
			return;
		}

		if(!particleEffect.activeSelf){
			if((GameMaster.instance.GameStatus == GameMaster.GamePlayStatus.MainMenu) ||
			   (GameMaster.instance.GameStatus == GameMaster.GamePlayStatus.InGame)){
				particleEffect.SetActive(true);
			}
		}
		else{
			if((GameMaster.instance.GameStatus != GameMaster.GamePlayStatus.MainMenu) &&
			   (GameMaster.instance.GameStatus != GameMaster.GamePlayStatus.InGame)){
				particleEffect.SetActive(false);
			}
		}
	}
}
