/*
 * Moves an object up and down in screen space, between the screen height where it starts and
 * endingPos.y, at speed pixels per second; only y changes. Within 10 pixels of its target, the
 * target swaps ends. With start 100, end 300 and speed 200, it turns near 290 after just under a
 * second.
 */
using UnityEngine;

public class TranslatingInterfaceObjects : MonoBehaviour 
{
    Vector2 startingPos;
    public Vector2 endingPos;
    Vector2 targetPos;
    public float speed;
    Transform selfTransform;

    Vector2 screenSpacePosition;
    public Camera camera;
    float selfY;

    void Awake()
    {
        targetPos = endingPos;
        selfTransform = transform;

        startingPos = camera.WorldToScreenPoint(selfTransform.position);
    }

    void Update()
    {
        screenSpacePosition = camera.WorldToScreenPoint(selfTransform.position);	
		selfY = screenSpacePosition.y;
		
		if (Mathf.Abs(selfY - targetPos.y) < 10)
		{
			if (targetPos.y == startingPos.y)
				targetPos.y = endingPos.y;
			
			else
				targetPos.y = startingPos.y;
		}
		
		// Translation
		selfY = Mathf.MoveTowards(selfY, targetPos.y, speed * Time.deltaTime);
		selfTransform.position = camera.ScreenToWorldPoint(new Vector2(screenSpacePosition.x, selfY));
    }
}
