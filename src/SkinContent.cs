/*
 * Previews a skin by swapping the skull material's texture, and restores the previous texture on
 * Reset.
 */
using UnityEngine;

public class SkinContent : ItemContent {
    public Texture texture;
    Texture firstState;

    public override void Equip(StoreUI storeUI)
    {
        storeUI.skullMaterial.mainTexture = texture;
        // Recording the equipped texture makes a later Reset keep that texture instead of
        // restoring the old skin.
        firstState = texture;
    }
    public override void Actions(StoreUI storeUI)
    {
        firstState = storeUI.skullMaterial.mainTexture;
        storeUI.skullMaterial.mainTexture = texture;
    }

    public override void Reset(StoreUI storeUI)
    {
        storeUI.skullMaterial.mainTexture = firstState;
    }
}
