/*
 * A persistent singleton that plays sound effects and music by tag, with sound and music switches
 * stored in PlayerPrefs. Each effect draws a random clip from its tag's group and takes an
 * AudioSource from a pool created at Start. That source is deactivated once the clip ends. Music
 * plays on a main source, with crossfades built from timed volume coroutines. A secondary source
 * can cover the main one for a while. Other scripts reach it through Instance, which is set in
 * Awake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SoundController : MonoBehaviour {
	public static SoundController Instance;

    [SerializeField]
    List<SoundGroup> sounds = new List<SoundGroup>();
    [SerializeField]
    List<SoundGroup> music = new List<SoundGroup>();
    [SerializeField]
    SinglePool sfxSources;
    [SerializeField]
    AudioSource swipe;

    [SerializeField]
    AudioSource mainMusic;
    [SerializeField]
    AudioSource secondaryMusic;

    bool hasSound;
    bool hasMusic;

    void Awake()
    {
        // A second instance destroys only this component and leaves the first as the singleton.
        if (Instance)
        {
            Destroy(this);
            return;
        }
        else
        {
            DontDestroyOnLoad(gameObject);
            Instance = this;
        }

        LoadSettings();
    }

    public void Swipe(bool on)
    {
        if (on)
            swipe.Play();
        else
            swipe.Stop();
    }

    [System.Serializable]
    private struct SoundGroup {
        public string tag;
        public AudioClip[] sounds;

        public AudioClip GetSound() {
            // Random.Range with int arguments excludes the upper bound, so any clip in the array
            // can be picked. An empty array throws.
            return sounds[Random.Range(0, sounds.Length)];
        }
    }

    private void LoadSettings()
    {
        if (PlayerPrefs.HasKey("sfx"))
        {
            hasSound = (PlayerPrefs.GetInt("sfx")==1);
        }
        else
        {
            // On first launch the missing key is written, with sound on.
            SetSound(true);
        }
        if(PlayerPrefs.HasKey("music"))
        {
            hasMusic = (PlayerPrefs.GetInt("music")==1);

        }
        else
        {
            // On first launch hasMusic is still false at this point, so SetMusic(true) starts
            // mainMusic with whatever clip it already holds.
            SetMusic(true);

        }
    }

    public void SetMusic(bool isOn)
    {
        PlayerPrefs.SetInt("music", isOn? 1:0);
        PlayerPrefs.Save();
        if (isOn)
        {
            // Playing only when music was off avoids restarting a track that is already running.
            if(!hasMusic)
                mainMusic.Play();
        }
        else
        {
            mainMusic.Stop();
            secondaryMusic.Stop();
        }
        hasMusic = isOn;
    }

    public void SetSound(bool isOn)
    {
        PlayerPrefs.SetInt("sfx", isOn? 1:0);
        PlayerPrefs.Save();
        hasSound = isOn;

    }



    void Start () {
        sfxSources.CreatePool(3,transform);
	}

    /// <summary>
    /// yield is a delay in seconds before playing; zero or less plays at once. With sound off, or
    /// with a tag that has no group, nothing happens.
    /// </summary>
    public void PlaySound (string tag, float yield = 0.0f) {
        if(hasSound){
            int index = sounds.FindIndex(x => x.tag.CompareTo(tag) == 0);
            if (index >= 0) {
                AudioSource sfxSource = GetAudioSourceForSFX();
                sfxSource.clip = sounds[index].GetSound();

                if (yield <= 0) {
                    sfxSource.Play();
                    StartCoroutine(DisableAudioSource(sfxSource));
                } else {
                    StartCoroutine(PlaySoundYielded(sfxSource, yield));
                }
            }
        }
	}

    public AudioSource GetAudioSourceForSFX()
    {
        return sfxSources.getObject().GetComponent<AudioSource>();
    }

    IEnumerator DisableAudioSource(AudioSource audioSource) {

        // The source's object is deactivated after the length of its clip.
        yield return new WaitForSeconds(audioSource.clip.length);

        audioSource.gameObject.SetActive(false);
    }

    public void PlayMusic(string tag, bool loop, bool onlyInSilence = false) {

        int index = music.FindIndex(x => x.tag.CompareTo(tag) == 0);
        if (hasMusic) {
            if (index >= 0) {
                mainMusic.volume = 1;
                if (mainMusic.isPlaying) {
                    // onlyInSilence leaves a playing track alone. Otherwise the volume fades from
                    // 1 to 0 at once, the clip is swapped after 1 second, and the fade from 0 back
                    // to 1 also starts after 1 second.
                    if (!onlyInSilence) {
                        StartCoroutine(transition(mainMusic, 1,0,0));
                        AudioClip clip = music[index].GetSound();
                        mainMusic.loop = loop;
                        StartCoroutine(ChangeClip(mainMusic, 1, clip));
                        StartCoroutine(transition(mainMusic, 0, 1,1));
                    }
                } else {
                    mainMusic.loop = loop;
                    mainMusic.clip = music[index].GetSound();
                    mainMusic.Play();
                }
            }
        } else {

            // With music off the clip is still stored, so a later SetMusic(true) plays it.
            if (index >= 0) {
                mainMusic.clip = music[index].GetSound();
            }
        }
	}

    public void PlaySecondaryMusic(string tag, bool loop) {
        if (hasMusic) {

            int index = music.FindIndex(x => x.tag.CompareTo(tag) == 0);
            if (index >= 0) {
                secondaryMusic.loop = loop;
                secondaryMusic.clip = music[index].GetSound();
                secondaryMusic.Play();
            }
            // Main fades to silence while the secondary rises from 0.3 to 1. After 5 seconds, main
            // rises from 0.3 back to 1.
            StartCoroutine(transition(mainMusic, 1f, 0f, 0));
            StartCoroutine(transition(secondaryMusic, 0.3f, 1, 0));
            StartCoroutine(transition(mainMusic, 0.3f, 1, 5));
        }
	}

    IEnumerator PlaySoundYielded(AudioSource target, float yield) {
        yield return new WaitForSeconds(yield);

        target.Play();
        yield return DisableAudioSource(target);
    }

    IEnumerator transition(AudioSource target, float start, float end, float startingYield) {

        yield return new WaitForSeconds(startingYield);
        // After the start delay, the volume moves by a per-frame step fixed from the first frame's
        // deltaTime. Meanwhile elapsed advances by deltaTime times 2, so the loop lasts about half
        // a second, and the last line snaps the volume to end. For example, going from 1 to 0 at a
        // deltaTime of 0.02 steps by -0.04 over 25 frames.
        float distance = end - start;
        float amount = distance * Time.deltaTime * 2;
        float elapsed = 0;

        target.volume = start;
        while (elapsed < 1.0f) {
            elapsed += Time.deltaTime * 2;

            target.volume += amount;
            yield return null;
        }
        target.volume = end;
    }

    IEnumerator ChangeClip(AudioSource target, float yield, AudioClip clip) {

        yield return new WaitForSeconds(yield);
        // After the delay, the clip is set on target and mainMusic is played.
        target.clip = clip;
        mainMusic.Play();
    }
}
