/*
 * Shakes the camera it sits on: Awake keeps the instance in a static field, and ShakeFor runs a
 * coroutine on it that offsets the local position randomly each frame for time seconds, then puts
 * back the saved start.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// On the camera: shakes it and puts it back.
/// </summary>
public class Camera_Ctrl : MonoBehaviour
{
    static Camera_Ctrl camera_Ctrl;

    void Awake()
    {
        camera_Ctrl = this;
    }
    public static void ShakeFor(float time, float strength)
    {
        camera_Ctrl.StartCoroutine(camera_Ctrl.Shake(time, strength));
    }
    IEnumerator Shake(float time, float strength)
    {
        Vector3 start = transform.localPosition;
        for (float t = 0; t < time; t += Time.deltaTime)
        {
            transform.localPosition = start + new Vector3(Random.Range(-strength, strength), Random.Range(-strength, strength), 0);
            yield return null;
        }
        transform.localPosition = start;
    }
}
