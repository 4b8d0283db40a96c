/*
 * An editor-only helper that places a rect on a circle around a center rect, by angle in degrees
 * and radius. It removes itself in play mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CirclePosition : MonoBehaviour {

    [Range(0,360)]
    public float angle;
    public Vector2 offset;

    public RectTransform center;
    public RectTransform rect;

    public float radiusInRealWorld;
    public float radius=5;


    void Awake()
    {
        if (Application.isPlaying)
            Destroy(this);
    }

    // Update is called once per frame
    void Update () {
        Vector2 newPos = Vector2.zero;
        if (center && rect)
        {
            // The negated angle turns positive angles clockwise.
            newPos.x = Mathf.Cos(-angle / Mathf.Rad2Deg) * radius + center.localPosition.x;
            // Dividing degrees by Rad2Deg converts them to radians. For example, angle 90, radius
            // 5 and a center at the origin give (0, -5), directly below the center.
            newPos.y = Mathf.Sin(-angle / Mathf.Rad2Deg) * radius + center.localPosition.y;
            newPos += offset;
            // This temporary placement at the circle's right edge lets the next line measure the
            // radius in world units for the gizmo. The position is overwritten below.
            rect.localPosition = new Vector3(center.localPosition.x + radius + rect.rect.width/2,center.localPosition.y, center.localPosition.z);
            radiusInRealWorld = rect.position.x - center.position.x;
        }
        // Without a center, newPos stays zero and the offset is not added, so rect snaps to its
        // parent's origin.
        if (rect)
            rect.localPosition = new Vector3(newPos.x, newPos.y, rect.localPosition.z);

    }

    private void OnDrawGizmosSelected()
    {
        if(center && rect)
            Gizmos.DrawWireSphere(center.position, radiusInRealWorld);
    }
}
