/*
 * An asset holding a named AnimationCurve, created from the editor menu.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Curve", menuName = "Game/Utilities/Curve", order = 1)]
public class CurveSaved : ScriptableObject {

    public string curveName;
    public AnimationCurve curve;
}
