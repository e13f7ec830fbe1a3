/*
 * Pulses an object by switching its scale between its starting size and a smaller size every half
 * second.
 */
using UnityEngine;

public class IconAnimation : MonoBehaviour
{
    private bool isScale;
    private Vector3 scaleVector;
    private Vector3 normalScaleVector;
    private float startTime;
    // Use this for initialization
    void Start () {
        normalScaleVector = gameObject.transform.localScale;
        // Only x and y shrink, to 90 percent; z keeps its original value.
        scaleVector = new Vector3(0.9f * gameObject.transform.localScale.x,
                                  0.9f * gameObject.transform.localScale.y,
                                  gameObject.transform.localScale.z);
    }

    // Update is called once per frame
    void Update () {
        // startTime begins at zero, so the first switch comes once Time.time passes 0.5. Each
        // switch then restarts the timer.
        if (Time.time - startTime > 0.5f) {
            startTime = Time.time;
            if (!isScale) {
                isScale = true;
                gameObject.transform.localScale = scaleVector;
            } else {
                isScale = false;
                gameObject.transform.localScale = normalScaleVector;
            }
        }
    }
}
