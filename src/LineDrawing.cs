using UnityEngine;

/// <summary>
/// Draws the line from its start to the line target each frame.
/// </summary>
public class LineDrawing : MonoBehaviour {
    [SerializeField]
    LineRenderer line;
    [SerializeField]
    Transform start;
    [SerializeField]
    Transform target;

    void Awake()
    {
        line.positionCount = 2;
    }

    void Update()
    {
        line.SetPosition(0, start.position);
        line.SetPosition(1, target.position);
    }

    public void Reset()
    {
        line.SetPosition(0, start.position);
        line.SetPosition(1, start.position);
    }
}
