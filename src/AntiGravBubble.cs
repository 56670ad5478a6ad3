using UnityEngine;

// Script che gestisce le pulsazioni del campo antigravitazionale associato ai bubbles
public class AntiGravBubble : MonoBehaviour
{
	private Transform selfTransform;
	
	// Parametri per la pulsazione
	public float XscaleTarget;
	public float stepPulse;
	private float XscaleInit;
	private float Xscale;
	private float currentTarget;
	
	/// <summary>
	/// The scale pulses between the starting x scale and XscaleTarget at stepPulse units per
	/// second, with y following x.
	/// </summary>
	private void Start()
	{
		// Inizializzazione degli attributi
		selfTransform = transform;
		XscaleInit = selfTransform.localScale.x;
		Xscale = XscaleInit;
		currentTarget = XscaleTarget;
	}
	
	private void Update()
	{
		// Pulsazione del campo visivo il quale fa capire al giocatore la portata massima della forza antigrav
		Xscale = Mathf.MoveTowards(Xscale, currentTarget, stepPulse * Time.deltaTime);
		if (Mathf.Approximately(Xscale, currentTarget))
		{
			// The exact comparisons work because currentTarget is only ever set to one of those
			// two values.
			if(currentTarget == XscaleTarget)
			{
				currentTarget = XscaleInit;
			}
			else if (currentTarget == XscaleInit)
			{
				currentTarget = XscaleTarget;	
			}
		}
		
		selfTransform.localScale = new Vector2(Xscale, Xscale);
	}
}
