using UnityEngine;

// Permette alla camera di seguire verticalmente il movimento della palla
public class CameraMovement : MonoBehaviour
{
	private Transform selfTransform;
	private Transform ballTransform;

	
	private void Start()
	{
		selfTransform = transform;
		ballTransform = GameObject.Find("Ball").transform;
	}
	
	/// <summary>
	/// The camera keeps the ball between 5 below and 13 above its centre, moving only when the ball
	/// leaves that band. X is always pinned to 0.
	/// </summary>
	private void Update()
	{
		// Se la palla raggiunge un punto oltre il campo di visuale upper...
		if (ballTransform.position.y > selfTransform.position.y + 13)
		{
			selfTransform.position = new Vector3(0, ballTransform.position.y - 13, selfTransform.position.z);
		}
		// Oppure il bottom, si sposta verso l'uno o verso l'altro
		if (ballTransform.position.y < selfTransform.position.y - 5)
		{
			selfTransform.position = new Vector3(0, ballTransform.position.y + 5, selfTransform.position.z);
		}
	}
}
