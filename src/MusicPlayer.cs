/*
 * Forwards music and settings calls to the SoundController singleton, and can start its tagged
 * music looped at Start. onlyInSilence keeps a track that is already playing from being replaced.
 */
using UnityEngine;

public class MusicPlayer : MonoBehaviour
{
    [SerializeField]
    bool playAtStart;
    [SerializeField]
    string musicTag;
    [SerializeField]
    bool onlyInSilence;

    void Start()
    {
        if (playAtStart)
            PlayMusic(musicTag);
    }

    public void PlayMusic(string tag)
    {
        SoundController.Instance.PlayMusic(tag, true, onlyInSilence);
    }

    public void SetActiveSound(bool value)
    {
        SoundController.Instance.SetSound(value);
    }

    public void SetActiveMusic(bool value)
    {
        SoundController.Instance.SetMusic(value);
    }
}
