/*
 * A loading curtain reachable through a static Instance. Its animator stays disabled until a scene
 * loads, and is then enabled to play its animation unless FadeOut has already been requested. The
 * two Finished methods forward to inspector-set events.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
public class CanvasLoading : MonoBehaviour {

    public static CanvasLoading Instance;
    
    [SerializeField]
    UnityEvent OnFadeIn;
    [SerializeField]
    UnityEvent OnFadeOut;

    [SerializeField]
    Animator animator;

    bool fadingOut = false;

    private void Awake()
    {
        Instance = this;
        SceneManager.sceneLoaded += OnSceneLoaded;
        animator.enabled = false;
    }

    public void FadeOut()
    {
        animator.SetTrigger("Out");
        fadingOut = true;
    }

    public void OnFadeOutFinished()
    {
        OnFadeOut.Invoke();
    }

    public void OnFadeInFinished()
    {
        OnFadeIn.Invoke();
    }

    private void OnDestroy()
    {
        // The sceneLoaded subscription is static, so it must be removed when this object is
        // destroyed.
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }


    void OnSceneLoaded(Scene scene, LoadSceneMode loadMode)
    {
        if(!fadingOut)
            animator.enabled = true;
    }

}
