/*
 * While enabled, keeps an AudioSource's mute flag in line with GameMaster's mute and unmute
 * events, and sets its starting state when enabled.
 */
using UnityEngine;

public class MuteSoundEvent : MonoBehaviour {
	public AudioSource audioToMute;
	
	void OnEnable()
	{
		GameMaster.SoundMuteEvent += SoundIsMute;

		GameMaster.SoundUnmuteEvent += SoundUnmute;

		if(GameMaster.instance)
		{
			if(GameMaster.instance.MuteSound)
			{
				SoundIsMute();
			}
			else
			{
				SoundUnmute();
			}
		}

		// This check runs after the GameMaster check and overrides it. Any value other than
		// "isOn", including a missing key, mutes the audio.
		if(PlayerPrefs.GetString("soundIsOn") == "isOn")
		{
			SoundUnmute();
		}
		else
		{
			SoundIsMute();
		}
	}
	
	void OnDisable()
	{
		// Removing the handlers stops the static events from calling this component while it is
		// disabled.
		GameMaster.SoundMuteEvent -= SoundIsMute;
		GameMaster.SoundUnmuteEvent -= SoundUnmute;
	}

	void SoundIsMute()
	{
		audioToMute.mute = true;
	}

	
	void SoundUnmute()
	{
		audioToMute.mute = false;
	}
}
