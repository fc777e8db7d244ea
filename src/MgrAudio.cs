using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Plays the clips under ResourceRoot.AudioRoot. Play keeps one source per name, MultPlay lets
/// copies overlap; a source that has ended is destroyed, so a caller holding it sees null.
/// A new scene stops the looping sounds still playing (each scene starts its own music);
/// sounds that do not loop play out.
/// </summary>
public class MgrAudio : MonoBehaviour
{
    private Dictionary<string, AudioSource> mNamed = new Dictionary<string, AudioSource>();
    private List<AudioSource> mSources = new List<AudioSource>();

    private void Awake()
    {
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    private void OnDestroy()
    {
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }

    private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        foreach (KeyValuePair<string, AudioSource> named in new List<KeyValuePair<string, AudioSource>>(mNamed))
        {
            if (named.Value != null && named.Value.loop && named.Value.isPlaying) Stop(named.Key);
        }
    }

    public AudioSource Play(string name, bool loop, float volume, float pitch)
    {
        AudioSource source;
        // A name that is still playing is only updated, not started again.
        if (mNamed.TryGetValue(name, out source) && source != null && source.isPlaying)
        {
            Set(source, loop, volume, pitch);
            return source;
        }
        source = NewSource(name, loop, volume, pitch);
        mNamed[name] = source;
        source.Play();
        return source;
    }

    public AudioSource Play(string name, float volume)
    {
        return Play(name, false, volume, 1);
    }

    public AudioSource Play(string name, bool loop)
    {
        return Play(name, loop, 1, 1);
    }

    public void MultPlay(string name, float volume = 1, float pitch = 1)
    {
        NewSource(name, false, volume, pitch).Play();
    }

    public void Stop(string name)
    {
        AudioSource source;
        if (mNamed.TryGetValue(name, out source))
        {
            mNamed.Remove(name);
            if (source != null)
            {
                source.Stop();
                Destroy(source.gameObject);
            }
        }
    }

    private AudioSource NewSource(string name, bool loop, float volume, float pitch)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = transform;
        AudioSource source = go.AddComponent<AudioSource>();
        source.clip = App.MgrResource.Load(name, ResourceRoot.AudioRoot) as AudioClip;
        Set(source, loop, volume, pitch);
        mSources.Add(source);
        return source;
    }

    private void Set(AudioSource source, bool loop, float volume, float pitch)
    {
        source.loop = loop;
        source.volume = volume;
        source.pitch = pitch;
    }

    private void Update()
    {
        for (int i = mSources.Count - 1; i >= 0; i--)
        {
            if (mSources[i] == null || !mSources[i].isPlaying)
            {
                if (mSources[i] != null) Destroy(mSources[i].gameObject);
                mSources.RemoveAt(i);
            }
        }
    }
}
