/*
 * Moves a plank back and forth by translating it along orientation times direction and speed each
 * second; targetPos only decides when to turn. Within 0.5 units of the target, direction changes
 * sign and the target swaps ends, so the starting sign of direction must point toward endingPos.
 */
using UnityEngine;

public class TranslatingPlanks : MonoBehaviour 
{
    Vector2 startingPos;
    public Vector2 endingPos;
    Vector2 targetPos;
    public float direction;
    public Vector2 orientation;
    public float speed;
    Transform selfTransform;

    void Awake()
    {
        targetPos = endingPos;
        selfTransform = transform; // Caching the transform component
        startingPos = selfTransform.position;
    }

    void Update()
    {
        if (Vector2.Distance(selfTransform.position, targetPos) < 0.5f) 
        {
            direction *= -1;

            if (targetPos == startingPos)
                targetPos = endingPos;

            else 
                targetPos = startingPos;

        }

        selfTransform.Translate(orientation * direction * speed * Time.deltaTime);
    }
}
