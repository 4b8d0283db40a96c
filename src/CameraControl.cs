/*
 * A singleton that shakes the camera with random x and z offsets for a set duration, leaving y to
 * other scripts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Controller for the camera shake
/// </summary>
public class CameraControl : MonoBehaviour {
    public static CameraControl Instance;

    Vector2 screenSize;
    Vector2 startingPoint;

    Vector3 cameraPosition;

    private void Awake()
    {
        Instance = this;
    }

    public struct ShakeInfo
    {
        public float duration;
        public float magnitude;

        public ShakeInfo(float _duration, float _magnitude)
        {
            duration = _duration;
            magnitude = _magnitude;
        }
    }

    public Vector2 ScreenSize
    {
        get
        {
            return screenSize;
        }
    }

    public Vector2 StartingPoint
    {
        get
        {
            return startingPoint;
        }
    }

    /// <summary>
    /// Define the necesary variables
    /// </summary>
    void Start () {
        cameraPosition = transform.position;
        // World-space height of the view; only y is computed.
        screenSize.y = Camera.main.ViewportToWorldPoint(new Vector2(0, 1)).y - Camera.main.ViewportToWorldPoint(new Vector2(0, 0)).y;
    }

    public void CreateShake(ShakeInfo info)
    {
        // Cancels any running shake so shakes never stack.
        StopAllCoroutines();
        StartCoroutine(Shake(info));
    }

    IEnumerator Shake(ShakeInfo info)
    {
        float elapsed = 0.0f;
        float duration = info.duration;
        float magnitude = info.magnitude;

        // Resets x and z first, so a shake that was cut off leaves no offset behind.
        transform.position = new Vector3(cameraPosition.x, transform.position.y, cameraPosition.z);

        while (elapsed < duration)
        {
            elapsed += Time.deltaTime;
            float percentComplete = elapsed / duration;
            // Full strength for the first 75% of the shake, then fading linearly: at 87.5% the
            // value is 1 − 0.5 = 0.5.
            float damper = 1.0f - Mathf.Clamp(4.0f * percentComplete - 3.0f, 0.0f, 1.0f);

            // map value to [-1, 1]
            float x = Random.value * 2.0f - 1.0f;
            float y = Random.value * 2.0f - 1.0f;
            x *= magnitude * damper;
            y *= magnitude * damper;

            // Offsets build up frame after frame; the line after the loop restores x and z.
            transform.position += new Vector3(x, 0f, y);

            yield return null;
        }

        transform.position = new Vector3(cameraPosition.x, transform.position.y, cameraPosition.z);
    }
}
