using UnityEngine;
using System.Collections;

// Questo script implementa il bender di tipo controlleable
public class MomentumBender : BaseBender
{
	// Riferimenti
	private Transform selfTransform;
	private ConnectionReceiver ballConnection;
	private Vector2 tempVelocity;
	private int attachedHash = Animator.StringToHash("Attached");

	// Valutazioni (ri)inizializzazione
	private void Awake()
	{
		selfTransform = transform;
		// ID come somma di y alzata a 100 e x riportato nello 0
		ID = Mathf.RoundToInt(selfTransform.position.y) * 100 + Mathf.RoundToInt(selfTransform.position.x);
		benderRay = selfTransform.Find("Ray").GetComponent<BenderRay>();
		activationGlow = transform.Find("ActivationGlow").GetComponent<ActivationGlow>();
		animatorComponent = GetComponent<Animator>();
		soundEffects = GetComponent<SoundEffectsBase>();
	}
	
	// Attivazione del bender
	public override void ActivateBender()
	{		
		activationGlow.Activation();
		activated = true;
		ballConnection = ball.GetComponent<ConnectionReceiver>();
		
		// Each activation starts a new loop, which ends once activated is false.
		StartCoroutine(BenderCoroutine());
	}
	
	// Deattiviamo le possibili opzioni del bender
	public override void DeactivateBender()
	{
		activated = false;
		stillAttached = false;
		activationGlow.Deactivation();
		
		if (primaryBender)
		{
			primaryBender = false;
			ballConnection.baseBender = null;
			animatorComponent.SetBool(attachedHash, false);
		}
		if (secondaryBender)
		{
			secondaryBender = false;
			ballConnection.secondaryBender = null;
		}
		
		defaultPressed = false;
		defaultReleased = false;
		alternativePressed = false;
		alternativeReleased = false;
	}
	
	// Sulla base dei flag delle interazioni, si attiva la relativa azione interna al metodo stesso
	private IEnumerator BenderCoroutine()
	{
		while(activated)
		{
			// Order within one frame is catch, then swap, then release. A press and release in the
			// same frame catch and let go at once.
			if (defaultPressed)
			{
				defaultPressed = false;
				Catch();
			}
			
			if (alternativePressed && stillAttached)
			{
				alternativePressed = false;
				alternativeReleased = false; // Altrimenti attaccati e patch...
				SwapPlaces();
			}
			
			if (defaultReleased)
			{
				defaultReleased = false;
				Release();
			}
			
			yield return null;
		}
	}
	
	
	// Attacco
	private void Catch()
	{
		stillAttached = true;
		ballConnection.stillAttached = true;
		// The ball's velocity is saved for Release. The ball then becomes a trigger with no
		// gravity and no speed, so it hangs on the ray.
		tempVelocity = ball.rigidbody2D.velocity;
		ball.collider2D.isTrigger = true;
		ball.rigidbody2D.isKinematic = true;
		ball.rigidbody2D.gravityScale = 0;
		ball.rigidbody2D.velocity = Vector2.zero;
		ball.rigidbody2D.isKinematic = false;
		animatorComponent.SetBool(attachedHash, true);
		benderRay.ActivateRay();
		
		soundEffects.PlayClipDefault();
	}
	
	// in caso di separazione ...
	private void Release()
	{
		stillAttached = false;
		
		ballConnection.stillAttached = false;
		if (ballConnection.collider2D.isTrigger)
		{
			ballConnection.collider2D.isTrigger = false;
		}
		
		// Restores the velocity saved at catch, with x flipped once for each swap made while held.
		ball.rigidbody2D.velocity = tempVelocity;
		ball.rigidbody2D.gravityScale = 1;
		animatorComponent.SetBool(attachedHash, false);
		
		benderRay.DeactivateRay();
		
		soundEffects.PlayClipSeverConnection();
		
		// After release, a waiting secondary bender takes over.
		ballConnection.CheckBenderProximity();
	}
	
	// Scambio delle posizioni, diverso dal dash in quanto viene eliminato lo spazio fra le bubbles
	private void SwapPlaces()
	{
		// Mirrors the ball across the bender's x and leaves y unchanged. For example, bender x 2
		// and ball x 5 give -1.
		ball.transform.position = new Vector2(selfTransform.position.x + (selfTransform.position.x - ball.transform.position.x), ball.transform.position.y);
		// Flips the saved x velocity so release continues the mirrored motion.
		tempVelocity = new Vector2(tempVelocity.x * -1f, tempVelocity.y);
		
		soundEffects.PlayClipAlternative();
	}
	
	// This is diverso dal release !!!!
	public override void DestroyConnection()
	{
		// Releases only while held; unlike DeactivateBender, this leaves the bender active.
		if (stillAttached)
		{
			Release();
		}
	}
}
