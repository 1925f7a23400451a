/*
 * Holds one ambient audio source that survives scene loads, muted and unmuted by GameMaster's
 * static sound events. Duplicates from later loads destroy themselves.
 */
using UnityEngine;

public class EnviromentSoundController : MonoBehaviour {

	public AudioSource audioToMute;

	public static EnviromentSoundController instance
	{
		get;
		private set;
	}

	void Awake()
	{
		if(instance == null)
		{
			instance = this;
			DontDestroyOnLoad(instance);
		}else{
			Destroy(gameObject);
		}
	}


	// Use this for initialization
	void Start () {
				GameMaster.SoundMuteEvent += SoundIsMute;
				GameMaster.SoundUnmuteEvent += SoundUnmute;
				// Only a saved value of isOn unmutes and starts playback here; otherwise the
				// source keeps its initial mute state.
				if(PlayerPrefs.GetString("soundIsOn") == "isOn")
				{
					SoundUnmute();
				}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
		void OnDestroy()
		{
				// The events are static, so without this they would keep calling into a destroyed
				// instance.
				GameMaster.SoundMuteEvent -= SoundIsMute;
				GameMaster.SoundUnmuteEvent -= SoundUnmute;
		}

		private void SoundIsMute()
		{
				audioToMute.mute = true;
		}
		private void SoundUnmute()
		{
				audioToMute.mute = false;

				if(!audioToMute.isPlaying)
				{
					audioToMute.Play();
				}

		}
		public AudioSource GetAudioSource()
		{
				return audioToMute;
		}
}
