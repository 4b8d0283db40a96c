using UnityEngine;

/// <summary>
/// The soul sprites of the session, and the session's current index.
/// </summary>
public class SessionManager : MonoBehaviour {
    public static SessionManager Instance;

    [SerializeField]
    Sprite[] souls;
    [SerializeField]
    int actualIndex;

    void Awake()
    {
        Instance = this;
    }

    public int GetRandomSoulIndex()
    {
        return Random.Range(0, souls.Length);
    }

    public Sprite GetSoul(int index)
    {
        return souls[index];
    }

    public int GetActualIndex()
    {
        return actualIndex;
    }
}
