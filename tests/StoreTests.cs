/*
 * Drives the Store scene: it sets the starting coins before the first frame, clicks through Do,
 * then checks UI texts, the skull material's texture, the Store.dat JSON and the sounds in the
 * console output. Going by these tests, the items run Bone, Gold, Crown, Horns, with skins before
 * hats.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The Store scene's jobs, then the store's rules.</summary>
public class StoreTests : GameTest
{
    public StoreTests() : base("Store")
    {
    }

    /// <summary>
    /// The first StoreUI's skull material; its main texture shows which skin is previewed or worn.
    /// </summary>
    static Material Skull => Object.FindObjectsOfType<StoreUI>()[0].skullMaterial;

    string Saved => File.ReadAllText(Path.Combine(data, "Store.dat"));

    /// <summary>
    /// The coins go into PlayerPrefs before the first frame, so the scene starts with that count.
    /// </summary>
    void Start(int coins)
    {
        PlayerPrefs.SetInt("Coins", coins);
        Engine.Step(1f / 60);
    }

    [Fact]
    public void NextAndPrevPreviewSkinsThenHats()
    {
        Start(0);
        Assert.Equal("Bone", Text("ItemName"));
        Assert.NotNull(Find("Equipped"));
        Do("click Next");
        Assert.Equal("Gold", Text("ItemName"));
        Assert.Equal("20", Text("ItemCost"));
        Assert.NotNull(Find("Purchase"));
        Assert.Equal("GoldTexture", Skull.mainTexture.name);
        Do("click Next");
        Assert.Null(Skull.mainTexture);
        Assert.NotNull(Find("Crown"));
        Do("click Next");
        Assert.Null(Find("Crown"));
        Assert.NotNull(Find("Horns"));
        Do("click Prev");
        Assert.Equal("Crown", Text("ItemName"));
    }

    [Fact]
    public void APurchaseTakesItsCostOnlyWithEnoughCoins()
    {
        Start(25);
        Do("click Next");
        Do("click Purchase");
        Assert.Equal("5", Text("Coins"));
        Assert.Equal(5, PlayerPrefs.GetInt("Coins"));
        // Gold costs 20, so 25 leaves 5, and both Bone and Gold now show as purchased.
        Assert.Contains("\"itemsPurchased\":[true,true,false,false]", Saved);
        Assert.Contains("plays combo", output.ToString());
        Assert.NotNull(Find("Equip"));

        Do("click Next");
        // Crown cannot be paid for with 5 coins: the fail sound plays, NoCoins shows, and the
        // count is unchanged.
        Do("click Purchase");
        Assert.Contains("plays fail", output.ToString());
        Assert.NotNull(Find("NoCoins"));
        Assert.Equal("5", Text("Coins"));
    }

    [Fact]
    public void OneEquippedItemACategoryIsSavedAndLoaded()
    {
        Start(20);
        Do("click Next");
        Do("click Purchase");
        Do("click Equip");
        Assert.NotNull(Find("Equipped"));
        Assert.Contains("\"itemsEquipped\":[false,true,false,false]", Saved);

        Do("load Store");
        // After the reload, Bone is no longer equipped. Previewing the Crown hat shows the worn
        // Gold skin instead of the null texture seen in the first test.
        Assert.Null(Find("Equipped"));
        Assert.NotNull(Find("Equip"));
        Do("click Next");
        Do("click Next");
        Assert.Equal("GoldTexture", Skull.mainTexture.name);
    }

    [Fact]
    public void AnAdRewardGivesTenCoinsThatFlyToTheCounter()
    {
        Start(1);
        Do("click AdReward");
        Assert.Equal("11", Text("Coins"));
        Assert.Equal(11, PlayerPrefs.GetInt("Coins"));
        Assert.Contains("plays laugh", output.ToString());
        Assert.Equal("Power", Find("SkullPreview").GetComponent<Animator>().state);
        // After 1.3 s seven coins are flying, one of them already at 950,1860. After 2.5 s more,
        // none are left.
        Engine.Run(1.3f);
        GameObject[] coins = Object.FindObjectsOfType<GameObject>().Where(o => o.name == "Coin").ToArray();
        Assert.Equal(7, coins.Length);
        Assert.Contains(coins, c => c.transform.position.x == 950 && c.transform.position.y == 1860);
        Engine.Run(2.5f);
        Assert.DoesNotContain(Object.FindObjectsOfType<GameObject>(), o => o.name == "Coin");
    }

    [Fact]
    public void SavesThatDoNotFitLoadAsNoSaveOrUnpurchased()
    {
        File.WriteAllText(Path.Combine(data, "Store.dat"), "{broken");
        Start(0);
        Assert.NotNull(Find("Equipped"));

        // A broken file loads as no save, with Bone equipped. This save's two names do not fit the
        // store's items, so Gold stays unpurchased even though its flag is true.
        File.WriteAllText(Path.Combine(data, "Store.dat"), "{\"itemsNames\":[\"Bone\",\"Golden\"],\"itemsPurchased\":[true,true],\"itemsEquipped\":[false,true]}");
        Do("load Store");
        Do("click Next");
        Assert.NotNull(Find("Purchase"));
    }

    [Fact]
    public void TheItemIndexWrapsBothWays()
    {
        Start(0);
        // Prev on the first item shows the last, and Next on the last returns to the first.
        Do("click Prev");
        Assert.Equal("Horns", Text("ItemName"));
        Do("click Next");
        Assert.Equal("Bone", Text("ItemName"));
    }
}
