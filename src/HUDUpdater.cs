/*
 * Keeps the HUD text and life icons in step with the player info. Start first draws the coins,
 * zero points and level 1, then subscribes to the info's change events. RestartLevel reloads the
 * active scene by name.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class HUDUpdater : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI pointsText;
    [SerializeField]
    private TextMeshProUGUI levelText;
    [SerializeField]
    private GameObject[] livesImage;
    [SerializeField]
    private TextMeshProUGUI coinsText;


    // Start is called before the first frame update
    void Start()
    {
        coinsText.text = BaseManager.Instance.playerInfo.coins.ToString();
        OnPointsObtained(0);
        OnLevelUp(1);
        BaseManager.Instance.playerInfo.OnPointsInGameChanged += OnPointsObtained;
        BaseManager.Instance.playerInfo.OnLevelChanged += OnLevelUp;
        BaseManager.Instance.playerInfo.OnLivesChanged += OnLoseLife;
        BaseManager.Instance.playerInfo.OnCoinsChanged += OnCoinsChanged;
    }

    void OnCoinsChanged(int coins)
    {
        coinsText.text = coins.ToString();
    }
    void OnPointsObtained(int points)
    {
        pointsText.text = points.ToString();
    }
    void OnLevelUp(int level)
    {
        levelText.text = level.ToString();
    }
    void OnLoseLife(int lives)
    {
        // Hides every icon, then shows the first lives of them. lives must not exceed the array
        // length; for example, 3 icons and lives 2 shows icons 0 and 1 and hides icon 2.
        for (int i = 0; i < livesImage.Length; i++)
        {
            livesImage[i].SetActive(false);
        }
        for (int i = 0; i < lives; i++)
        {
            livesImage[i].SetActive(true);
        }
    }

    public void RestartLevel()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

}
