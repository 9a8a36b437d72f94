/*
 * Spins the transform about X at frequency full turns per second.
 */
using UnityEngine;

public class XRotater : MonoBehaviour
{
    public float frequency = 1.0f;

    void Update()
    {
        transform.Rotate(Time.deltaTime * frequency * 360.0f, 0, 0);
    }
}
