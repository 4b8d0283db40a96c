/*
 * Hat content for the store. Actions spawns a preview hat under the store's hats object and hides
 * the equipped hat, and Reset destroys the preview and shows the equipped hat again. Equip spawns
 * the hat as the new equipped one.
 */
using UnityEngine;

public class HatContent : ItemContent {
    public GameObject hatPrefab;
    GameObject createdHat;

    public override void Equip(StoreUI storeUI)
    {
        storeUI.actualHat = Instantiate(hatPrefab, storeUI.hats.transform);
    }
    public override void Actions(StoreUI storeUI)
    {
        createdHat = Instantiate(hatPrefab, storeUI.hats.transform);

        if(storeUI.actualHat)
            storeUI.actualHat.SetActive(false);
    }

    public override void Reset(StoreUI storeUI)
    {
        Destroy(createdHat);
        if (storeUI.actualHat)
            storeUI.actualHat.SetActive(true);
    }
}
