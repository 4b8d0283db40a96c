/*
 * Animates pooled coin objects flying from a given position to a target rect. Start creates a pool
 * of 7 coins under parent. Each ShowFeedback call takes one coin, moves it over about one second,
 * holds it there for another second and then deactivates it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CoinsFeedback : MonoBehaviour
{
    [SerializeField]
    RectTransform coinTarget;
    [SerializeField]
    Transform parent;

    [SerializeField]
    SinglePool coinsPool;
    
    [SerializeField]
    float timeToTarget=0.5f;
    void Awake()
    {
    }

    // Use this for initialization
    void Start () {
        coinsPool.CreatePool(7, parent);
    }
	

	
    public void ShowFeedback (Vector3 startPosition) {
        StartCoroutine(showCoins(startPosition));
    }

    IEnumerator showCoins(Vector3 startPosition) {

        GameObject newCoin = coinsPool.getObject();
        newCoin.transform.position = startPosition;

        StartCoroutine(MoveElement(newCoin.transform));

        yield return null;
    }

    IEnumerator MoveElement(Transform element) {
        Vector3 startPosition = element.position;
        float elapsedTime = 0;
        
        while (elapsedTime < 1.0f) {
            elapsedTime += Time.deltaTime;
            // Elapsed seconds are used directly as the Lerp factor from a fixed start point, so
            // the linear trip takes about one second. The target position is re-read on every
            // frame.
            element.position = Vector3.Lerp(startPosition, coinTarget.position, elapsedTime);

            yield return null;
        }

        yield return new WaitForSeconds(1.0f);
        element.gameObject.SetActive(false);
    }
}
