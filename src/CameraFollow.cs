using UnityEngine;

public class CameraFollow : MonoBehaviour {

	// Target who the camera wants to follow
	[SerializeField]
    private Transform targetTransform;
    public Vector3 target;
    public Vector3 Offset;
    public float smoothSpeed;

    private Vector3 desiredPosition;
    private Vector3 smoothedPosition;
    private Vector3 actualVelocity;
    private Vector3 originalOffset;

    // Use this for initialization
    void Start () {
        target = this.transform.position;
        // The starting offset to the target is kept, and Offset is added on top of it.
        originalOffset = transform.position - targetTransform.position;
    }

    // Update is called once per frame
    void LateUpdate () {
        desiredPosition = targetTransform.position + Offset + originalOffset;
        // The smoothing time scales with deltaTime, so a larger smoothSpeed lags further behind.
        // LateUpdate runs after the target has moved this frame.
        smoothedPosition = Vector3.SmoothDamp(transform.position, desiredPosition, ref actualVelocity, smoothSpeed * Time.deltaTime);
        transform.position = smoothedPosition;
	}
}
