/*
 * A serializable store entry. Its purchased and equipped flags are NonSerialized, so Unity does
 * not keep them in the asset; they persist through StoreSaver instead.
 */
using System;
using UnityEngine;

[System.Serializable]
public class StoreItem {
    public string name;
    public string description;
    public int cost;

    public ItemContent content;

    public bool alwaysPurchased;
    [NonSerialized]
    public bool equipped = false;
    [NonSerialized]
    public bool purchased = false;

    public void Purchase()
    {
        purchased = true;

    }

    public void Equip()
    {
        equipped = true;
    }

}
