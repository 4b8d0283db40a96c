using UnityEngine;
using UnityEngine.Events;

public class WindowNavigator : MonoBehaviour
{
    [SerializeField]
    private bool isPopUp;
    [SerializeField]
    private bool isMain;
    [SerializeField]
    private UnityEvent onOk;
    [SerializeField]
    private UnityEvent onCancel;
    private bool started;

    // Start is called before the first frame update
    void Start()
    {

    }

    /// <summary>
    /// Registers again on every enable and leaves the stack on disable; pop-ups also leave it on
    /// Cancel.
    /// </summary>
    void OnEnable()
    {
        WindowNavigation.AddNavigator(this, isMain);
    }

    void OnDisable()
    {
        WindowNavigation.RemoveNavigator(this);
    }

    /// <summary>
    /// The return value is ignored by WindowNavigation.
    /// </summary>
    public virtual bool OnBackButton()
    {
        Cancel();
        return true;
    }

    public void RemoveFromNavigator()
    {
        started = false;
        WindowNavigation.RemoveNavigator(this);
    }

    public void Ok()
    {
        onOk.Invoke();
    }
    public void Cancel()
    {
        // Only pop-ups leave the stack. Main windows stay registered.
        if (isPopUp)
        {
            RemoveFromNavigator();
        }
        onCancel.Invoke();

    }

}
