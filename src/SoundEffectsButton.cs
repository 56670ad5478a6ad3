using UnityEngine;

public class SoundEffectsButton : SoundEffectsBase
{
	private void Awake()
	{
		// Gestisce tutti i suoni dell'oggetto al quale è associato (unico per ogni oggetto)
		audioManager = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();
	}
	
	public override void PlayClipDefault()
	{
		audioManager.PlaySound(audioClipDefault);
	}
	
	/// <summary>
	/// Click handler that plays the default clip through the pooled sources, so it can overlap
	/// other effects.
	/// </summary>
	private void OnClick()
	{
		PlayClipDefault();
	}
}
