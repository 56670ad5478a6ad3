using UnityEngine;

/// <summary>
/// All ball clips go to the one ball source, so a new clip cuts off the clip still playing.
/// </summary>
public class SoundEffectsBall : SoundEffectsBase
{	
	private void Awake()
	{
		audioManager = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();
	}
	
	// Quando richiamato, viene riprodotto il suono dell'impatto
	public override void PlayClipDefault()
	{
		audioManager.PlaySoundBall(audioClipDefault, false);
	}
	
	/// <summary>
	/// The loop flag stays on the ball source until the next call sets it again.
	/// </summary>
	public override void PlayClipDefault(bool loop)
	{
		audioManager.PlaySoundBall(audioClipDefault, loop);
	}
	
	// Quando richiamato, viene riprodotto il suono della morte
	public override void PlayClipAlternative()
	{
		audioManager.PlaySoundBall(audioClipAlternative, false);
	}
	
	public override void PlayClipAlternative(bool loop)
	{
		audioManager.PlaySoundBall(audioClipAlternative, loop);
	}
	
	// Quando richiamato, viene riprodotto il suono dell'interruzione del collegamento
	public override void PlayClipSeverConnection()
	{
		audioManager.PlaySoundBall(audioClipSeverConnection, false);
	}
	
	public override void PlayClipSeverConnection(bool loop)
	{
		audioManager.PlaySoundBall(audioClipSeverConnection, loop);
	}
}
