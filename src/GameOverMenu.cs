/*
 * Fills the game over screen with the current and saved scores and uses persisted PlayerPrefs
 * counters to decide when to show the rate menu and an ad. SetScores runs the rate check, then the
 * ad check. It then plays a sound and shows a message when CheckHighScore returns true.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Advertisements;
public class GameOverMenu : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI txtPlayerScore;
    [SerializeField]
    private TextMeshProUGUI txtHighScore;
    [SerializeField]
    private GameObject highScoreMessage;
    [SerializeField]
    private GameObject RateMenu;

    void Awake()
    {
    }

    public void SetScores()
    {
        txtPlayerScore.text = BaseManager.Instance.playerInfo.pointsInGame.ToString();
        txtHighScore.text = BaseManager.Instance.playerInfo.highScoreSaved.ToString();
        CheckForRate();
        ShowAd();
        if (BaseManager.Instance.playerInfo.CheckHighScore())
        {
            SoundController.Instance.PlaySound("LevelUp", 0f);
            highScoreMessage.SetActive(true);
        }

    }

    void ShowAd()
    {
        if (!PlayerPrefs.HasKey("Ad"))
        {
            PlayerPrefs.SetInt("Ad", 1);
            return;
        }
        // The first call only creates the key at 1, and later calls count up. With a ready ad, the
        // ad shows on the 7th, 14th and later multiples of seven.
        var ad = PlayerPrefs.GetInt("Ad") + 1;
        PlayerPrefs.SetInt("Ad", ad);
        if (ad % 7 == 0)
        {
            if (Advertisement.IsReady())
            {
                Advertisement.Show();
            }

        }

    }

    /// <summary>
    /// Records that the player rated the game, so the rate menu does not show again.
    /// </summary>
    public void Rate()
    {
        PlayerPrefs.SetInt("Rate", 1);
        PlayerPrefs.Save();
    }

    void CheckForRate()
    {
        if (!PlayerPrefs.HasKey("RateAttempt"))
        {
            PlayerPrefs.SetInt("RateAttempt", 1);
        }
        else
        {
            // Once Rate stores its key, the counter stops. While the key is absent, the menu shows
            // on the 10th, 20th and later multiples of ten.
            if (!PlayerPrefs.HasKey("Rate"))
            {
                var rate = PlayerPrefs.GetInt("RateAttempt") + 1;
                PlayerPrefs.SetInt("RateAttempt", rate);
                if (rate % 10 == 0)
                {
                    RateMenu.SetActive(true);
                }
            }
        }

        PlayerPrefs.Save();
    }
}
