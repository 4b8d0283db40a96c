/*
 * Keeps the most recently awoken instance in the static Instance and picks a random gesture
 * definition from its serialized list.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The symbols that souls can show.
/// </summary>
public class GestureMain : MonoBehaviour {
    public static GestureMain Instance;

    [System.Serializable]
    public class GestureDefinition
    {
        public string gestureClass;
        public Sprite sprite;
    }

    [SerializeField]
    List<GestureDefinition> gestures = new List<GestureDefinition>();

    void Awake()
    {
        Instance = this;
    }

    public GestureDefinition getGesture()
    {
        // The integer upper bound is exclusive, giving an index from 0 to Count-1; an empty list
        // throws.
        return gestures[Random.Range(0, gestures.Count)];
    }
}
