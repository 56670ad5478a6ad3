using UnityEngine;
using System.Collections;

// Associato alla palla e gestore delle interazioni dei campi magnetici con pallline eventuali!
public class ConnectionReceiver : MonoBehaviour
{
	/// <summary>
	/// baseBender is the bender in control. secondaryBender waits and is promoted when the base one
	/// lets go.
	/// </summary>
	public BaseBender	 	baseBender; 		// Il primo bender al quale è associata la palla
	public BaseBender	 	secondaryBender;	// Il secondo bender al quale è associata la palla
	private Transform 		selfTransform;
	public bool				stillAttached;		// Flag di attaccata la palla o no
	
	// Parametri associati al comportamento generico e anti-bomba
	private BallLife		ballLife;
	private bool			wasHit;
	private HitSplash		hitSplash;
	
	
	private void Awake()
	{
		selfTransform = transform;
		ballLife = GetComponent<BallLife>();
		hitSplash = GameObject.Find("HitSplash").GetComponent<HitSplash>();
	}
	
	
	// Funzione d'urto, solo con le pareti casomai vogliamo arricchirlo per collisioni successive
	private void OnCollisionEnter2D(Collision2D coll)
	{
		if (coll.gameObject.CompareTag("Wall"))
		{
			// Si calcola l'angolo fra wall e ball (sarà fondamentale per le due feature aggiuntive)
			float angle = StaticValues.Point_Origin_XaxisAngle(coll.contacts[0].point, selfTransform.position);
			// wasHit debounces contact: at most one life is lost per 0.1 s, the window set by
			// Wait.
			if (!wasHit)
			{
				// Si rimuove la vita, si prepara la splash relativa
				ballLife.DeductLife();
				wasHit = true;
				hitSplash.Activation(coll.contacts[0].point, angle);
				StartCoroutine(Wait());
			}
			
			// A wall hit while the ball is held breaks the link and hands control to the secondary
			// bender, if there is one.
			if (stillAttached)
			{
				// Se il primo bender è rimasto collegato al player...
				baseBender.DestroyConnection();
				CheckBenderProximity();
			}
			
			// Si prepara il rimbalzo
			StartCoroutine(BounceOffWall(angle));
		}
	}
	
	
	// Vediamo se c'è il secondario, scambiamolo col principale
	public void CheckBenderProximity()
	{
		// The old base bender is deactivated before the swap, so its flags and references to the
		// ball are cleared.
		if (secondaryBender)
		{
			baseBender.DeactivateBender();
			baseBender = secondaryBender;
			baseBender.primaryBender = true;
			baseBender.secondaryBender = false;
			secondaryBender = null;
		}
	}
	
	// Aspetto finché la collisione non termina...
	private IEnumerator Wait()
	{
		yield return new WaitForSeconds(0.1f);
		wasHit = false;
	}
	
	// Simil pool 2D tra PI e 2*PI si rimbalza di nuovo
	private IEnumerator BounceOffWall(float angle)
	{
		// The bounce force is applied after the physics step that resolved the collision.
		yield return new WaitForFixedUpdate();
		// Se era tra PHI e theta (PI - PHI), non fare nulla...
		if ( angle > 45.0f && angle < 135.0f)
		{
			
		}
		else
		{
			// Piccola variazione angolare...
			angle += 180.0f + Random.Range(-30.0f, 30.0f);
			
			// Applicazione della forza di rimbalzo
			selfTransform.rigidbody2D.AddForce(
			new Vector2(

			Mathf.Cos(angle*Mathf.PI/180.0f), 
			Mathf.Sin(angle*Mathf.PI/180.0f)

			)*100.0f);
		}
	}
}
