/*
 * Spins the object about its back axis at factor degrees per second.
 */
using UnityEngine;

public class UILoadingSpinner : MonoBehaviour
{
    public float factor = 500.0f;

    void Update()
    {
        transform.Rotate(Vector3.back * Time.deltaTime * factor);
    }
}
