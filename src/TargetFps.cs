/*
 * Asks Unity for a 60 frames per second target when this object wakes.
 */
using UnityEngine;

public class TargetFps : MonoBehaviour
{
    void Awake()
    {
        Application.targetFrameRate = 60;
    }
}
