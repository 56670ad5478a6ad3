/*
 * Moves a cloud back and forth in world space between two end points once StartMoving has been
 * called.
 */
using UnityEngine;
using System.Collections;

public class MovingClouds : MonoBehaviour {
	
	Vector2 startingPos;
	public Vector2 endingPos;
	Vector2 targetPos;
	public float direction;
	
	public Vector2 orientation;
	
	public float speed;
	
	Transform selfTransform;
	
	public void StartMoving(Vector2 _startingPos, Vector2 _endingPos, Vector2 _orientation, float _direction, float _speed) {
		startingPos = _startingPos;
		endingPos = _endingPos;
		orientation = _orientation;
		direction = _direction;
		speed = _speed;
		targetPos = endingPos;
		// The transform is cached before the coroutine starts, because Move uses it from its first
		// frame.
		selfTransform = transform;
		StartCoroutine(Move());
	}



	IEnumerator Move() {
		while(true) {
			// On coming within 0.5 units of the target, the cloud reverses and swaps its target
			// between the two end points.
			if(Vector2.Distance(selfTransform.position, targetPos) < 0.5f) {
				direction *= -1;
				if(targetPos == startingPos)
					targetPos = endingPos;
				else
					targetPos = startingPos;
			}
			// The step runs along orientation, signed by direction, at speed units per second.
			selfTransform.Translate(orientation * direction * speed * Time.deltaTime, Space.World);
			yield return null;
		}
	}

}
