using UnityEngine;
using UnityEngine.Events;

public class MenuFinished : MonoBehaviour
{
    [SerializeField]
    private UnityEvent OnFinished;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Forwards to whatever is wired to OnFinished in the Inspector.
    /// </summary>
    public void Finished()
    {
        OnFinished.Invoke();
    }
}
