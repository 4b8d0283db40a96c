/*
 * Flashes a canvas group in and then out over about half a second on each ShowDamage call,
 * starting from fully transparent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DamageUI : MonoBehaviour
{
    [SerializeField]
    private CanvasGroup canvasGroup;

    // Start is called before the first frame update
    void Start()
    {
        canvasGroup.alpha = 0f;
    }

    public void ShowDamage()
    {
        StartCoroutine(ShowDamageCoroutine());
    }

    IEnumerator ShowDamageCoroutine()
    {
        // The per-frame step is fixed from the first frame's delta, so the fade tracks real time
        // only while frame times stay steady.
        float amount = Time.deltaTime / 0.25f;
        var elapsed = 0f;
        while (elapsed < 0.25f)
        {
            elapsed += Time.deltaTime;
            canvasGroup.alpha += amount;
            yield return null;
        }
        elapsed = 0f;
        while (elapsed < 0.25f)
        {
            elapsed += Time.deltaTime;
            canvasGroup.alpha -= amount;
            yield return null;
        }

        // Forces full transparency at the end, whatever the stepped sum left.
        canvasGroup.alpha = 0f;
    }
}
