/*
 * GetSource creates sources lazily as children of the manager and caches them by name, and every
 * play and pitch call goes through that cache. Stop and query calls never create a source.
 * mBGMName remembers the current track even while music is off, so ResumeBGM can start it later.
 * Each play call reads pIsMusic or pIsSound from RCPlayerData.Instance at that moment.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 声音管理: 每个声音 (Resources "Audio/名字") 一个 AudioSource; 背景音乐同时只有一首.
/// 设置里关掉音乐/音效后对应的声音不再播放
/// </summary>
public class SEHAudioManager : MonoSingleton<SEHAudioManager>
{
    private const string AUDIO_PATH = "Audio/{0}";

    private Dictionary<string, AudioSource> mSources = new Dictionary<string, AudioSource>();
    private string mBGMName = string.Empty;

    /// <summary>
    /// Rebuilds the entry when the cached object was destroyed, because Unity's == reports
    /// destroyed objects as null.
    /// </summary>
    private AudioSource GetSource(string name)
    {
        AudioSource source;
        if (!mSources.TryGetValue(name, out source) || source == null)
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(transform);
            source = go.AddComponent<AudioSource>();
            // If there is no clip at Audio/name, Resources.Load returns null and the source is
            // cached with no clip.
            source.clip = Resources.Load<AudioClip>(string.Format(AUDIO_PATH, name));
            mSources[name] = source;
        }
        return source;
    }

    /// <summary>
    /// 播放声音. isRestart 为 false 时正在播放的不重新开始; 背景音乐会替换上一首
    /// </summary>
    public void PlayAudio(string name, bool isLoop = false, bool isRestart = true, AudioType type = AudioType.Sound)
    {
        if (type == AudioType.BgMusic)
        {
            // Switching tracks stops the old one. Calling again with the same name keeps it, and
            // isRestart true restarts it from the start.
            if (mBGMName != name)
            {
                StopBackground();
            }
            // Stored before the music check, so with music off the track is remembered but no
            // source is created or played.
            mBGMName = name;
            if (!RCPlayerData.Instance.pIsMusic)
            {
                return;
            }
        }
        else if (!RCPlayerData.Instance.pIsSound)
        {
            return;
        }

        AudioSource source = GetSource(name);
        source.loop = isLoop;
        // With isRestart false, a sound that is already playing is left alone, so repeated calls
        // do not restart it.
        if (isRestart || !source.isPlaying)
        {
            source.Play();
        }
    }

    /// <summary>
    /// 以指定音调播放音效 (连续吃金币音调升高)
    /// </summary>
    public void PlayerAudioSoundPitch(string name, float pitch)
    {
        if (!RCPlayerData.Instance.pIsSound)
        {
            return;
        }
        AudioSource source = GetSource(name);
        // The pitch stays on the source afterwards. Later PlayAudio calls with this name play at
        // this pitch, because PlayAudio never resets it.
        source.pitch = pitch;
        source.loop = false;
        source.Play();
    }

    public void SetAudioPitch(string name, float pitch)
    {
        // Creates the source if needed, even with sound off, and does not play it.
        GetSource(name).pitch = pitch;
    }

    public void StopAudio(string name)
    {
        AudioSource source;
        if (mSources.TryGetValue(name, out source) && source != null)
        {
            source.Stop();
        }
    }

    public bool IsAudioPlaying(string name)
    {
        AudioSource source;
        return mSources.TryGetValue(name, out source) && source != null && source.isPlaying;
    }

    public void StopBackground()
    {
        // mBGMName is kept after stopping, so a later ResumeBGM(true) plays the same track again.
        if (!string.IsNullOrEmpty(mBGMName))
        {
            StopAudio(mBGMName);
        }
    }

    /// <summary>
    /// 设置里开关音乐: 打开时重新播放当前的背景音乐, 关闭时停止
    /// </summary>
    public void ResumeBGM(bool isOpen)
    {
        if (string.IsNullOrEmpty(mBGMName))
        {
            return;
        }
        if (isOpen)
        {
            AudioSource source = GetSource(mBGMName);
            // Forces looping on, whatever isLoop the track was first played with.
            source.loop = true;
            if (!source.isPlaying)
            {
                source.Play();
            }
        }
        else
        {
            StopAudio(mBGMName);
        }
    }
}
