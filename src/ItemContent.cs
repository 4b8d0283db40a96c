/*
 * Base class for store item content, with empty equip, preview and reset hooks.
 */
using UnityEngine;

public class ItemContent : MonoBehaviour {

    public virtual void Equip(StoreUI storeUI)
    {

    }
    public virtual void Actions(StoreUI storeUI)
    {

    }
    public virtual void Reset(StoreUI storeUI)
    {

    }
}
