/*
 * Saves store state as JSON in Store.dat under persistentDataPath, as three parallel lists of
 * names, purchased flags and equipped flags. It loads that file back into loadedData.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System;

[System.Serializable]
public class StoreSaver {

    [NonSerialized]
    public StoreSaver loadedData;

    public List<string> itemsNames = new List<string>();
    public List<bool> itemsPurchased = new List<bool>();
    public List<bool> itemsEquipped = new List<bool>();

    public void Prepare(StoreDataBase database)
    {
        itemsNames.Clear();
        itemsPurchased.Clear();
        itemsEquipped.Clear();
        // Entries follow the database's combined order, skins then hats, so the three lists share
        // the same index.
        for (int i = 0; i < (database.skins.Count + database.hats.Count); i++)
        {
            StoreItem item = database.GetItem(i);
            itemsNames.Add(item.name);
            // Items marked alwaysPurchased are saved as purchased.
            itemsPurchased.Add(item.purchased||item.alwaysPurchased);
            itemsEquipped.Add(item.equipped);
        }
    }

    public void SaveChanges(StoreDataBase database)
    {
        Prepare(database);
        try
        {

            string savePath = Path.Combine(Application.persistentDataPath, "Store.dat");

            File.WriteAllText(savePath, JsonUtility.ToJson(this));

        }
        catch (Exception e)
        {

            Debug.LogError(e.Message);
        }
    }

    public bool LoadInfo()
    {
        try
        {
            string savePath = Path.Combine(Application.persistentDataPath, "Store.dat");

            if (File.Exists(savePath))
            {
                loadedData = JsonUtility.FromJson<StoreSaver>(File.ReadAllText(savePath));
                // A missing file, a read or parse exception, or a null result all return false,
                // and the caller then treats the store as having no save.
                return loadedData != null;
            }
            return false;
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
            return false;
        }
    }
}
