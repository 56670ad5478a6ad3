using UnityEngine;

/// <summary>
/// All benders share one bender source, so a clip from any bender cuts off the one playing.
/// </summary>
public class SoundEffectsBender : SoundEffectsBase
{
	private void Awake()
	{
		audioManager = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();
	}
	
	// Quando richiamato, viene riprodotto il suono dell'attrazione
	public override void PlayClipDefault()
	{
		audioManager.PlaySoundBender(audioClipDefault, false);
	}
	
	/// <summary>
	/// Looping stays set on the shared source until another call changes it.
	/// </summary>
	public override void PlayClipDefault(bool loop)
	{
		audioManager.PlaySoundBender(audioClipDefault, loop);
	}
	
	// Quando richiamato, viene riprodotto il suono dell'esplosione
	public override void PlayClipAlternative()
	{
		audioManager.PlaySoundBender(audioClipAlternative, false);
	}
	
	public override void PlayClipAlternative(bool loop)
	{
		audioManager.PlaySoundBender(audioClipAlternative, loop);
	}
	
	// Quando richiamato, viene riprodotto il suono dell'interruzione dell'attrazione
	public override void PlayClipSeverConnection()
	{
		audioManager.PlaySoundBender(audioClipSeverConnection, false);
	}
	
	public override void PlayClipSeverConnection(bool loop)
	{
		audioManager.PlaySoundBender(audioClipSeverConnection, loop);
	}
}
