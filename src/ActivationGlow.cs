using UnityEngine;

/// <summary>
/// Shows or hides the glow by switching its whole object on or off.
/// </summary>
public class ActivationGlow : MonoBehaviour
{
	// Semplici metodi d'attivazione e deattivazione
	public void Activation()
	{
		gameObject.SetActive(true);
	}
	
	public void Deactivation()
	{
		gameObject.SetActive(false);
	}
}
