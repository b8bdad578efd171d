/*
 * Three toggles mirror AudioController's music mute, sound mute and shake stop flags, inverted so
 * that on means enabled. ShowFun copies the flags into the toggles and applies each one to set its
 * check overlay. Each Option method writes to the controller only when the two disagree.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 设置面板
/// </summary>
public class SettingPanel : UIPanelBase
{
    public Button closeBtn;
    public Toggle musicTog;
    public Toggle soundTog;
    public Toggle shakeTog;

    public GameObject musicCheckObj;
    public GameObject soundCheckObj;
    public GameObject shakeCheckObj;

    public Animator uiAnimator;
    // Use this for initialization
    void Awake()
    {
        OptionBtn();
    }

    public override void ShowFun()
    {
        // Setting isOn fires the listeners from Awake only if the value changes. The explicit
        // Option calls below cover the unchanged case.
        musicTog.isOn = !AudioController.Instance.musicIsMute;
        soundTog.isOn = !AudioController.Instance.soundIsMute;
        shakeTog.isOn = !AudioController.Instance.shakeIsStop;
        OptionMusicTog(musicTog.isOn);
        OptionSoundTog(soundTog.isOn);
        OptionShakeTog(shakeTog.isOn);
        FadeInOrOut(0.5f, true);
    }

    /// <summary>
    /// 按钮绑定函数
    /// </summary>
    private void OptionBtn()
    {
        closeBtn.onClick.AddListener(() => {
            // The click sound plays after CloseFun, which only schedules destruction.
            CloseFun();
            AudioController.Instance.OnBtnClickSound();
        });

        musicTog.onValueChanged.AddListener((bool isOn) =>
        {
            AudioController.Instance.OnBtnClickSound();
            OptionMusicTog(isOn);
        });

        soundTog.onValueChanged.AddListener((bool isOn) =>
        {
            AudioController.Instance.OnBtnClickSound();
            OptionSoundTog(isOn);
        });

        shakeTog.onValueChanged.AddListener((bool isOn) =>
        {
            AudioController.Instance.OnBtnClickSound();
            OptionShakeTog(isOn);
        });
    }

    /// <summary>
    /// 音乐
    /// </summary>
    /// <param name="isOn"></param>
    private void OptionMusicTog(bool isOn)
    {
        // Equality here means the controller disagrees with the toggle, for example on while
        // muted, so it is written only then.
        if (isOn == AudioController.Instance.musicIsMute)
        {
            AudioController.Instance.SetMusicMute(!isOn);
        }
        // The check object is shown while the toggle is off.
        musicCheckObj.SetActive(!isOn);
    }

    /// <summary>
    /// 音效
    /// </summary>
    /// <param name="isOn"></param>
    private void OptionSoundTog(bool isOn)
    {
        if (isOn == AudioController.Instance.soundIsMute)
        {
            AudioController.Instance.SetSoundMute(!isOn);
        }
        soundCheckObj.SetActive(!isOn);
    }

    /// <summary>
    /// 震动
    /// </summary>
    /// <param name="isOn"></param>
    private void OptionShakeTog(bool isOn)
    {
        if (isOn == AudioController.Instance.shakeIsStop)
        {
            AudioController.Instance.SetShakeStop(!isOn);
        }
        shakeCheckObj.SetActive(!isOn);
    }

    public override void CloseFun()
    {
        uiAnimator.SetTrigger("Exit");
        Destroy(gameObject,0.5f);
    }

}
