/*
 * Keeps one background music player alive across scenes and swaps between three music clips. It
 * mutes or unmutes the player in response to GameMaster events and a saved preference.
 */
using UnityEngine;

public class BackgroundMusicController : MonoBehaviour {
	public static BackgroundMusicController instance
	{
		get;
		private set;
	}

	public AudioSource audioToMute;
	public AudioClip music_Origin;
	public AudioClip music_Halloween;
	public AudioClip music_Xmas;

	void Awake()
	{
		// The first instance survives scene loads and later copies destroy their own GameObject.
		// The saved music flag defaults to on.
		if (instance == null)
		{
			instance = this;
			
			DontDestroyOnLoad(instance);
			
			if (!PlayerPrefs.HasKey("musicIsOn"))
			{
				PlayerPrefs.SetString("musicIsOn" , "isOn");
			}
		}
		else 
		{
			Destroy(this.gameObject);
		}
	}
	
	void Start () {
		GameMaster.MusicMuteEvent += MusicIsMute;
		GameMaster.MusicUnmuteEvent += MusicUnmute;
		
		// Restores the saved state; a stored value other than "isOn" or "isOff" leaves the mute
		// flag unchanged.
		if (!PlayerPrefs.HasKey("musicIsOn"))
		{
			MusicUnmute();
		}
		else
		{
			if (PlayerPrefs.GetString("musicIsOn") == "isOn")
			{
				MusicUnmute();
			}
			else if (PlayerPrefs.GetString("musicIsOn") == "isOff")
			{
				MusicIsMute();
			}
		}
	}
	
	void Update () {
	}

	public void ChangeMusic(string music)
	{
		// Any name other than "halloween" or "xmas" falls back to the original track. Each branch
		// returns early if its clip is already set, so the music is not restarted.
		switch (music)
		{
			case "halloween":
				if (audioToMute.clip == music_Halloween)
				return;
				audioToMute.clip = music_Halloween;
				audioToMute.Play();
				Debug.Log("change music halloween");
				break;
			case "xmas":
				if (audioToMute.clip == music_Xmas)
				return;
				audioToMute.clip = music_Xmas;
				audioToMute.Play();
				Debug.Log("change music halloween");
				break;
			default:
				if (audioToMute.clip == music_Origin)
				return;
				audioToMute.clip = music_Origin;
				audioToMute.Play();
				Debug.Log("change music origin");
				break;
		}
	}

	
	void OnDestroy()
	{
		GameMaster.MusicMuteEvent -= MusicIsMute;
		GameMaster.MusicUnmuteEvent -= MusicUnmute;
	}
	
	private void MusicIsMute()
	{
		audioToMute.mute = true;
	}
	
	private void MusicUnmute()
	{
		audioToMute.mute = false;
		if (!audioToMute.isPlaying)
		{
			audioToMute.Play();
		}
	}

	public AudioSource GetAudioSource()
	{
		return audioToMute;
	}
}
