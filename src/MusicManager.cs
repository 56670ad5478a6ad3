using UnityEngine;

// La musica deve essere gestita in maniera indipendente
public class MusicManager : MonoBehaviour
{
	/// <summary>
	/// Keeps the music object across scene loads, so each level does not restart playback.
	/// </summary>
	private void Start()
	{
		// Serve per non distruggere determinati oggetti
		// per cui sarà necessario fare una nuova istanza individuale
		DontDestroyOnLoad(gameObject);
		
		audio.Play();
	}
}
