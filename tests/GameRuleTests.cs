/*
 * Drives the Game scene through GameTest's helpers: commands sent with Do, frames run with
 * Engine.Step or Engine.Run, and results read from UI texts, PlayerPrefs, the prefs file and the
 * captured console output. Most tests step one 1/60 s frame before changing any state.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

/// <summary>The rules, branches and error paths that the Game scene's jobs rest on.</summary>
public class GameRuleTests : GameTest
{
    /// <summary>
    /// The pool starts with one object, so the second getObject must make a new one. Deactivating
    /// the first, with no call on the pool, must fire the receive listener and make it the next
    /// object handed out.
    /// </summary>
    [Fact]
    public void APoolGrowsWhenAllAreOutAndTakesBackWhatIsDeactivated()
    {
        GameObject prefab = Engine.Prefab(new GameObject("Piece"));
        SinglePool pool = Engine.Set(new SinglePool(), "prefab", prefab);
        GameObject received = null;
        pool.AddReceiveObjectListener(obj => received = obj);
        pool.CreatePool(1);

        GameObject first = pool.getObject();
        GameObject second = pool.getObject();
        Assert.NotSame(first, second);
        Assert.True(first.activeSelf && second.activeSelf);
        first.SetActive(false);
        Assert.Same(first, received);
        Assert.Same(first, pool.getObject());
    }

    [Fact]
    public void TwoQuickGesturesPastTheGoalRaiseTheLevelOnce()
    {
        Engine.Step(1f / 60);
        BaseManager.Instance.Grow(2, 2);
        BaseManager.Instance.Grow(2, 2);
        Engine.Run(1.5f);

        Assert.Equal(2, Player.level);
        // Counts matching output lines, so a second level-up sound would fail the test.
        Assert.Single(output.ToString().Split('\n'), l => l.Contains("plays levelup"));
    }

    [Fact]
    public void ADeadSoulOrATapOrAnotherShapeObtainsNothing()
    {
        int raised = 0;
        LightSoul soul = NextSoul();
        GestureDetection.Instance.AddGestureListener((score, gestureClass) => raised++);
        // A single point is a tap and must not raise the gesture event. The zigzag does raise it,
        // so raised ends at 1, but no soul matches it.
        Do("stroke GestureArea 100,100");
        Do("stroke GestureArea 100,100 200,300 100,300 200,100");
        Assert.Equal(1, raised);
        Assert.Equal("0", Text("Points"));

        Draw(SymbolOf(soul));
        // The second stroke finds the soul already taken, so points stay at 1 and Obtain then
        // returns 0.
        Draw(SymbolOf(soul));
        Assert.Equal("1", Text("Points"));
        Assert.Equal(0, soul.Obtain());
    }

    [Fact]
    public void SoulsOfOneSymbolMakeACombo()
    {
        NextSoul();
        // Waits for a second flying soul, then gives every flying soul the Line type so that one
        // stroke catches them all.
        Assert.True(RunUntil(() => FlyingSouls().Length >= 2));
        foreach (LightSoul soul in FlyingSouls())
            Engine.Set(soul, "type", "Line");
        Draw("Line");

        Assert.Equal("x2", Text("Combo"));
        Assert.Contains("plays combo", output.ToString());
        Assert.Equal("2", Text("Points"));
    }

    [Fact]
    public void OnlyTheSoulWithSpriteIndexTwoGivesACoin()
    {
        LightSoul soul = NextSoul();
        // Index 1 gives no coin; index 2 below gives one and a Coin object.
        Engine.Set(soul, "actualSoulIndex", 1);
        Draw(SymbolOf(soul));
        Assert.Equal("0", Text("Coins"));

        soul = NextSoul();
        Engine.Set(soul, "actualSoulIndex", 2);
        Draw(SymbolOf(soul));
        Assert.Equal("1", Text("Coins"));
        Assert.NotNull(Find("Coin"));
    }

    [Fact]
    public void ReleasingTheGestureButtonsElsewhereMatchesNothing()
    {
        Engine.Step(1f / 60);
        Do("click ButtonsMode");
        LightSoul soul = NextSoul();
        // The press passes through the soul's button but is released at 900,900. No points may be
        // given, and the soul must still be flying.
        Do("down GestureButtons 500,200");
        Engine.Run(0.1f);
        Do("enter Button" + SymbolOf(soul));
        Do("exit Button" + SymbolOf(soul));
        Do("up GestureButtons 900,900");

        Assert.Equal("0", Text("Points"));
        Assert.Contains(soul, FlyingSouls());
    }

    [Fact]
    public void TheHighScoreIsKeptOnlyWhenBeatenAndCoinsAlways()
    {
        Engine.Step(1f / 60);
        Player.highScoreSaved = 5;
        Player.pointsInGame = 5;
        Player.coins = 3;
        // Equal points do not beat the high score; 6 does, and the prefs file then holds the new
        // score and the coin count.
        Assert.False(Player.CheckHighScore());
        Player.pointsInGame = 6;
        Assert.True(Player.CheckHighScore());

        string prefs = File.ReadAllText(Path.Combine(data, "PlayerPrefs.txt"));
        Assert.Contains("HighScore=6", prefs);
        Assert.Contains("Coins=3", prefs);
    }

    [Fact]
    public void TheRateMenuShowsAtTheTenthCountUntilRatedAndAnAdAtTheSeventh()
    {
        Engine.Step(1f / 60);
        // The counts sit one below 10 and 7, so losing the last life reaches both. After RateOk
        // and a reload, a count of 9 stays unchanged and no menu shows.
        PlayerPrefs.SetInt("RateAttempt", 9);
        PlayerPrefs.SetInt("Ad", 6);
        Player.lives = 1;
        Player.LoseLife();
        Assert.NotNull(Find("RateMenu"));
        Assert.Contains("Ad shown", output.ToString());
        Do("click RateOk");

        Do("load Game");
        PlayerPrefs.SetInt("RateAttempt", 9);
        Player.lives = 1;
        Player.LoseLife();
        Assert.Null(Find("RateMenu"));
        Assert.Equal(9, PlayerPrefs.GetInt("RateAttempt"));
    }

    [Fact]
    public void SettingsAreKeptAcrossARestart()
    {
        Engine.Step(1f / 60);
        Do("key escape");
        Do("stroke SoundSwitch 540,800 300,800");
        Engine.Reset();
        // The data path is set again after Reset, as GameTest's constructor does, so the reloaded
        // scene reads the saved settings.
        Application.persistentDataPath = data;
        Do("load Game");
        SoundController.Instance.PlaySound("Ok");
        Do("key escape");
        Engine.Step(1f / 60);

        Assert.DoesNotContain("plays ok", output.ToString());
        Assert.Equal(0, Find("SoundSwitch").GetComponent<UnityEngine.UI.Scrollbar>().value);
    }

    [Fact]
    public void EscapeReachesTheNewestPopUpFirst()
    {
        Engine.Step(1f / 60);
        Do("key escape");
        GameObject popUp = new GameObject("PopUp");
        // Kept inactive until its fields are set, so it becomes active with isPopUp and onCancel
        // already in place.
        popUp.SetActive(false);
        UnityEvent hide = new UnityEvent();
        hide.AddListener(() => popUp.SetActive(false));
        Engine.Set(Engine.Set(popUp.AddComponent<WindowNavigator>(), "isPopUp", true), "onCancel", hide);
        popUp.SetActive(true);

        // The first Escape hides only the newest pop-up; Settings stays until the second.
        Do("key escape");
        Assert.False(popUp.activeSelf);
        Assert.NotNull(Find("Settings"));
        Do("key escape");
        Assert.Null(Find("Settings"));
    }

    [Fact]
    public void EscapeOnAnEmptyStackLeavesTheBackButtonWorking()
    {
        Engine.Step(1f / 60);
        GameObject navigation = Find("Navigation");
        navigation.SetActive(false);
        Do("key escape");
        navigation.SetActive(true);
        Do("key escape");
        Assert.NotNull(Find("Settings"));
    }
}
