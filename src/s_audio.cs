/*
 * Central audio controller: the first instance to wake becomes a static singleton that other code
 * calls to play, stop or repitch sound effects, crossfade ambience and music, and pause audio.
 * Ambience and music each alternate between two sources through an index taken modulo 2. Ambience
 * volumes are faded each frame in Update, while music fades are started through Animator states.
 * Pausing affects the Sfx and Ambience children and switches the music low-pass filters.
 */
using UnityEngine;
using UnityEngine.Audio;

using UnityEngine.Events;

public class s_Audio : MonoBehaviour
{
	public TSfxNames sfx;
	public TClips clips;
	public TAmbience ambience;
	public TAmbiences ambiences_clips;
	public TMusic music;
	public TMusicTracks music_tracks;
	
	public AudioMixer mixer;
	
	public AudioLowPassFilter[] mus_lowPass;
	
	public Animator[] musicAnim;
	
	public float fadeSpeed = 1;
	
	public int levelNowPlayingTrack = -1;
	
	public static s_Audio instance = null;

	void Awake()
	{
		// Only the first instance is kept; later ones leave the static reference unchanged.
		if (instance == null) 
		{
			instance = this;
		}
	}
	// Use this for initialization
	void Start () 
	{
		UpdateVolume ();
	}
	
	void Update () 
	{
		// The source at ambience.index rises to 1 at fadeSpeed per second, and any other playing
		// source falls to 0 and is stopped. With index -1, both sources fade out.
		for (int i = 0; i < 2;i ++)
		{
			if (ambience.index == i)
			{
				if (ambience.ambience[i].volume<1)
				{
					ambience.ambience[i].volume +=Time.deltaTime* fadeSpeed;
					
					if (ambience.ambience[i].volume>=1)
					{
						ambience.ambience[i].volume = 1;
					}
				}

			}
			else if (ambience.ambience[i].isPlaying)
			{
				if (ambience.ambience[i].volume>0)
				{
					ambience.ambience[i].volume -=Time.deltaTime* fadeSpeed;
					
					if (ambience.ambience[i].volume<=0)
					{
						ambience.ambience[i].Stop();
						ambience.ambience[i].volume = 0;
					}
				}
			}
		}
	}
	
	public void UpdateVolume()
	{
		// Copies the stored volume settings into the mixer's exposed parameters, so it must be
		// called again whenever those settings change.
		mixer.SetFloat("musicVolume", s_Common.GetMusicVolume());
		
		mixer.SetFloat("sfxVolume", s_Common.GetSfxVolume());

	}
	
	
	public void PlaySfx(AudioSource sound)
	{			
		sound.Play();
	}

	public void PlaySfx(AudioSource sound, AudioClip iClip)
	{
		sound.clip = iClip;
		sound.Play();
	}
	
	public void PlaySfx(AudioSource sound, AudioClip[] randomClip)
	{			
		// The integer Random.Range excludes its maximum, so any element can be picked; the array
		// must not be empty.
		sound.clip = randomClip[ Random.Range(0, randomClip.Length) ];
		sound.Play();
	}

	public void StopSfx(AudioSource sound)
	{			
		sound.Stop();
	}
	
	public void ChangePitch (AudioSource sound, float iPitch)
	{
		sound.pitch = iPitch;
	}
	
	public void ChangeAmbience(AudioClip iClip, float iFadeSpeed)
	{
		fadeSpeed = iFadeSpeed;
		
		// The index cycles 0, 1, 0, and after a stop (-1 + 1) % 2 gives 0. The previous source
		// keeps playing until Update fades it out.
		ambience.index = (ambience.index+1) % 2;
	
		ambience.ambience[ambience.index].clip = iClip;
		ambience.ambience[ambience.index].volume = 0;
		ambience.ambience[ambience.index].Play();
			
	}
	
	public void ChangeAmbience(AudioClip iClip)
	{
		ChangeAmbience(iClip, 1);
	}
	
	public void StopAllAmbiences()
	{
		// An index of -1 matches no source, so Update fades out and stops both.
		ambience.index = -1;
	}
	

	public void ChangeMusic(AudioClip iClip)
	{
		// This guard skips the fade-out when the index is -1, which is not a valid array index.
		if (music.index >=0)
		{
			musicAnim[ music.index].Play("music_fade_out");
		}
		
		music.index = (music.index+1) % 2;
		
		music.music[music.index].clip = iClip;
		
		
		// The new track starts silent before the fade-in state plays.
		music.music[music.index].volume = 0;

		
		musicAnim[ music.index].Play("music_fade_in");

		music.music[music.index].Play();
			
	}

	public void StopMusic()
	{
		if (music.index >=0)
		{
			musicAnim[ music.index].Play("music_fade_out");
		}
		music.index = -1;
	}
	
	public void Pause(bool iPause)
	{
		// Expects children named "Sfx" and "Ambience", and each of their children must carry an
		// AudioSource.
		Transform sfx = transform.Find("Sfx").gameObject.transform;
		Transform amb = transform.Find("Ambience").gameObject.transform;
		
		int childCount;
		
		if (iPause)
		{	
			childCount = sfx.childCount;
			
			for (int i = 0; i < childCount; i ++)
			{
				sfx.GetChild(i).GetComponent<AudioSource>().Pause();
			}
			
			childCount = amb.childCount;
			
			for (int i = 0; i < childCount; i ++)
			{
				amb.GetChild(i).GetComponent<AudioSource>().Pause();
			}
			
			SetMusicLowPass(true);
		}
		else
		{
			childCount = sfx.childCount;
			
			for (int i = 0; i < childCount; i ++)
			{
				sfx.GetChild(i).GetComponent<AudioSource>().UnPause();
			}
			
			childCount = amb.childCount;
			
			for (int i = 0; i < childCount; i ++)
			{
				amb.GetChild(i).GetComponent<AudioSource>().UnPause();
			}
			
			SetMusicLowPass(false);
		}
		
	}
	
	public void SetMusicLowPass(bool value)
	{
		int count = mus_lowPass.Length;
		
		for (int i = 0; i < count; i ++)
		{
			mus_lowPass[i].enabled = value;
		}
	}
	
	public void StopAllLoopedSounds()
	{
		Transform sfx = transform.Find("Sfx").gameObject.transform;

		int childCount = sfx.childCount;

		for (int i = 0; i < childCount; i ++)
		{
			AudioSource sound = sfx.GetChild(i).GetComponent<AudioSource>();
			
			// Only looping sources are stopped; one-shot sounds play to their end.
			if (sound.loop)
			{
				sound.Stop();
			}
		}
		
	}
}
