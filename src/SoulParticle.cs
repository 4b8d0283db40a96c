/*
 * Turns emission of this object's ParticleSystem on or off, and calls Show on the linked
 * ParticleTime in both cases.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SoulParticle : MonoBehaviour
{
    private ParticleSystem particles;
    private Behaviour halo;
    [SerializeField]
    ParticleTime particle;

    private void Awake()
    {
        // The ParticleSystem is cached from this GameObject, so it must sit on the same object.
        particles = GetComponent<ParticleSystem>();
    }

    public void EnableParticles(bool enabled)
    {
        particles.enableEmission = enabled;
        particle.Show();
    }

    IEnumerator Disable() {
        float elapsed = 0;

        while (elapsed < 1.0f) {
            elapsed += Time.deltaTime;

            yield return null;
        }
    }
}
