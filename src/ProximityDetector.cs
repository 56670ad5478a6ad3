/*
 * Trigger on a bender's child object that assigns a passing ball to the parent bender. A ball that
 * is not attached drops both of its benders and takes this bender as primary. An attached ball
 * takes this one as secondary, replacing any earlier secondary, unless this is already its
 * primary.
 */
using UnityEngine;

public class ProximityDetector : MonoBehaviour {

	private BaseBender bender;

	void Awake() {
		bender = transform.parent.GetComponent<BaseBender>();	
	}

	void OnTriggerEnter2D(Collider2D obj) {
		if (obj.tag.CompareTo("Ball") == 0) {
			ConnectionReceiver ballConnection = obj.GetComponent<ConnectionReceiver>();
			// stillAttached is true while the ball is held by its primary bender.
			if (false == ballConnection.stillAttached) {
				if (ballConnection.baseBender)
					ballConnection.baseBender.DeactivateBender();
				if (ballConnection.secondaryBender)
					ballConnection.secondaryBender.DeactivateBender();
				ballConnection.baseBender = bender;
				bender.ball = obj.gameObject;
				bender.ActivateBender();
				bender.primaryBender = true;
			} else {
				// IDs are compared so the bender already holding the ball isn't added again as its
				// secondary.
				if (ballConnection.baseBender.ID != bender.ID) {
					if (ballConnection.secondaryBender)
						ballConnection.secondaryBender.DeactivateBender();
					ballConnection.secondaryBender = bender;
					bender.ball = obj.gameObject;
					bender.ActivateBender();
					bender.secondaryBender = true;
				}
			}
		}
	}

	void OnTriggerExit2D(Collider2D obj) {
		// Leaving the trigger drops only a secondary bender; a primary bender stays until it is
		// deactivated some other way.
		if (obj.tag.CompareTo("Ball") == 0 && bender.secondaryBender)
			bender.DeactivateBender();
	}
}
