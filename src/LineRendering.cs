using UnityEngine;
using System.Collections;

/// <summary>
/// Draws the ray from this object to a bender as a polyline with one vertex every 0.1 units.
/// </summary>
public class LineRendering : MonoBehaviour
{
	private Transform	benderTransform;
	
	private Transform	selfTransform;
	private LineRenderer lineRenderer;
	
	private float		lineLength;
	private int			lineSize;
	private float		angle;
	private float		thetaScale = 0.1f;				// Precisione del raggio
	
	private void Awake()
	{
		// Ottenimento degli oggetti d'interesse
		selfTransform = transform;
		lineRenderer = gameObject.GetComponent<LineRenderer>();
	}
	
	
	// Funzione d'attivazione del raggio attrattivo del bender al quale è associato
	public void StartDrawingLine(GameObject bender, Color color)
	{
		// Inizializzazione dei parametri
		lineRenderer.enabled = true;
		benderTransform = bender.transform;
		lineRenderer.material.color = color;
		
		// calcolo dell'angolo differenziato per il sistema relativo di riferimento legato al bender (rivedi le formule di trasf. punti)
		angle = StaticValues.Point_Origin_XaxisAngle(benderTransform.position, selfTransform.position);
		
		// Calcolo della dimensione del raggio
		lineLength = Vector3.Distance(selfTransform.position, benderTransform.position);
		// The vertex count is the length divided by 0.1, cut to an integer. For example, 2.35
		// units gives 23 vertices.
		lineSize = (int) (lineLength / thetaScale);
		
		// Impostazione del numero di vertici
		lineRenderer.SetVertexCount(lineSize);
		
		// Partenza della funzione di disegno
		StartCoroutine ("DrawDirectionalLine");
	}
	
	
	// Fine della coroutine
	public void StopDrawingLine()
	{
		lineRenderer.enabled = false;
		// Stopping by name works only while the string matches the name passed to StartCoroutine.
		StopCoroutine ("DrawDirectionalLine");
		benderTransform = null;
	}
	
	
	private IEnumerator DrawDirectionalLine()
	{
		while(true)
		{
			int i = 0;
			
			// Subtracting this object's own z rotation keeps the line aimed at the bender while
			// this object turns.
			for(float theta = 0; theta < lineLength; theta += thetaScale)
			{
				//Formule di riferimento (Cartesiana -> Polare)
			    Vector3 pos = new Vector3(Mathf.Cos((angle - selfTransform.eulerAngles.z)*Mathf.PI/180.0f)*theta , Mathf.Sin((angle - selfTransform.eulerAngles.z)*Mathf.PI/180.0f)*theta , selfTransform.position.z);
				// Guards the index, because float steps can produce more points than lineSize.
				if (i < lineSize)
				{
				    lineRenderer.SetPosition(i, pos);
				    i++;
				}
			}
			
			// Vogliamo il raggio bender->ball?
			angle = StaticValues.Point_Origin_XaxisAngle(benderTransform.position, selfTransform.position); 
			
			// Update dei parametri sovraelencati
			lineLength = Vector3.Distance(selfTransform.position, benderTransform.position);
			// Angle and length are updated after drawing, so each frame draws with the previous
			// frame's values.
			lineSize = (int) (lineLength / thetaScale);
			lineRenderer.SetVertexCount(lineSize);
			
			yield return null;
		}
	}
}
