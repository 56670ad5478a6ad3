using UnityEngine;

// Script associato al bender che gestisce le interazioni con l' EasyTouch
public class BenderControls : MonoBehaviour
{
	public BaseBender baseBender;
	
	/// <summary>
	/// Subscriptions follow the enabled state. Removing handlers in both OnDisable and OnDestroy is
	/// harmless, since removing an absent handler does nothing.
	/// </summary>
	public void OnEnable()
	{
		EasyTouch.On_TouchStart += new EasyTouch.TouchStartHandler (On_TouchStart);
		EasyTouch.On_TouchUp += new EasyTouch.TouchUpHandler(On_TouchUp);
	}
	
	public void OnDisable()
	{
		UnsubscribeEvent();
	}
	
	public void OnDestroy()
	{
		UnsubscribeEvent();	
	}
	
	public void UnsubscribeEvent()
	{
		EasyTouch.On_TouchUp -= On_TouchUp;
		EasyTouch.On_TouchStart -= On_TouchStart;
	}
	
	// Se inizia un tocco che interagisce col bender
	public void On_TouchStart(Gesture gesture)
	{
		// Per determinare di quale bender si tratta, utilizziamo l'associazione ad esso
		baseBender = gameObject.GetComponent<ConnectionReceiver>().baseBender;
		
		// Se il limite della schermata è stato passato...
		if(baseBender)
		{
			// Se il dito premuto è il primo, assegna il flag del primo dito abbassato
			if (gesture.fingerIndex == 0)
			baseBender.defaultPressed = true;
			
			// Idem per il secondo, ad ogni condizione aggiuntiva se ne aggiunge un'altro if
			if (gesture.fingerIndex == 1)
			baseBender.alternativePressed = true;
		}
	}
	
	// Stesso comportamento ma quando si interrompe il dito dallo schermo
	public void On_TouchUp(Gesture gesture)
	{
		// Uses the bender found at the last touch start. A release counts only while the ball is
		// held: finger 0 catches or releases, finger 1 swaps.
		if (baseBender)
		{
			if(gesture.fingerIndex == 0 && baseBender.stillAttached)
			baseBender.defaultReleased = true;
		
			if(gesture.fingerIndex == 1 && baseBender.stillAttached)
			baseBender.alternativeReleased = true;
		}
	}
}
