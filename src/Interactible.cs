using UnityEngine;

/// <summary>
/// No-op hook for what the player can interact with.
/// </summary>
public class Interactible : MonoBehaviour {

    public virtual void Interact()
    {

    }
}
