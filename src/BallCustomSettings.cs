using UnityEngine;
using System.Collections;

// Definisce le impostazioni di fisica della palla
public class BallCustomSettings : MonoBehaviour
{
	public bool		clampedVelocity;			// Se vogliamo la velocità della palla fissa
	
	public float	maxVelocityMagnitude;		// Parametro che fissa la velocità
	private Rigidbody2D selfRigidBody;
	
	private void Awake()
	{
		// Aggiorniamo le impostazioni
		selfRigidBody = transform.rigidbody2D;
		// The flag is read only in Awake, so changing it later neither starts nor stops the clamp.
		if (clampedVelocity)
		{
			StartCoroutine(ConstantSpeed());
		}
	}
	
	// Funzione per velocità costante
	private IEnumerator ConstantSpeed()
	{
		while(true)
		{
			// Each frame caps speed at maxVelocityMagnitude; slower motion is left unchanged.
			selfRigidBody.velocity = Vector2.ClampMagnitude(selfRigidBody.velocity, maxVelocityMagnitude);
			yield return null;
		}
	}
}
