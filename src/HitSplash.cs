using UnityEngine;
using System.Collections;

// Questo script è associato alla grafica della collisione, per l'animazione in seguito all'avvenuta collisione di impatto
public class HitSplash : MonoBehaviour
{
	/// <summary>
	/// One splash is reused for every hit; a new hit cancels the pending reset and restarts the
	/// effect.
	/// </summary>
	private Animator 	animator;
	private Transform	selfTransform;
	
	// Varie mappature delle variabili delle animazioni
	private int hitParamHash = Animator.StringToHash("Hit");			
	private int resetParamHash = Animator.StringToHash("Reset");			
	
	
	private void Awake()
	{
		// Ottenimento degli oggetti d'interesse e reset
		selfTransform = transform;
		animator = GetComponent<Animator>();
	}
	
	
	// Funzione di attivazione della splash
	public void Activation(Vector2 location, float angle)
	{
		//Ri-inizializzazione degli attributi
		Reset();
		
		//Inizializzazione della posizione
		selfTransform.localEulerAngles = new Vector3(0, 0, angle + 90);
		// The rotation is the contact angle plus 90°; the position is the contact point in world
		// space.
		selfTransform.position = location;
		
		//Partenza dell'animazione
		animator.SetTrigger(hitParamHash);
		
		//Punto di reset post animazione
		StartCoroutine(Wait(StaticValues.hitSplashAnimationDuration));
	}
	
	
	// Reset della splash verso lo stato base
	private void Reset()
	{
		// Stoppa tutte le eventuali coroutine in esecuzione
		StopAllCoroutines();
		
		// Trigger dell'animazione di ripristino
		animator.SetTrigger(resetParamHash);
		
		// Come per la rotazione, la posizione anche la località...
		selfTransform.localPosition = Vector2.zero;
	}
	
	// Funzione serve per far partire l'animazione della splash con una precisa 
	// tempistica renderendo l'effetto meno frigido...
	private IEnumerator Wait(float time)
	{
		// Returns to rest 0.4 s after the hit. Reset also stops all coroutines, so overlapping
		// hits never stack resets.
		yield return new WaitForSeconds(time);
		Reset();
	}
}
