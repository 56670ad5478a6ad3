using UnityEngine;
using System.Collections;

// Associato ad ogni bender in modo da far agire il raggio offerto dalle componenti cla classe padre
public class BenderRay : MonoBehaviour
{
	// Riferimenti per la funzione angolari e xScale dei benders
	private Transform selfTransform;
	private Transform benderTransform;
	private Transform ballTransform;
	
	private float angle;
	private float distance;
	private float selfXScale;
	private bool activated;
	
	/// <summary>
	/// The parent is taken as the bender, so this object must sit under a BaseBender.
	/// </summary>
	private void Awake()
	{
		// Ottenimento degli oggetti da interesse
		selfTransform = transform;
		benderTransform = selfTransform.parent.transform;
		
		// Scale orizzontale iniziale per determinare l'effettiva larghezza della forza magnetica
		selfXScale = selfTransform.localScale.x;
	}
	
	// Si attiva il raggio a seguito di attivazione del bender
	public void ActivateRay()
	{
		gameObject.SetActive(true);
		// The loop stops when the flag clears, and deactivating the object also stops the
		// coroutine.
		activated = true;
		ballTransform = benderTransform.GetComponent<BaseBender>().ball.transform;
		StartCoroutine(DrawRay());
	}
	
	// In caso di rilascio...
	public void DeactivateRay()
	{
		activated = false;
		gameObject.SetActive(false);
	}
	
	// Funzione per rendere dinamici sti benders
	private IEnumerator DrawRay()
	{
		while(activated)
		{
			// Calcolo dell'angolo relativo a benders, raggio di alcance
			angle = StaticValues.Point_Origin_XaxisAngle(ballTransform.position, benderTransform.position);
			distance = Vector2.Distance(ballTransform.position, benderTransform.position);
			
			// Scale prospettico per determinare il raggio dello scaling relativo offerto dal bender
			selfTransform.localScale = new Vector2(distance * selfXScale, selfTransform.localScale.y);
			
			// Orientamento e posizione relativa al bender, non possiamo proprio esimersi dalla trigonometria
			selfTransform.localEulerAngles = new Vector3(0, 0, angle);
			// Offset along the angle by (distance − distance·scale)/4. For example, distance 6 and
			// scale 0.5 give 0.75.
			selfTransform.localPosition = new Vector2(Mathf.Cos(angle * Mathf.PI / 180.0f)*((distance - distance * selfXScale) / 4.0f), 
			                                          Mathf.Sin(angle * Mathf.PI / 180.0f)*((distance - distance * selfXScale) / 4.0f));
			
			yield return null;
		}
	}
}
