/*
 * Destroys its own game object as soon as it awakes.
 */
using UnityEngine;

public class HideItSelf : MonoBehaviour
{
    private void Awake() {
        Destroy(gameObject);
    }
}
