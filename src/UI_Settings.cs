/*
 * Settings panel that keeps two on/off flags held by GameManager in step with the volumes of
 * AudioManager's bgAudio and uiAudio and with the colours of paired on/off labels. The active
 * label of each pair is white and the inactive one gray. Init applies the current flags. Each
 * toggle handler plays the click, sets the volume to 1 or 0, recolours the pair, writes the flag
 * and then calls SaveSettings. Return and back both step the UIManager back one panel.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UI_Settings : MonoBehaviour
{
    #region 变量

    public GameObject bgMusicBtnOn;
    public GameObject bgMusicBtnOff;
    public GameObject soundEffectsBtnOn;
    public GameObject soundEffectsBtnOff;

    #endregion 变量

    #region 函数

    /// <summary>
    /// Nothing in this class calls Init, so volumes and label colours match the stored flags only
    /// after another caller invokes it.
    /// </summary>
    public void Init()
    {
        if (MonoSingleton<GameManager>.Instance.IsMusicOn)
        {
            // Volume is only ever 1 or 0, so music is silenced rather than stopped and resumes at
            // its current position when set back to 1.
            MonoSingleton<AudioManager>.Instance.bgAudio.volume = 1;
            bgMusicBtnOn.GetComponent<Text>().color = Color.white;
            bgMusicBtnOff.GetComponent<Text>().color = Color.gray;
        }
        else
        {
            MonoSingleton<AudioManager>.Instance.bgAudio.volume = 0;
            bgMusicBtnOn.GetComponent<Text>().color = Color.gray;
            bgMusicBtnOff.GetComponent<Text>().color = Color.white;
        }

        if (MonoSingleton<GameManager>.Instance.IsSoundEffectsOn)
        {
            MonoSingleton<AudioManager>.Instance.uiAudio.volume = 1;
            soundEffectsBtnOn.GetComponent<Text>().color = Color.white;
            soundEffectsBtnOff.GetComponent<Text>().color = Color.gray;
        }
        else
        {
            MonoSingleton<AudioManager>.Instance.uiAudio.volume = 0;
            soundEffectsBtnOn.GetComponent<Text>().color = Color.gray;
            soundEffectsBtnOff.GetComponent<Text>().color = Color.white;
        }
    }

    /// <summary>
    /// The steps run in a fixed order: click sound, volume, label colours, flag, then SaveSettings.
    /// This way the saved value matches what the player just chose.
    /// </summary>
    public void OnBtnMusic_On()
    {
        MonoSingleton<AudioManager>.Instance.PlayUIAudio(Consts.UIClickBtn);
        MonoSingleton<AudioManager>.Instance.bgAudio.volume = 1;
        bgMusicBtnOn.GetComponent<Text>().color = Color.white;
        bgMusicBtnOff.GetComponent<Text>().color = Color.gray;
        MonoSingleton<GameManager>.Instance.IsMusicOn = true;
        MonoSingleton<GameManager>.Instance.SaveSettings();
    }

    public void OnBtnMusic_Off()
    {
        MonoSingleton<AudioManager>.Instance.PlayUIAudio(Consts.UIClickBtn);
        MonoSingleton<AudioManager>.Instance.bgAudio.volume = 0;
        bgMusicBtnOn.GetComponent<Text>().color = Color.gray;
        bgMusicBtnOff.GetComponent<Text>().color = Color.white;
        MonoSingleton<GameManager>.Instance.IsMusicOn = false;
        MonoSingleton<GameManager>.Instance.SaveSettings();
    }

    public void OnBtnSoundEffects_On()
    {
        MonoSingleton<AudioManager>.Instance.PlayUIAudio(Consts.UIClickBtn);
        MonoSingleton<AudioManager>.Instance.uiAudio.volume = 1;
        soundEffectsBtnOn.GetComponent<Text>().color = Color.white;
        soundEffectsBtnOff.GetComponent<Text>().color = Color.gray;
        MonoSingleton<GameManager>.Instance.IsSoundEffectsOn = true;
        MonoSingleton<GameManager>.Instance.SaveSettings();
    }

    public void OnBtnSoundEffects_Off()
    {
        MonoSingleton<AudioManager>.Instance.PlayUIAudio(Consts.UIClickBtn);
        MonoSingleton<AudioManager>.Instance.uiAudio.volume = 0;
        soundEffectsBtnOn.GetComponent<Text>().color = Color.gray;
        soundEffectsBtnOff.GetComponent<Text>().color = Color.white;
        MonoSingleton<GameManager>.Instance.IsSoundEffectsOn = false;
        MonoSingleton<GameManager>.Instance.SaveSettings();
    }

    /// <summary>
    /// Share only logs and plays the click sound. It changes no state.
    /// </summary>
    public void OnBtnShare()
    {
        Debug.Log("OnBtnShare");
        MonoSingleton<AudioManager>.Instance.PlayUIAudio(Consts.UIClickBtn);
    }

    /// <summary>
    /// OnBtnReturn and OnBtnBack do the same thing: UIManager.Back first, then the click sound.
    /// </summary>
    public void OnBtnReturn()
    {
        MonoSingleton<UIManager>.Instance.Back();
        MonoSingleton<AudioManager>.Instance.PlayUIAudio(Consts.UIClickBtn);
    }

    public void OnBtnBack()
    {
        MonoSingleton<UIManager>.Instance.Back();
        MonoSingleton<AudioManager>.Instance.PlayUIAudio(Consts.UIClickBtn);
    }

    #endregion 函数
}
