/*
 * Bender that, when connected, drives the ball toward itself at a fixed speed, or away from itself
 * while pushing. Input flags inherited from BaseBender are polled each frame by BenderCoroutine
 * while the bender is activated. A press connects, the alternative press and release switch push
 * and pull, and a release severs the connection.
 */
using UnityEngine;
using System.Collections;

public class Push_PullBender : BaseBender {

	public Rigidbody2D ballBody;
	Transform ballTransform;
	ConnectionReceiver ballConnection;
	
	public float direction;
	public Transform selfTransform;

	public float reverse = 1;

	private int attachedHash = Animator.StringToHash("Attached");

	void Awake() {
		selfTransform = transform;
		// ID comes from the rounded position, e.g. (7.6, 3.2) gives 3 * 100 + 8 = 308.
		ID = Mathf.RoundToInt(selfTransform.position.y) * 100 + Mathf.RoundToInt(selfTransform.position.x);
		benderRay = selfTransform.Find("Ray").GetComponent<BenderRay>();
		activationGlow = transform.Find("ActivationGlow").GetComponent<ActivationGlow>();
		animatorComponent = GetComponent<Animator>();
		soundEffects = GetComponent<SoundEffectsBase>();
	}

	public override void ActivateBender() {
		activationGlow.Activation();
		activated = true;
		// ball must already be set, which ProximityDetector does before calling this.
		ballConnection = ball.GetComponent<ConnectionReceiver>();
		StartCoroutine(BenderCoroutine());
	}
	public override void DeactivateBender() {
		activated = false;
		stillAttached = false;
		activationGlow.Deactivation();
		if (primaryBender) {
			primaryBender = false;
			ballConnection.baseBender = null;
			animatorComponent.SetBool(attachedHash, false);
		}
		if (secondaryBender) {
			secondaryBender = false;
			ballConnection.secondaryBender = null;
		}
		defaultPressed = false;
		defaultReleased = false;
		alternativePressed = false;
		alternativeReleased = false;

		// Resetting to 1 makes the next connection start by pulling.
		reverse = 1;
	}
	IEnumerator BenderCoroutine() {
		while (activated) {
			// Each flag is cleared as it is handled, so one press acts once; the loop ends when
			// DeactivateBender clears activated.
			if (defaultPressed) {
				defaultPressed = false;
				MakeConnection();
			}
			if (alternativePressed &&stillAttached) {
				alternativePressed = false;
				Push();
			}
			if (alternativeReleased) {
				alternativeReleased = false;
				Pull ();
			}
			if (defaultReleased && stillAttached) {
				defaultReleased = false;
				SeverConnection();
			}
			yield return null;
		}
	}

	void MakeConnection() {
		stillAttached = true;
		ballConnection.stillAttached = true;
		ballTransform = ball.transform;
		ballBody = ball.rigidbody2D;
		// Gravity is switched off so the per-frame velocity alone moves the ball.
		ballBody.gravityScale = 0;
		ballBody.velocity = Vector2.zero;
		StartCoroutine(TranslateToBender());
		animatorComponent.SetBool(attachedHash, true);
		benderRay.ActivateRay();
		soundEffects.PlayClipDefault(true);
	}
	void SeverConnection() {
		ballConnection.stillAttached =false;
		stillAttached = false;
		ballBody.velocity = Vector2.zero;
		// Gravity and a zero velocity hand the ball back to normal falling.
		ballBody.gravityScale = 1;
		animatorComponent.SetBool(attachedHash, false);
		benderRay.DeactivateRay();
		soundEffects.PlayClipSeverConnection();
		// The ball then looks for another bender near it.
		ballConnection.CheckBenderProximity();
	}
	IEnumerator TranslateToBender() {
		while (stillAttached) {
			direction = StaticValues.Point_Origin_XaxisAngle(selfTransform.position, ballTransform.position);
			// The angle is in degrees, so it is converted for Cos and Sin; 90 gives (0, 5) when
			// pulling, and reverse = -1 flips it to (0, -5) for pushing.
			ballBody.velocity = new Vector2(Mathf.Cos(direction * Mathf.Deg2Rad), Mathf.Sin(direction * Mathf.Deg2Rad)) * 5 * reverse;
			yield return null;
		}
	}

	void Push() {
		reverse = -1;
	}

	void Pull() {
		reverse = 1;
	}

	public override void DestroyConnection() {
		// Pull runs first so reverse is back to 1 even when nothing is attached.
		Pull ();
		if (stillAttached)
			SeverConnection();
	}
}
