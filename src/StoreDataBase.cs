/*
 * An asset holding the store's skins and hats, addressed as one list with skins first and hats
 * after them. It tracks the browsed item, marks purchases and equips, and syncs those flags with
 * StoreSaver. LoadData must run before SaveData, because it creates the saver.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "Store Database", menuName = "Asset/Store Database", order = 1)]
public class StoreDataBase : ScriptableObject {
    public List<StoreItem> skins = new List<StoreItem>();
    public List<StoreItem> hats = new List<StoreItem>();

    StoreUI storeUI;
    StoreSaver saver;

    [NonSerialized]
    int actualItem = 0;

    public void LoadData(StoreUI storeUI, bool inStore = true)
    {
        this.storeUI = storeUI;

        saver = new StoreSaver();

        if (saver.LoadInfo())
        {
            int savedIndex = -1;

            // Saved entries are matched by name, so an item missing from the save stays
            // unpurchased and unequipped.
            for (int i = 0; i < skins.Count+hats.Count; i++)
            {
                savedIndex = saver.loadedData.itemsNames.FindIndex(x => x == GetItem(i).name);

                if (savedIndex >= 0 && saver.loadedData.itemsPurchased[savedIndex])
                {
                    GetItem(i).Purchase();
                    if (saver.loadedData.itemsEquipped[savedIndex])
                    {
                        GetItem(i).Equip(); 

                        // Outside the store only the flags are restored. Content is applied only
                        // when inStore is true.
                        if(inStore)
                            GetItem(i).content.Equip(storeUI);
                    }
                }
            }
        }
        else
        {
            // Without a save, only the first skin's flag is set; its content is not applied. This
            // throws if there are no skins.
            skins[0].Equip();
        }
    }

    public StoreItem GetCurrentItem()
    {
        if (skins.Count + hats.Count > 0)
            return GetItem(actualItem);
        return null;
    }

    public void NextItem()
    {
        actualItem++;
        // The index wraps around at both ends.
        if (actualItem >= (skins.Count + hats.Count))
            actualItem = 0;
    }

    public void PrevItem()
    {
        actualItem--;
        if (actualItem < 0)
            actualItem = (skins.Count + hats.Count)-1;
    }

    public void Purchase()
    {
        GetItem(actualItem).Purchase();
    }

    public void Equip()
    {
        // Equipping clears the equipped item only within the same category, so one skin and one
        // hat can be equipped together.
        if (actualItem >= skins.Count)
        {
            int indexItem = hats.FindIndex(x => x.equipped);
            if (indexItem >= 0)
                hats[indexItem].equipped = false;
        }
        else
        {
            int indexItem = skins.FindIndex(x => x.equipped);
            if (indexItem >= 0)
                skins[indexItem].equipped = false;
        }

        GetItem(actualItem).Equip();

        GetItem(actualItem).content.Equip(storeUI);
    }

    public void SaveData() {

        saver.SaveChanges(this);
    }

    public StoreItem GetItem(int index)
    {
        // For example, with 3 skins and 2 hats, index 4 maps to hats[1]. An index outside the list
        // throws.
        if (index >=skins.Count)
            return hats[index-skins.Count];
        else
            return skins[index];
    }
}
