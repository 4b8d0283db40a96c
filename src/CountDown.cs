/*
 * Runs a one-time countdown when a scene loads, then fades the panel out and raises OnFinished. A
 * sceneLoaded handler seeds the number from the starting field and starts the Count coroutine. The
 * finished flag is set as soon as Count begins, so later scene loads do not run it again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CountDown : MonoBehaviour
{
    [SerializeField]
    private int starting;
    [SerializeField]
    private TextMeshProUGUI text;
    [SerializeField]
    private Image image;
    [SerializeField]
    private CanvasGroup canvasGroup;
    [SerializeField]
    private CanvasGroup textCanvasGroup;


    [SerializeField]
    private UnityEvent OnFinished;
    private float actualNumber;
    private bool finished;

    void Awake()
    {
        SceneManager.sceneLoaded += SceneLoaded;
    }

    void OnDestroy()
    {
        SceneManager.sceneLoaded -= SceneLoaded;
    }
    // Start is called before the first frame update
    void Start()
    {

    }

    void SceneLoaded(Scene scene, LoadSceneMode mode)
    {
        if (!finished)
        {
            text.text = starting.ToString();
            actualNumber = starting;
            StartCoroutine(Count());
        }
    }

    IEnumerator Count()
    {
        finished = true;
        while (actualNumber >= 0)
        {
            // The count runs at half real-time speed, so with starting 3 the loop ends after
            // roughly six seconds.
            actualNumber -= Time.deltaTime*.5f;
            // Truncation plus one shows 3 for values in (2,3] and 1 from 1 down to just below
            // zero, so 0 is never displayed.
            text.text = ((int)actualNumber + 1).ToString();
            yield return null;
        }

        var elapsed = 0f;

        while(elapsed < 1)
        {
            elapsed += Time.deltaTime;
            // elapsed is cumulative, so each frame removes more alpha than the frame before.
            canvasGroup.alpha -= elapsed;
            textCanvasGroup.alpha -= elapsed;
            yield return null;
        }
        OnFinished.Invoke();
        gameObject.SetActive(false);
        text.gameObject.SetActive(false);
    }
}
