/*
 * Slides a UI element back and forth in local space between its position at Awake and endingPos,
 * reversing when within 0.5 units of the current target.
 */
using UnityEngine;

public class TVEffect : MonoBehaviour {
	
	Vector2 startingPos;
	public Vector2 endingPos;
	Vector2 targetPos;
	public float direction;
	
	public Vector2 orientation;
	
	public float speed;
	
	Transform selfTransform;
	
	void Awake() {
		targetPos = endingPos;
		selfTransform = transform;
		// The start point is read once, so the motion is anchored to where the object sits when it
		// wakes.
		startingPos = selfTransform.localPosition;
	}

	
	void Update() {
		if(Vector2.Distance(selfTransform.localPosition, targetPos) < 0.5f) {
			direction *= -1;
			if(targetPos == startingPos)
				targetPos = endingPos;
			else
				targetPos = startingPos;
		}
		// Space.Self moves it along its own axes, by orientation times direction, at speed units
		// per second.
		selfTransform.Translate(orientation * direction * speed * Time.deltaTime, Space.Self);
	}
}
