/*
 * Runs a pool of audio players under the scene object named "Audios". The first player carries
 * music and the rest are sound channels. Volumes come from PlayerPrefs in Awake and are saved
 * again by the setters. A sound request loads its clip, drops it if it is repeating too fast, then
 * plays it on an idle channel or takes over the non-important channel closest to finishing. Player
 * voice lines silence the music until their callback restores it, and a 10-second cooldown counted
 * down in Update spaces them apart.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Core;
using Enums;

public class AudioMgr : MonSingleton<AudioMgr>
{
    /// <summary>
    /// Index 0 is always the music player because Awake adds it first, so the sound loops below
    /// start at 1 to skip it.
    /// </summary>
    private List<GameAudio> gameAudios = new List<GameAudio>();

    public float soundVolume = 0.5f;    //音效音量
    public float musicVolume = 0.5f;    //音乐音量

    /// <summary>
    /// Only the value 1 lets volumes through; any other value makes PlaySound and AudioOn set
    /// volumes to zero.
    /// </summary>
    public int audioOn = 1;             //0静音  1素的

    private GameObject audioObj = null;        //音频父物体

    GameAudio music = null;

    /// <summary>
    /// Seconds left before another player voice may play; Update counts it down to zero or just
    /// below.
    /// </summary>
    float mPlayPlayerVoiceTime = 0;

    public static AudioMgr GetInstance()
    {
        return MonSingleton<AudioMgr>.Inst;
    }

    // Use this for initialization
    void Awake()
    {
        // audioObj is set inside this block, so the setup runs only once per instance.
        if (audioObj == null)
        {
            soundVolume = PlayerPrefs.GetFloat("soundVolume", 0.5f);

            musicVolume = PlayerPrefs.GetFloat("musicVolume",0.5f);

            audioObj = GameObject.Find("Audios");

            DontDestroyOnLoad(audioObj);
            // Adding music first puts it at index 0; the loop then adds audioTrack-1 sound
            // channels, so with audioTrack 8 there are 1 music and 7 sound players.
            music = AddGameAudio("music", musicVolume);
            int i = 0;
            for(; i < GlobalConstants.audioTrack-1; ++i)
            {
                AddGameAudio("sound", soundVolume)     ;
            }
        }
    }

    void Start()
    {
    }

    private void Update()
    {
        if (this.mPlayPlayerVoiceTime > 0.0f)
        {
            this.mPlayPlayerVoiceTime -= Time.deltaTime;
        }
    }

    public void PlayMusic(string filename, bool loop = false, bool imp = false)
    {
        // Starting at 0 includes the music player; every playing, looping, important player is
        // stopped before the new song loads, even if that load then fails.
        for (int i = 0; i < gameAudios.Count; i++)
        {
            if (gameAudios[i].source.loop == true && gameAudios[i].important && gameAudios[i].source.isPlaying)
            {
                gameAudios[i].Stop();
            }
        }
        AudioClip song = ResMgr.GetInstance().Load<AudioClip>("Audio/" + filename);
        if (song != null)
        {
            music.PlayAudioClip(song, loop, imp);
        }
    }

    public void PlayMusic(AudioClip clip, bool loop = false, bool imp = false)
    {
        if (clip != null)
            music.PlayAudioClip(clip, loop, imp);
    }

    public void PlaySoundSingle(string filename, bool loop = false, bool imp = false)
    {
        // Only a sound volume of exactly zero skips playback; audioOn is not checked here.
        if (soundVolume == 0.0f)
            return;

        // Returns early if any sound channel is already playing a clip whose name equals filename,
        // so the same sound never overlaps itself through this method.
        for (int i = 1; i < gameAudios.Count; i++)
        {
            if (gameAudios[i].source.isPlaying && gameAudios[i].source.clip.name == filename)
            {
                return;
            }
        }
        PlaySound(filename, loop, imp);
    }

    public GameAudio PlaySound(string filename, bool loop = false, bool imp = false, float volume = 1.0f, bool local = false)
    {
        GameAudio targetAudio = null;
        AudioClip clip;
        if (soundVolume == 0.0f)
        {
            return targetAudio;
        }

        // Throttle: if three or more channels started this clip less than 0.2 seconds ago, the
        // request is dropped and null returned.
        if (GetNewSoundCount(filename, 0.2f) >= 3)
        {
            return null;
        }

        if (local)
            clip = Resources.Load<AudioClip>("Local/" + filename);
        else
            clip = ResMgr.GetInstance().Load<AudioClip>("Audio/" + filename);

        if (clip == null)
        {
            return targetAudio;
        }

        // Prefer the first idle sound channel.
        for (int i = 1; i < gameAudios.Count; i++)
        {
            if (!gameAudios[i].source.isPlaying)
            {
                targetAudio = gameAudios[i];
                break;
            }
        }

        // With no idle channel, take over the non-important channel with the least time left; a 3
        // s clip at 1 s (2 s left) loses to a 1 s clip at 0.5 s (0.5 s left). If every channel is
        // important, nothing plays and null is returned.
        if (targetAudio == null)
        {
            for (int i = 1; i < gameAudios.Count; i++)
            {
                if (gameAudios[i].important)
                {
                    continue;
                }
                if (targetAudio == null || targetAudio.source.clip.length - targetAudio.source.time >
                    gameAudios[i].source.clip.length - gameAudios[i].source.time)
                {
                    targetAudio = gameAudios[i];
                }
            }
        }

        if (targetAudio != null)
        {
            // The per-call volume scales the global level: soundVolume 0.5 with volume 0.8 gives
            // 0.4.
            targetAudio.source.volume = audioOn == 1 ? soundVolume * volume : 0.0f;
            targetAudio.PlayAudioClip(clip, loop, imp);
        }
        return targetAudio;
    }

    public GameAudio RandomPlay(string filename, bool loop = false, bool imp = false, float volume = 1.0f)
    {
        // Random.Range with ints excludes the upper bound, so "a;b" picks index 0 or 1 with equal
        // chance.
        string[] files = filename.Split(';');
        string targetFile = files[UnityEngine.Random.Range(0, files.Length)];
        return this.PlaySound(targetFile, loop, imp, volume);
    }

    //设置玩家声音
    public void PlayPlayerVoice(GenderType gender)
    {
        // Other gender values fall through without playing. The cooldown is set even when
        // PlayPlayerSound plays nothing.
        if(this.mPlayPlayerVoiceTime > 0.0f)
        {
            return;
        }

        if(gender == GenderType.Male)
        {
            this.PlayPlayerSound("male01;male02;male03;male04;male05", false, true, 1.0f);
            this.mPlayPlayerVoiceTime = 10.0f;
        }
        else if(gender == GenderType.Female)
        {
            this.PlayPlayerSound("female01;female02;female03;female04", false, true, 1.0f);
            this.mPlayPlayerVoiceTime = 10.0f;
        }
    }

    //设置玩家声音
    GameAudio PlayPlayerSound(string files, bool loop = false, bool imp = false, float volume = 1.0f, bool local = false)
    {
        // The file is chosen before the volume and throttle checks, so only that one pick is
        // tested.
        string[] fileList = files.Split(';');

        string targetFile = fileList[UnityEngine.Random.Range(0, fileList.Length)];

        GameAudio targetAudio = null;

        if (this.soundVolume <= 0.0f)
        { 
            return null;
        }

        if (GetNewSoundCount(targetFile, 0.2f) >= 3)
        {
            return null;
        }

        AudioClip clip = null;

        if (local)
        {
            clip = Resources.Load<AudioClip>("Local/" + targetFile);
        }
        else
        {
            clip = ResMgr.GetInstance().Load<AudioClip>("Audio/" + targetFile);
        }

        if (clip == null)
        {
            return targetAudio;
        }

        for (int i = 1; i < gameAudios.Count; i++)
        {
            if (!gameAudios[i].source.isPlaying)
            {
                targetAudio = gameAudios[i];
                break;
            }
        }

        if (targetAudio == null)
        {
            for (int i = 1; i < gameAudios.Count; i++)
            {
                if (gameAudios[i].important)
                {
                    continue;
                }
                if (targetAudio == null || targetAudio.source.clip.length - targetAudio.source.time >
                    gameAudios[i].source.clip.length - gameAudios[i].source.time)
                {
                    targetAudio = gameAudios[i];
                }
            }
        }

        if (targetAudio != null)
        {
            targetAudio.source.volume = audioOn == 1 ? soundVolume * volume : 0.0f;
            // The handler passed here is what restores the music volume that the next line sets to
            // zero.
            targetAudio.PlayPlayerClip(clip, loop, imp, this.PlayPlayerClipHandler);
            this.music.source.volume = 0.0f;
        }
        return targetAudio;
    }

    void PlayPlayerClipHandler()
    {
        // Brings music back to the stored musicVolume, or keeps it silent when audioOn is not 1.
        this.music.source.volume = audioOn == 1 ? this.musicVolume : 0.0f;
    }

    //计算播放时间为time的该类型的个数
    //计算正在播放该类型的个数
    int GetNewSoundCount(string filename, float time)
    {
        // A playback time below the given threshold means the channel started the clip recently,
        // so this counts fresh starts of that clip.
        int count = 0;
        for (int i = 1; i < gameAudios.Count; i++)
        {
            if (gameAudios[i].source.isPlaying && gameAudios[i].source.clip.name == filename && gameAudios[i].source.time < time)
            {
                count++;
            }
        }
        return count;
    }

    public void StopSound(string filename)
    {
        // The music player at index 0 is skipped; every sound channel playing a clip with this
        // name is stopped.
        for (int i = 1; i < gameAudios.Count; i++)
        {
            if (gameAudios[i].source.isPlaying && gameAudios[i].source.clip.name == filename)
            {
                gameAudios[i].Stop();
            }
        }
    }

    public void StopAllAudio()
    {
        // Starts at 0, so music is stopped too.
        int i = 0;
        for(; i<gameAudios.Count; ++i)
        {
            gameAudios[i].Stop();
        }
    }

    GameAudio AddGameAudio(string name, float volume)
    {
        GameObject obj = new GameObject(name);
        // Parenting under "Audios" keeps the new player alive across scene loads with the parent
        // marked DontDestroyOnLoad in Awake. The order of calls sets each player's list index.
        obj.transform.parent = GameObject.Find("Audios").transform;
        GameAudio rtn = obj.AddComponent<GameAudio>();
        rtn.InitSource(volume);
        gameAudios.Add(rtn);
        return rtn;
    }

    public void SetSoundVolume(float vol)
    {
        soundVolume = vol;
        // Every channel gets the plain soundVolume, so per-call multipliers set in PlaySound are
        // replaced; the value is also saved for the next Awake.
        for (int i = 1; i < gameAudios.Count; i++)
        {
            gameAudios[i].source.volume = soundVolume;
        }
        PlayerPrefs.SetFloat("soundVolume", soundVolume);
    }

    public void SetMusicVolume(float vol)
    {
        musicVolume = vol;
        // Applied directly, even when audioOn is not 1.
        music.source.volume = musicVolume;
        PlayerPrefs.SetFloat("musicVolume", musicVolume);
    }

    public void AudioOn(int on = 1)
    {
        audioOn = on;
        // Turning audio back on restores the plain stored volumes, and any other value mutes music
        // and every sound channel.
        if (on == 1)
        {
            music.source.volume = musicVolume;
            for (int i = 1; i < gameAudios.Count; i++)
            {
                gameAudios[i].source.volume = soundVolume;
            }
        }
        else
        {
            music.source.volume = 0.0f;
            for(int i=1; i < gameAudios.Count; i++)
            {
                gameAudios[i].source.volume = 0.0f;
            }
        }
    }
}
