using TMPro;
using UnityEngine;

/// <summary>
/// Feedback in the game scene: particles where a soul is caught, the combo text and the damage flash.
/// </summary>
public class VisualFeedBack : MonoBehaviour {
    public static VisualFeedBack Instance;

    public CoinsFeedback coinsFeedback;

    [SerializeField]
    SinglePool particles;
    [SerializeField]
    TextMeshProUGUI comboText;
    [SerializeField]
    DamageUI damageUI;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        particles.CreatePool(3);
    }

    public void ShowFeedback(Vector3 position)
    {
        GameObject particle = particles.getObject();
        particle.transform.position = position;
        particle.GetComponent<ParticleTime>().Show();
    }

    public void ShowCombo(int count)
    {
        comboText.text = "x" + count;
    }

    public void ShowDamage()
    {
        damageUI.ShowDamage();
    }
}
