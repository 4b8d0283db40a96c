/*
 * Turns a pointer stroke on the gesture area into a classified gesture. Awake loads every text
 * template in the templates folder into the training set. A pointer down clears the stroke, and
 * each drag appends a point while adding its distance to the running length. On pointer up, a
 * stroke at least minLength long is classified against the training set, and the score and class
 * go to every listener added through AddGestureListener.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.EventSystems;
using PDollarGestureRecognizer;

/// <summary>
/// Takes a stroke drawn on the gesture area and classifies it against the shipped templates.
/// </summary>
public class GestureDetection : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler {
    /// <summary>
    /// Set in Awake, so the last instance to wake is the one other scripts reach.
    /// </summary>
    public static GestureDetection Instance;

    [SerializeField]
    string templatesFolder = "Gestures";
    [SerializeField]
    float minLength = 20f;

    public delegate void GestureCompletedEvent(float score, string gestureClass);
    event GestureCompletedEvent OnGestureCompleted;

    List<Gesture> trainingSet = new List<Gesture>();
    List<Point> points = new List<Point>();
    float strokeLength;

    /// <summary>
    /// Each template is a text file of "x y" lines; its name is the gesture class.
    /// </summary>
    void Awake()
    {
        Instance = this;

        foreach (TextAsset template in Resources.LoadAll<TextAsset>(templatesFolder))
        {
            List<Point> templatePoints = new List<Point>();
            foreach (string line in template.text.Split('\n'))
            {
                string[] values = line.Trim().Split(' ');
                // Only lines that split into exactly two values count, so blank lines and lines
                // with doubled spaces are skipped.
                if (values.Length == 2)
                    templatePoints.Add(new Point(float.Parse(values[0], CultureInfo.InvariantCulture), float.Parse(values[1], CultureInfo.InvariantCulture), 0));
            }
            trainingSet.Add(new Gesture(templatePoints.ToArray(), template.name));
        }
    }

    public void AddGestureListener(GestureCompletedEvent listener)
    {
        OnGestureCompleted += listener;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // The stroke is reset only here, so a drag or pointer up without a preceding down extends
        // the previous stroke.
        points.Clear();
        strokeLength = 0;
        AddPoint(eventData.position);
    }

    public void OnDrag(PointerEventData eventData)
    {
        AddPoint(eventData.position);
    }

    /// <summary>
    /// A stroke shorter than minLength, such as a tap, raises nothing.
    /// </summary>
    public void OnPointerUp(PointerEventData eventData)
    {
        AddPoint(eventData.position);

        // The length is summed in screen units: points (100,500) and (110,500) give 10, which is
        // under the default 20, so nothing is raised.
        if (strokeLength < minLength)
            return;

        Result result = PointCloudRecognizer.Classify(new Gesture(points.ToArray()), trainingSet.ToArray());

        if (OnGestureCompleted != null)
            OnGestureCompleted(result.Score, result.GestureClass);
    }

    void AddPoint(Vector2 position)
    {
        Point point = new Point(position.x, position.y, 0);
        if (points.Count > 0)
            strokeLength += Geometry.EuclideanDistance(points[points.Count - 1], point);
        points.Add(point);
    }
}
