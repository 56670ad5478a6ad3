using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Routes all sounds: pooled one-shot effects, plus one ball source and one bender source that each
/// play a single clip at a time.
/// </summary>
public class AudioManager : MonoBehaviour
{
	public AudioSource				musicSource;
	public AudioSource				ballAudioSource;
	public AudioSource				benderAudioSource;
	public List<AudioSource>		aSourcePool = new List<AudioSource>();
	
	private void Start()
	{
		// Inizializzazione delle preferenze dei volumi
		if (!PlayerPrefs.HasKey("VolumeMusic") || !PlayerPrefs.HasKey("VolumeSoundEffects"))
		{
			// Defaults are written when either key is missing, so one lost key resets both: music
			// to 0.2, effects to full volume.
			PlayerPrefs.SetFloat("VolumeMusic", 0.2f);
			PlayerPrefs.SetFloat("VolumeSoundEffects", 1f);
			PlayerPrefs.Save();
		}
		
		// Inizializzazione del volume degli effetti sonori
		for(int i = 0; i < aSourcePool.Count; i++)
		{
			aSourcePool[i].volume = PlayerPrefs.GetFloat("VolumeSoundEffects");
		}
		
		// Inizializzazione del volume della musica
		musicSource = GameObject.FindGameObjectWithTag("LevelMusic").GetComponent<AudioSource>();
		musicSource.volume = PlayerPrefs.GetFloat("VolumeMusic");
		// Music is capped at 0.2, and a higher stored value is written back as 0.2.
		if (musicSource.volume > 0.2f)
		{
			PlayerPrefs.SetFloat("VolumeMusic", 0.2f);
			musicSource.volume = PlayerPrefs.GetFloat("VolumeMusic");
		}
	}
	
	
	// Funzione generica di suoneria, suo utilizzo vale per tutti i suoni eccetto quelli dei benders
	// quelli sono tenuti in considerazione in maniera diversa
	public void PlaySound(AudioClip clip)
	{
		// Uses the first idle pooled source. If all are busy, source 0 is cut off and reused, so
		// the pool must hold at least one source.
		for(int i = 0; i < aSourcePool.Count; i++)
		{
			if (!aSourcePool[i].isPlaying)
			{
				aSourcePool[i].clip = clip;
				aSourcePool[i].Play();
				return;
			}
		}
		
		aSourcePool[0].clip = clip;
		aSourcePool[0].Play(); // tacciamolo se non viene trovaato alcun audiosource libero
	}
	
	
	// Funzione del suono della palla
	public void PlaySoundBall(AudioClip clip, bool loop)
	{
		ballAudioSource.loop = loop;
		ballAudioSource.clip = clip;
		ballAudioSource.Play();
	}
	
	
	// Funzione del suono dei benders
	public void PlaySoundBender(AudioClip clip, bool loop)
	{
		benderAudioSource.loop = loop;
		benderAudioSource.clip = clip;
		benderAudioSource.Play();
	}
	
	
	// Cambio del volume degli effetti sonori (attivazione e disattivazione)
	public void ChangeVolumeSoundEffects()
	{
		for(int i = 0; i < aSourcePool.Count; i++)
		{
			// Flips each source between 0 and 1 (1 becomes 0, 0 becomes 1). A value like 0.3 would
			// become 0.7.
			aSourcePool[i].volume = Mathf.Abs(aSourcePool[i].volume - 1.0f);
		}
		
		// Saves source 0's volume as the shared setting, which holds only while all pooled sources
		// stay in step.
		PlayerPrefs.SetFloat("VolumeSoundEffects", aSourcePool[0].volume);
	}
	
	
	// Cambio del volume della musica (attivazione e disattivazione)
	public void ChangeVolumeMusic()
	{
		// Flips music between 0.2 and 0, matching the cap applied in Start.
		musicSource.volume = Mathf.Abs(musicSource.volume - 0.2f);
		
		PlayerPrefs.SetFloat("VolumeMusic", musicSource.volume);
	}
}
