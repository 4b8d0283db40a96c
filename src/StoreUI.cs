/*
 * Drives the store screen: it shows the coin count, browses items from the database, previews each
 * item through its content, and handles purchase, equip and coin rewards. Start loads player info,
 * applies the equipped content through the database, and then previews the current item. Browsing
 * resets the current preview before moving, so each preview is undone before the next one appears.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.Events;

public class StoreUI : MonoBehaviour {

    PlayerInfo playerInfo;
    [SerializeField]
    StoreDataBase database;
    [SerializeField]
    TextMeshPro itemName;
    [SerializeField]
    TextMeshProUGUI itemCost;

    [SerializeField]
    GameObject btnPurchase;
    [SerializeField]
    GameObject btnEquip;
    [SerializeField]
    GameObject equipped;
    [SerializeField]
    GameObject costContainer;
    [SerializeField]
    TextMeshProUGUI textCoins;

    [SerializeField]
    UnityEvent OnCoinsFinished;

    [SerializeField]
    CoinsFeedback coinsFeedback;

    [SerializeField]
    Transform coinsOrigin;

    [SerializeField]
    Animator animator;

    public Material skullMaterial;
    public GameObject hats;
    public GameObject actualHat;

    // Use this for initialization
    void Start () {

        playerInfo = new PlayerInfo();
        playerInfo.LoadInfo();
        playerInfo.OnCoinsChanged += UpdateCoins;
        UpdateCoins(playerInfo.coins);

        database.LoadData(this, true);

        LoadItem();
        SetItem();
    }

    public void LoadItem()
    {
        StoreItem item = database.GetCurrentItem();
        if(item!=null)
        {
            itemName.text = item.name;
            itemCost.text = item.cost.ToString();

            item.content.Actions(this);
        }

    }

    void SetItem()
    {
        StoreItem item = database.GetCurrentItem();

        // Purchased items offer Equip, and the others show the purchase button and the cost. An
        // equipped item then hides both buttons and shows the equipped marker.
        if(item.alwaysPurchased || item.purchased)
        {
            btnPurchase.SetActive(false);
            btnEquip.SetActive(true);
            equipped.SetActive(false);
            costContainer.SetActive(false);
        }
        else if (!item.alwaysPurchased && !item.purchased)
        {
            btnPurchase.SetActive(true);
            btnEquip.SetActive(false);
            equipped.SetActive(false);
            costContainer.SetActive(true);
        }

        if (item.equipped)
        {
            equipped.SetActive(true);
            btnPurchase.SetActive(false);
            btnEquip.SetActive(false);

        }

    }

    public void NextItem()
    {
        // Resetting before moving undoes the current preview: a preview hat is destroyed, or the
        // previous skin texture is restored.
        database.GetCurrentItem().content.Reset(this);
        database.NextItem();
        LoadItem();
        SetItem();
    }

    public void PrevItem()
    {
        database.GetCurrentItem().content.Reset(this);

        database.PrevItem();
        LoadItem();
        SetItem();
    }

    public void PurchaseItem()
    {
        // For example, an item costing 50 with 60 coins available is bought and leaves 10 coins.
        if(database.GetCurrentItem().cost <= playerInfo.coins)
        {
            SoundController.Instance.PlaySound("Combo");

            database.Purchase();
            database.SaveData();

            SetItem();

            // Coins are deducted after the item is marked and saved; AddCoins with a negative
            // amount subtracts.
            playerInfo.AddCoins(-database.GetCurrentItem().cost);
            playerInfo.SaveChanges();
        }
        else
        {
            SoundController.Instance.PlaySound("Fail");
            OnCoinsFinished.Invoke();
        }
    }

    public void Equip()
    {
        database.Equip();
        database.SaveData();

        SetItem();
    }

    public void CoinsFromAd()
    {
        playerInfo.AddCoins(10);
        playerInfo.SaveChanges();
        // Ten coins are granted, then seven coin animations play together with the sounds and the
        // animator trigger.
        StartCoroutine(ShowFeedBack());
        SoundController.Instance.PlaySound("Laugh");
        SoundController.Instance.PlaySound("Combo");
        animator.SetTrigger("Power");
    }

    IEnumerator ShowFeedBack()
    {
        // The coins appear 0.15 seconds apart, the first after 0.15 s and the last after 1.05 s.
        // Seven matches the coin pool size.
        for (int i = 0; i < 7; i++)
        {
            yield return new WaitForSeconds(0.15f);

            coinsFeedback.ShowFeedback(coinsOrigin.position);

        }
    }

    public void UpdateCoins(int coins)
    {
        textCoins.text = coins.ToString();
    }
}
