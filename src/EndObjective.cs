using UnityEngine;

// Definisce la fine del livello
public class EndObjective : MonoBehaviour
{
	private MenuActivation menuActivation; 	// Script che gestisce il protocollo di interazione coi menu
	
	private void Awake()
	{
		menuActivation = GameObject.FindGameObjectWithTag("LevelManager").GetComponent<MenuActivation>();	
	}
	
	
	private void Start()
	{
		// Hides the end menu when the scene starts.
		menuActivation.DeactivateEndMenu();
	}
	
	
	// Quando in collisione con la palla, si attiva il menu di fine livello e si 
	// disattiva la distruzione e l'azione fisica della palla fino a nuova indicazione
	private void OnTriggerEnter2D(Collider2D coll)
	{
		// The level is marked finished before the ball is frozen. The menu then receives the
		// remaining lives.
		if (coll.CompareTag("Ball"))
		{
			coll.GetComponent<BallLife>().LevelFinished();
			coll.rigidbody2D.isKinematic = true;
			menuActivation.ActivateEndMenu(coll.GetComponent<BallLife>().currentLife);
		}
	}
	
	private void Update()
	{
		// Turns 5° per frame, so spin speed depends on frame rate.
		transform.Rotate(Vector3.forward, 5.0f);
	}
}
