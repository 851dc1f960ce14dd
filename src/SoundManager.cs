/*
 * Plays the music and the sound effects. AudioResources is the music source; MusicOn and SfxOn
 * follow the saved "MusicState" and "SfxState" settings. PlaySound plays a clip at a point on its
 * own source at SfxVolume; StopSound stops the effects that are still playing.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : Singleton<SoundManager>
{
    public AudioSource AudioResources;

    public float SfxVolume = 1f;

    public bool MusicOn = true;

    public bool SfxOn = true;

    private readonly List<AudioSource> _sfxSources = new List<AudioSource>();

    protected override void Awake()
    {
        base.Awake();
        MusicOn = PlayerPrefs.GetString("MusicState", "On") == "On";
        SfxOn = PlayerPrefs.GetString("SfxState", "On") == "On";
    }

    public void PlayBackgroundMusic(AudioSource source)
    {
        source.loop = true;
        source.mute = !MusicOn;
        source.Play();
    }

    public void PlaySound(AudioClip clip, Vector3 position, bool loop = false)
    {
        if (!SfxOn) return;
        GameObject sfx = new GameObject("Sfx " + clip.name);
        sfx.transform.position = position;
        AudioSource source = sfx.AddComponent<AudioSource>();
        source.clip = clip;
        source.volume = SfxVolume;
        source.loop = loop;
        source.Play();
        _sfxSources.Add(source);
        if (!loop)
        {
            Destroy(sfx, clip.length);
        }
    }

    public void StopSound()
    {
        foreach (var source in _sfxSources)
        {
            if (source != null)
            {
                source.Stop();
                Destroy(source.gameObject);
            }
        }
        _sfxSources.Clear();
    }
}
