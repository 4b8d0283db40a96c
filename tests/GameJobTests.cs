/*
 * Plays the Game scene through GameTest helpers. Time moves with Engine.Step (here always 1/60 s)
 * and Engine.Run (a span of seconds). Tests act with Draw, NextSoul and Do command strings such as
 * "down GestureButtons 500,200". They then check objects found by name, HUD texts and the captured
 * output, where sounds appear as "plays ..." lines. Player's lives and level and PlayerPrefs are
 * written directly to set up a case.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One short test a job of the Game scene and of CirclePosition.</summary>
public class GameJobTests : GameTest
{
    [Fact]
    public void SoulsSpawnWithASymbolAndASpriteAndFlyAtTheLevelsSpeed()
    {
        LightSoul soul = NextSoul();
        Vector3 skull = Find("Skull").transform.position;
        // At the asserted speed of 2, Run(0.5f) should bring the soul 2 × 0.5 = 1 closer to the
        // skull, checked between 0.95 and 1.05.
        float before = Vector3.Distance(soul.transform.position, skull);
        Engine.Run(0.5f);

        Assert.Contains(SymbolOf(soul), Strokes.Keys);
        Assert.StartsWith("Soul", soul.spriteRenderer.sprite.name);
        Assert.Equal(2f, soul.GetComponent<Rigidbody>().velocity.magnitude, 3);
        Assert.InRange(Vector3.Distance(soul.transform.position, skull), before - 1.05f, before - 0.95f);
    }

    [Fact]
    public void DrawingTheSymbolObtainsTheSoul()
    {
        // A session whose current index is not 0.
        Engine.Set(SessionManager.Instance, "actualIndex", 1);
        LightSoul soul = NextSoul();
        Draw(SymbolOf(soul));
        Engine.Run(1.5f);

        Assert.Equal("1", Text("Points"));
        // One obtained soul fills a third of the bar, which fits a first goal of 3 souls.
        Assert.Equal(1f / 3, Find("Progress").GetComponent<Image>().fillAmount, 3);
        // One point lifts the skull to 21.2, and the tower top sits 1 below it at 20.2.
        Assert.Equal(21.2f, Find("Skull").transform.position.y, 3);
        Assert.Equal(20.2f, Find("TowerTop").transform.position.y, 3);
        Assert.Contains("plays ok", output.ToString());
        Assert.False(soul.gameObject.activeSelf);
    }

    [Fact]
    public void ReleasingOverASymbolButtonMatchesThatSymbol()
    {
        Engine.Step(1f / 60);
        Do("click ButtonsMode");
        LightSoul soul = NextSoul();
        // Pressing at (500, 200) places the Buttons panel there, and the drag to (500, 400) only
        // moves the line's second point, as the asserts below show.
        Do("down GestureButtons 500,200");
        Engine.Run(0.1f);
        Do("drag GestureButtons 500,400");
        Engine.Step(1f / 60);
        Assert.Equal(new Vector2(500, 200), (Vector2)Find("Buttons").transform.position);
        Assert.Equal(400, Find("Line").GetComponent<LineRenderer>().GetPosition(1).y);

        // Entering the soul's symbol button before the release picks the symbol; the release then
        // scores at once, with no Run in between.
        Do("enter Button" + SymbolOf(soul));
        Do("up GestureButtons 500,400");

        Assert.Equal("1", Text("Points"));
        Assert.Null(Find("Buttons"));
    }

    [Fact]
    public void AFullBarRaisesTheLevelOnce()
    {
        LightSoul[] flying = null;
        // This draws the first flying soul's symbol, at most 10 times, until the level reaches 2;
        // flying keeps the last round's souls.
        for (int i = 0; i < 10 && Player.level < 2; i++)
        {
            NextSoul();
            flying = FlyingSouls();
            Draw(SymbolOf(flying[0]));
            Engine.Run(0.6f);
        }
        Engine.Step(1f / 60);
        Assert.Empty(flying.Intersect(FlyingSouls()));
        Engine.Run(1.2f);

        Assert.Equal("2", Text("Level"));
        // Exactly the first goal's 3 souls (of 21.2) reach it; the marker rose by the next goal (4
        // souls at level 2).
        Assert.Equal("3", Text("Points"));
        Assert.Equal(3 * 21.2f, Find("Skull").transform.position.y, 2);
        Assert.Equal(7 * 21.2f, Find("GoalMarker").transform.position.y, 2);
        Assert.Equal(21.2f, Field<Material>(Find("Tower").GetComponent<TowerGrowing>(), "fogMaterial").GetFloat("_FogStart"));
        Assert.Contains("plays levelup", output.ToString());
        Assert.Contains("plays laugh", output.ToString());
    }

    [Fact]
    public void ASoulReachingTheSkullCostsALife()
    {
        // This runs until a soul costs a life; lives start at 3, as the removed Life3 icon shows
        // below.
        Assert.True(RunUntil(() => Player.lives < 3));
        float cameraX = Find("MainCamera").transform.position.x;
        Engine.Step(1f / 60);

        Assert.Contains("plays fail", output.ToString());
        Assert.Null(Find("Life3"));
        Assert.Equal("Damage", Find("Skull").GetComponent<Animator>().state);
        Assert.True(Find("DamageFlash").GetComponent<CanvasGroup>().alpha > 0);
        Assert.NotEqual(cameraX, Find("MainCamera").transform.position.x);
        // FindObjectsOfType returns only active objects, so dying holds the shown souls that no
        // longer fly; it is fixed before the Run that switches each one off.
        LightSoul[] dying = Object.FindObjectsOfType<LightSoul>().Except(FlyingSouls()).ToArray();
        Engine.Run(0.6f);
        Assert.NotEmpty(dying);
        Assert.All(dying, s => Assert.False(s.gameObject.activeSelf));
    }

    [Fact]
    public void AtNoLivesTheGameEndsShowsTheScoresAndRestarts()
    {
        // The stored high score of 5 is set before the scene loads, so a final score of 0 shows 5
        // and no new-high-score message.
        PlayerPrefs.SetInt("HighScore", 5);
        Engine.LoadScene("Game");
        Player.lives = 1;
        Assert.True(RunUntil(() => Player.lives == 0));
        Engine.Run(5);

        Assert.True(Find("GameOver").activeSelf);
        Assert.Equal("0", Text("Score"));
        Assert.Equal("5", Text("HighScore"));
        Assert.Null(Find("HighScoreMessage"));
        Assert.Empty(Object.FindObjectsOfType<LightSoul>());
        Assert.Equal(1, PlayerPrefs.GetInt("RateAttempt"));
        Do("click Restart");
        Engine.Run(0.6f);
        Assert.Null(Find("GameOver"));
        Assert.Equal(3, Player.lives);
    }

    [Fact]
    public void TheBossScoresOnlyAtItsLastMatch()
    {
        // Switching the soul generator off leaves the boss as the only flying soul, which Single()
        // requires.
        Find("SoulGenerator").SetActive(false);
        Engine.Step(1f / 60);
        Find("BossGenerator").GetComponent<BaseGenerator>().SpawnObject();
        LightSoul boss = FlyingSouls().Single();
        // Four matches leave points and progress at 0; only the fifth, below, scores one point and
        // a third of the bar.
        for (int i = 0; i < 4; i++)
            Draw(SymbolOf(boss));
        Assert.Equal("0", Text("Points"));
        Assert.Equal(0, Find("Progress").GetComponent<Image>().fillAmount);

        Draw(SymbolOf(boss));
        Engine.Run(1);
        Assert.Equal("1", Text("Points"));
        Assert.Equal(1f / 3, Find("Progress").GetComponent<Image>().fillAmount, 3);
        Assert.Empty(FlyingSouls());
    }

    [Fact]
    public void TheHudFollowsThePlayersEvents()
    {
        Engine.Step(1f / 60);
        Player.AddCoins(4);
        Player.AddPointsInGame(7);
        Player.LevelUp();
        Player.LoseLife();

        Assert.Equal("4", Text("Coins"));
        Assert.Equal("7", Text("Points"));
        Assert.Equal("2", Text("Level"));
        Assert.NotNull(Find("Life2"));
        Assert.Null(Find("Life3"));
    }

    [Fact]
    public void TheCountDownCountsTwoSecondsANumberThenHides()
    {
        Assert.Equal("3", Text("CountDownText"));
        // Each number lasts two seconds: after 2.1 s the text has gone from 3 to 2, and 8.6 s in,
        // both count-down objects are gone.
        Engine.Run(2.1f);
        Assert.Equal("2", Text("CountDownText"));
        Engine.Run(6.5f);
        Assert.Null(Find("CountDown"));
        Assert.Null(Find("CountDownText"));
    }

    [Fact]
    public void TheCameraFollowsTheSkullAndAShakeSettles()
    {
        Engine.Step(1f / 60);
        // The skull rises one step, to 21.2, and a shake starts; after 2 s the camera is at that
        // height with x back at 0.
        Find("Skull").GetComponent<Skull>().GoUp(1);
        CameraControl.Instance.CreateShake(new CameraControl.ShakeInfo(0.4f, 10f));
        Engine.Run(2);

        Vector3 camera = Find("MainCamera").transform.position;
        Assert.Equal(21.2f, camera.y, 1);
        Assert.Equal(0, camera.x, 3);
        Assert.Equal(-10, camera.z, 3);
    }

    [Fact]
    public void SoundsMusicAndTheirSwitches()
    {
        Engine.Step(1f / 60);
        SoundController.Instance.PlaySound("Laugh", 0.2f);
        Assert.DoesNotContain("plays laugh", output.ToString());
        Engine.Run(0.3f);
        Assert.Contains("plays laugh", output.ToString());
        Assert.Contains("MainMusic plays game-music", output.ToString());

        SoundController.Instance.PlayMusic("Game", true);
        Engine.Run(1.1f);
        Assert.Equal(2, output.ToString().Split('\n').Count(l => l.StartsWith("MainMusic plays game-music")));

        SoundController.Instance.PlaySecondaryMusic("Game", false);
        Engine.Run(1);
        Assert.Contains("SecondaryMusic plays game-music", output.ToString());
        Assert.Equal(0, Find("MainMusic").GetComponent<AudioSource>().volume);
        Engine.Run(6);
        Assert.Equal(1, Find("MainMusic").GetComponent<AudioSource>().volume);

        // Escape opens Settings, and each stroke from x 540 to 300 turns a switch off; both
        // choices are saved as 0.
        Do("key escape");
        Do("stroke SoundSwitch 540,800 300,800");
        Do("stroke MusicSwitch 540,1100 300,1100");
        SoundController.Instance.PlaySound("Ok");
        Assert.DoesNotContain("plays ok", output.ToString());
        Assert.False(Find("MainMusic").GetComponent<AudioSource>().isPlaying);
        Assert.Equal(0, PlayerPrefs.GetInt("sfx"));
        Assert.Equal(0, PlayerPrefs.GetInt("music"));
    }

    [Fact]
    public void EscapeReachesTheFrontWindow()
    {
        Engine.Step(1f / 60);
        Do("key escape");
        Assert.NotNull(Find("Settings"));
        Do("key escape");
        Assert.Null(Find("Settings"));
        Do("key escape");
        Assert.NotNull(Find("Settings"));

        // With RateAttempt at 9 and one life, LoseLife ends the game with RateMenu shown; once
        // RateOk closes it, escape no longer opens Settings.
        PlayerPrefs.SetInt("RateAttempt", 9);
        Player.lives = 1;
        Player.LoseLife();
        Do("click RateOk");
        Assert.Null(Find("RateMenu"));
        Do("key escape");
        Assert.Null(Find("Settings"));
    }

    [Fact]
    public void TheLoadingFadeReloadsAndDontDestroyKeepsItsObject()
    {
        Engine.Step(1f / 60);
        Assert.Equal("In", Find("CanvasLoading").GetComponent<Animator>().state);
        Player.AddPointsInGame(3);
        // FadeOut keeps the scene for at least 0.4 s; by 0.6 s plus a frame the scene has reloaded
        // and points are back at 0.
        CanvasLoading.Instance.FadeOut();
        Engine.Run(0.4f);
        Assert.Equal("3", Text("Points"));
        Engine.Run(0.2f);
        Engine.Step(1f / 60);

        Assert.Equal("0", Text("Points"));
        Assert.Equal("In", Find("CanvasLoading").GetComponent<Animator>().state);
        bool fadedIn = false;
        // A listener on the private OnFadeIn event shows that the new scene's fade-in completes
        // within 0.5 s.
        Field<UnityEngine.Events.UnityEvent>(CanvasLoading.Instance, "OnFadeIn").AddListener(() => fadedIn = true);
        Engine.Run(0.5f);
        Assert.True(fadedIn);
        Assert.Equal(2, Object.FindObjectsOfType<DontDestroy>().Length);
        Do("load Store");
        Assert.Equal("In", Find("CanvasLoading").GetComponent<Animator>().state);
    }

    [Fact]
    public void ButtonsMoveClickAndAGroupKeepsOnePressed()
    {
        Engine.Step(1f / 60);
        // Hovering raises ButtonsMode to 1605; once clicked it rests at 1590, below DrawMode's
        // 1600, and the gesture buttons replace the drawing area.
        Do("enter ButtonsMode");
        Assert.Equal(1605, Find("ButtonsMode").transform.position.y);
        Do("click ButtonsMode");
        Do("exit ButtonsMode");
        Engine.Step(1f / 60);

        Assert.Equal(1590, Find("ButtonsMode").transform.position.y);
        Assert.Equal(1600, Find("DrawMode").transform.position.y);
        Assert.NotNull(Find("GestureButtons"));
        Assert.Null(Find("GestureArea"));
    }

    [Fact]
    public void SmallEffects()
    {
        LightSoul soul = NextSoul();
        Draw(SymbolOf(soul));
        // The particle lasts under 0.6 s and the skull burst under 1.1 s; Restart shows between
        // 0.4 and 0.6 s after the last life.
        Assert.NotNull(Find("Particle"));
        Engine.Run(0.6f);
        Assert.Null(Find("Particle"));

        BaseManager.Instance.OnGoalReached();
        Assert.NotNull(Find("SkullBurst"));
        Engine.Run(1.1f);
        Assert.Null(Find("SkullBurst"));

        Player.lives = 1;
        Player.LoseLife();
        Engine.Run(0.4f);
        Assert.Null(Find("Restart"));
        Engine.Run(0.2f);
        Assert.NotNull(Find("Restart"));
    }

    [Fact]
    public void ADarkSoulFliesAtTheSkullAfterTheCountDownUntilTheGoal()
    {
        Transform dark = Find("DarkSoul").transform;
        // After the count down ends, the dark soul faces the skull within 0.001 and closes 1 unit
        // in 1 s.
        Assert.True(RunUntil(() => Find("CountDown") == null));
        Vector3 toSkull = Find("Skull").transform.position - dark.position;
        Assert.Equal(0, Vector3.Distance(toSkull.normalized, dark.forward), 3);
        Engine.Run(1);
        Assert.Equal(toSkull.magnitude - 1, Vector3.Distance(Find("Skull").transform.position, dark.position), 1);

        BaseManager.Instance.OnGoalReached();
        Assert.Null(Find("DarkSoul"));
    }

    [Fact]
    public void CirclePositionRemovesItselfInPlayMode()
    {
        GameObject obj = new GameObject("Circle");
        // Application.isPlaying is always true in the stubs, and GetComponent skips destroyed
        // components, so null means the component is gone right after AddComponent.
        obj.AddComponent<CirclePosition>();
        Assert.Null(obj.GetComponent<CirclePosition>());
    }
}
