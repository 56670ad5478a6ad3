/*
 * Bender that hangs the ball from a SpringJoint2D like a pendulum and can kick it along its swing.
 * BenderCoroutine polls the inherited input flags each frame while activated. A press attaches the
 * joint, the alternative press applies a boost no more often than coolDown allows, and a release
 * detaches it. Each handled flag is cleared so one press acts once.
 */
using UnityEngine;
using System.Collections;

public class SwingBender : BaseBender {

	SpringJoint2D springJoint;
	public float forceToApply = 750;

	ConnectionReceiver ballConnection;

	private int attachedHash = Animator.StringToHash("Attached");
	private float lastActivation;
	public float coolDown;

	void Awake() {
		springJoint = gameObject.GetComponent<SpringJoint2D>();
		ID = Mathf.RoundToInt(transform.position.y) * 100 + Mathf.RoundToInt(transform.position.x);
		benderRay = transform.Find("Ray").GetComponent<BenderRay>();
		activationGlow = transform.Find("ActivationGlow").GetComponent<ActivationGlow>();
		animatorComponent = GetComponent<Animator>();
		soundEffects = GetComponent<SoundEffectsBase>();
	}

	public override void ActivateBender() {
		activationGlow.Activation();
		activated = true;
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
	}

	IEnumerator BenderCoroutine() {
		while (activated) {
			if (defaultPressed) {
				defaultPressed = false;
				AttachPendulum();
			}
			if (alternativePressed && stillAttached) {
				alternativePressed = false;
				// The release flag is dropped here too, so a release left over from an earlier
				// boost is not acted on.
				alternativeReleased = false;
				// With coolDown 1 and a boost at 3.0 s, the next boost needs Time.time above 4.0.
				if (Time.time > lastActivation + coolDown) {
					lastActivation = Time.time;
					StartCoroutine(ForceToDir());
				}
			}
			if (defaultReleased && stillAttached) {
				defaultReleased = false;
				DetachPendulum();
			}
			yield return null;
		}
	}

	void AttachPendulum() {
		stillAttached = true;
		ballConnection.stillAttached = true;
		springJoint.connectedBody = ball.rigidbody2D;
		// The joint distance is the current gap, so attaching doesn't pull the ball inward or
		// outward.
		springJoint.distance = Vector2.Distance(gameObject.transform.position, ball.transform.position);
		animatorComponent.SetBool(attachedHash, true);
		soundEffects.PlayClipDefault();
		benderRay.ActivateRay();
	}
	void DetachPendulum() {
		stillAttached = false;
		ballConnection.stillAttached = false;
		springJoint.connectedBody = null;
		animatorComponent.SetBool(attachedHash, false);
		benderRay.DeactivateRay();
		soundEffects.PlayClipSeverConnection();
		// After detaching, the ball looks for another bender near it.
		ballConnection.CheckBenderProximity();
	}
	IEnumerator ForceToDir() {
		float direction = 1;
		// Two angles, one physics step apart, show which way the ball is swinging around the
		// bender.
		float angleFirstFrame = StaticValues.Point_Origin_XaxisAngle(ball.transform.position, gameObject.transform.position);
		yield return new WaitForFixedUpdate();
		float angleSecondFrame = StaticValues.Point_Origin_XaxisAngle(ball.transform.position, gameObject.transform.position);
		// For example, 350 then 5: the second check gives -1, then 350 - 5 > 180 sets it to 1.
		if (angleFirstFrame <= angleSecondFrame)
			direction = 1;
		if (angleFirstFrame >= angleSecondFrame)
			direction = -1;
		// These two checks cover the angle wrapping past 360 to 0 (a jump of over 180), where
		// comparing raw values gives the wrong sign; they come last so they win.
		if (angleFirstFrame - angleSecondFrame > 180)
			direction = 1;
		if (angleSecondFrame - angleFirstFrame > 180)
			direction = -1;
		// The force is the unit vector perpendicular to the bender-ball line, times direction and
		// forceToApply (750 by default).
		ball.rigidbody2D.AddForce(new Vector2(Mathf.Cos(DirPerpToMotion()), Mathf.Sin(DirPerpToMotion())) * direction * forceToApply);
		soundEffects.PlayClipAlternative();
	}

	float DirPerpToMotion() {
		float angle = StaticValues.Point_Origin_XaxisAngle(ball.transform.position, gameObject.transform.position);
		// Subtracting 1.5π turns the line's angle a quarter turn; 0 degrees gives -3π/2, whose
		// cosine and sine give (0, 1).
		angle = angle * Mathf.Deg2Rad - Mathf.PI * 1.5f;
		return angle;
	}
	public override void DestroyConnection() {
		if (stillAttached)
			DetachPendulum();
	}
}
