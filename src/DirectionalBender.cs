using UnityEngine;

// Questo script implementa un bender di tipo direzionale: la palla quando entra nel campo direzionale è soggetta ad una forza (impulso singolo) orientata dall'angolo dell'oggetto
public class DirectionalBender : BaseBender
{
	public float angle;
	public float force;
	public bool mixedVelocities;
	public bool used;
	private ConnectionReceiver receiver;
	
	/// <summary>
	/// The push angle is fixed in Awake from own and parent z rotation plus 90°, so rotating the
	/// bender later does not change it.
	/// </summary>
	private void Awake()
	{
		soundEffects = GetComponent<SoundEffectsBase>();
		// La z è il parametro rotazionale è lo stesso sembra a me
		angle = transform.localEulerAngles.z + transform.parent.eulerAngles.z + 90.0f;
	}
	
	// La palla viene catturata e soggetta a due forze contrapposte, calcolo dell'angolo orientativo e attrrazione nella direzione di tale angolo
	public override void ActivateBender()
	{
		used = true;
		
		// Without mixedVelocities, the prior velocity is dropped and only the push remains.
		if (!mixedVelocities)
		{
			ball.rigidbody2D.velocity = Vector2.zero;
		}
		
		ball.rigidbody2D.AddForce(new Vector2(Mathf.Cos(angle*Mathf.PI/180.0f), Mathf.Sin(angle*Mathf.PI/180.0f)) * force);
		
		soundEffects.PlayClipDefault();
	}
	
	// Il campo di forza nel bender viene eseguita egualmente a prescindere dal giocatore attaccato o meno
	private void OnTriggerEnter2D(Collider2D obj)
	{
		if(obj.CompareTag("Ball"))
		{
			ball = obj.gameObject;
			
			// used is cleared on each entry, so each entry can push once.
			used = false;
			receiver = obj.GetComponent<ConnectionReceiver>();
			// Pushes on entry when the ball is not held, or when its gravity is on.
			if(!receiver.stillAttached || obj.rigidbody2D.gravityScale > 0.0f)
			{
				ActivateBender();
			}
		}
	}
	
	// Il campo di forza del bender viene eseguita nuovamente per ogni istante in cui la pallina sta all'interno del cerchio di influenza
	private void OnTriggerStay2D(Collider2D obj)
	{
		// Tries again while inside, but only if no push has happened yet and the ball is not held.
		if(obj.CompareTag("Ball") && (!used && !receiver.stillAttached))
		{
			ActivateBender();
		}
	}
}
