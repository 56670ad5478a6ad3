using UnityEngine;

// Questo è lo script generale per il bender, variabili comuni o metodi che successivamente andranno overridati
public class BaseBender : MonoBehaviour
{
	/// <summary>
	/// Shared state for all bender kinds. The virtuals are empty, so a subclass may ignore
	/// activation, deactivation or disconnection.
	/// </summary>
	public int ID;
	public bool activated;
	public bool stillAttached;
	
	public GameObject 		ball;
	public BenderRay		benderRay;
	public ActivationGlow	activationGlow;
	
	/// <summary>
	/// Set by touch input and cleared by each bender's own loop once acted on.
	/// </summary>
	public bool defaultPressed;				// Questisono dei flag per le interazioni touch
	public bool defaultReleased;
	public bool alternativePressed;
	public bool alternativeReleased;
	
	public bool primaryBender;				// Check del bender primario o secondario
	public bool secondaryBender;
	
	public Animator		animatorComponent;
	public SoundEffectsBase		soundEffects;


	public virtual void ActivateBender()
	{
		
	}
	
	public virtual void DeactivateBender()
	{
		
	}
	
	public virtual void DestroyConnection()
	{
		
	}
}
