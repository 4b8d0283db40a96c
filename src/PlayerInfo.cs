using UnityEngine;

/// <summary>
/// The player's progress in a game; coins and the high score are kept in PlayerPrefs.
/// </summary>
public class PlayerInfo {
    public int level;
    public int lives = 3;
    public int coins;
    public int pointsInGame;
    public int highScoreSaved;

    float points;

    public delegate void ValueChangedEvent(int value);
    public event ValueChangedEvent OnLevelChanged;
    public event ValueChangedEvent OnLivesChanged;
    public event ValueChangedEvent OnPointsInGameChanged;
    public event ValueChangedEvent OnCoinsChanged;

    public void LoadInfo()
    {
        coins = PlayerPrefs.GetInt("Coins");
        highScoreSaved = PlayerPrefs.GetInt("HighScore");
    }

    public void SaveChanges()
    {
        PlayerPrefs.SetInt("Coins", coins);
        PlayerPrefs.SetInt("HighScore", highScoreSaved);
        PlayerPrefs.Save();
    }

    public void AddCoins(int amount)
    {
        coins += amount;
        if (OnCoinsChanged != null)
            OnCoinsChanged(coins);
    }

    public void AddPointsInGame(int amount)
    {
        pointsInGame += amount;
        if (OnPointsInGameChanged != null)
            OnPointsInGameChanged(pointsInGame);
    }

    /// <summary>
    /// Adds up the points climbed while the tower grows.
    /// </summary>
    public void AddPoints(float amount)
    {
        points += amount;
    }

    public void LoseLife()
    {
        lives--;
        if (OnLivesChanged != null)
            OnLivesChanged(lives);
    }

    public void LevelUp()
    {
        level++;
        if (OnLevelChanged != null)
            OnLevelChanged(level);
    }

    /// <summary>
    /// The game-over save: a beaten high score takes pointsInGame, and coins are kept either way.
    /// </summary>
    public bool CheckHighScore()
    {
        bool beaten = pointsInGame > highScoreSaved;
        if (beaten)
            highScoreSaved = pointsInGame;
        SaveChanges();
        return beaten;
    }
}
