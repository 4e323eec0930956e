/*
 * Plays sounds through one AudioSource on this GameObject, either from a given clip or from a clip
 * loaded by name under the Audio resource path. InitSource must run first, because every play and
 * stop call uses the source field it fills. The important flag holds the last play request's
 * value, and Stop clears it.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;


public class GameAudio : MonoBehaviour
{
    public AudioSource source;
    public bool important;

    void Start()
    {
    }

    void Update()
    {
    }

    /// <summary>
    /// Reuses an existing AudioSource or adds one; with linear rolloff the volume fades from full
    /// at 1 unit to silent at 50 units.
    /// </summary>
    public void InitSource(float volume)
    {
        source = gameObject.GetComponent<AudioSource>();
        if (source == null) 
        { 
            source = gameObject.AddComponent<AudioSource>();
        }
        source.minDistance = 1f;
        source.maxDistance = 50f;
        source.volume = volume;
        source.rolloffMode = AudioRolloffMode.Linear;
        source.transform.position = transform.position;
    }    

    public void PlayAudioClip(AudioClip clip, bool loop,bool imp)
    {
        if (clip == null) return;
        source.clip = clip;
        source.loop = loop;
        source.Play();
        important = imp;
    }

    public void PlayAudioClip(string filename, bool loop, bool imp)
    {
        // When the load returns null, whatever is already playing keeps playing.
        AudioClip clip = ResMgr.GetInstance().Load<AudioClip>("Audio/" + filename, false);
        if (clip == null) return;
        source.clip = clip;
        source.loop = loop;
        source.Play();
        important = imp;
    }

    public void RandomPlayAudioClip(string filename, bool loop = false, bool imp = false) {
        // Names are separated by semicolons, so "a;b;c" picks index 0 to 2, because integer
        // Random.Range excludes its maximum.
        string[] vx = filename.Split(';');
        PlayAudioClip(vx[UnityEngine.Random.Range(0, vx.Length)], loop, imp);
    }

    public void Stop()
    {
        source.loop = false;
        source.Stop();
        important = false;
        source.clip = null;
    }

    public delegate void AudioCallBack();

    public void PlayPlayerClip(AudioClip clip, bool loop, bool imp ,AudioCallBack callback = null)
    {
        if (clip == null) return; 
        source.clip = clip;
        source.loop = loop;
        source.Play();
        important = imp;
        if (callback != null)
        {
            // The wait is one clip length in scaled time, so a looping clip fires the callback
            // once, after its first pass.
            StartCoroutine(DelayedCallback(source.clip.length, callback));
        }
    }

    IEnumerator DelayedCallback(float time, AudioCallBack callback)
    {
        yield return new WaitForSeconds(time);
        if (callback != null)
        {
            callback();
        }
    }
}
