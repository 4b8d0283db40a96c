using System.Collections;
using UnityEngine;

/// <summary>
/// Shows a particle for its time, then hides it, which returns it to its pool.
/// </summary>
public class ParticleTime : MonoBehaviour {
    [SerializeField]
    ParticleSystem particles;
    [SerializeField]
    float time = 1f;

    public void Show()
    {
        gameObject.SetActive(true);
        particles.Play();
        StartCoroutine(Hide());
    }

    IEnumerator Hide()
    {
        yield return new WaitForSeconds(time);
        gameObject.SetActive(false);
    }
}
