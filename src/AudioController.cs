using System.Collections.Generic;
using MoreMountains.NiceVibrations;
using UnityEngine;

/// <summary>
/// 声音与震动管理: one looping source for the background music and one source per sound name.
/// The switches are kept in the save under MusicStatus, SoundStatus and ShakeStatus (true = off).
/// </summary>
public class AudioController : MonoBehaviour
{
    private static AudioController instance;
    /// <summary>
    /// Made on first use, on its own GameObject that survives scene loads.
    /// </summary>
    public static AudioController Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = new GameObject("AudioController");
                instance = go.AddComponent<AudioController>();
                DontDestroyOnLoad(go);
            }
            return instance;
        }
    }

    public bool musicIsMute { get; private set; }   //音乐是否关闭
    public bool soundIsMute { get; private set; }   //音效是否关闭
    public bool shakeIsStop { get; private set; }   //震动是否关闭

    private AudioSource bgmSource;
    private Dictionary<string, AudioSource> soundSources = new Dictionary<string, AudioSource>();

    private void Awake()
    {
        musicIsMute = DataMgr.GetBool(NormalKeysEnum.MusicStatus.ToString());
        soundIsMute = DataMgr.GetBool(NormalKeysEnum.SoundStatus.ToString());
        shakeIsStop = DataMgr.GetBool(NormalKeysEnum.ShakeStatus.ToString());
        bgmSource = gameObject.AddComponent<AudioSource>();
        bgmSource.loop = true;
    }

    /// <summary>
    /// 播放背景音乐; while music is off the clip is only kept, to start when music is turned on.
    /// </summary>
    public void BGMPlay(string name, float volume)
    {
        bgmSource.clip = Resources.Load<AudioClip>(PathEnum.AudioPath + name);
        bgmSource.volume = volume;
        if (!musicIsMute)
        {
            bgmSource.Play();
        }
    }

    public void BGMPause()
    {
        bgmSource.Pause();
    }

    public void BGMReplay()
    {
        if (!musicIsMute)
        {
            bgmSource.UnPause();
        }
    }

    /// <summary>
    /// 播放音效
    /// </summary>
    public void SoundPlay(string name, float volume = 1)
    {
        if (soundIsMute)
            return;
        AudioSource source;
        if (!soundSources.TryGetValue(name, out source))
        {
            source = gameObject.AddComponent<AudioSource>();
            source.clip = Resources.Load<AudioClip>(PathEnum.AudioPath + name);
            soundSources.Add(name, source);
        }
        source.volume = volume;
        source.Play();
    }

    public void SoundStop(string name)
    {
        AudioSource source;
        if (soundSources.TryGetValue(name, out source))
        {
            source.Stop();
        }
    }

    public void OnBtnClickSound()
    {
        SoundPlay(MusicNameEnum.button_01.ToString());
    }

    /// <summary>
    /// 震动; controllerID is the plug-in's rumble controller (-1 any).
    /// </summary>
    public void ShakePlay(HapticTypes type = HapticTypes.LightImpact, int controllerID = -1)
    {
        if (shakeIsStop)
            return;
        MMVibrationManager.Haptic(type);
    }

    public void SetMusicMute(bool isMute)
    {
        musicIsMute = isMute;
        DataMgr.SaveBool(NormalKeysEnum.MusicStatus.ToString(), isMute);
        if (isMute)
        {
            bgmSource.Stop();
        }
        else if (bgmSource.clip != null)
        {
            bgmSource.Play();
        }
    }

    public void SetSoundMute(bool isMute)
    {
        soundIsMute = isMute;
        DataMgr.SaveBool(NormalKeysEnum.SoundStatus.ToString(), isMute);
        if (isMute)
        {
            foreach (var source in soundSources.Values)
            {
                source.Stop();
            }
        }
    }

    public void SetShakeStop(bool isStop)
    {
        shakeIsStop = isStop;
        DataMgr.SaveBool(NormalKeysEnum.ShakeStatus.ToString(), isStop);
    }
}
