/*
 * Buttons register through AddElement; when one reports a click through ElementClicked, every
 * other registered button is Reset.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps one button of the group pressed.
/// </summary>
public class BtnGroup : MonoBehaviour {
    List<BtnBehaviour> elements = new List<BtnBehaviour>();

    public void AddElement(BtnBehaviour button)
    {
        elements.Add(button);
    }

    public void ElementClicked(BtnBehaviour button)
    {
        // Compared with !=, so a clicked button that was never added resets every member.
        for (int i = 0; i < elements.Count; i++)
        {
            if (elements[i] != button)
                elements[i].Reset();
        }
    }
}
