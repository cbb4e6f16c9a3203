/*
 * Main menu panel. At Start it shows the selected skin's jump sprite in the player image. Its
 * buttons open the guide, store, rank or settings panel, or start a run behind a screen fade, and
 * each click plays the UI click sound.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UI_Main : MonoBehaviour
{
    public Image player; //人物头像

    void Start()
    {
        //改变图片贴图为选择的皮肤
        ChangeSkin();
    }

    #region 各Panel打开方法

    /// <summary>
    /// 点击游戏按钮，销毁MainPanel，加载游戏场景，生成GamePanel
    /// </summary>
    public void OnBtnPlay()
    {
        // The click sound plays right away, while IEPlay continues over later frames on this
        // object.
        StartCoroutine(IEPlay());
        MonoSingleton<AudioManager>.Instance.PlayUIAudio(Consts.UIClickBtn);
    }

    /// <summary>
    /// 点击游戏按钮，屏幕渐变，加载游戏场景，生成GamePanel
    /// </summary>
    private IEnumerator IEPlay()
    {
        MonoSingleton<UI_ScreenGradient>.Instance.StartScreenGradient();
        // Waits one fade time so the screen is covered before the panels and game state change.
        yield return new WaitForSeconds(Consts.ScreenDoFadeTime);
        // The in-game panel opens before PlayGame runs, and only then does the screen fade back
        // in.
        MonoSingleton<UIManager>.Instance.OpenPanel((int)PanelType.InGame, true);
        MonoSingleton<GameManager>.Instance.PlayGame();
        MonoSingleton<UI_ScreenGradient>.Instance.EndScreenGradient();
        // A second wait of one fade time ends the coroutine once the screen is clear.
        yield return new WaitForSeconds(Consts.ScreenDoFadeTime);
    }

    /// <summary>
    /// 点击游戏说明按钮
    /// </summary>
    public void OnBtnGuide()
    {
        MonoSingleton<UIManager>.Instance.OpenPanel((int)PanelType.Guide, false);
        MonoSingleton<AudioManager>.Instance.PlayUIAudio(Consts.UIClickBtn);
    }

    /// <summary>
    /// 点击商店按钮
    /// </summary>
    public void OnBtnStore()
    {
        MonoSingleton<UIManager>.Instance.OpenPanel((int)PanelType.Store, false);
        MonoSingleton<AudioManager>.Instance.PlayUIAudio(Consts.UIClickBtn);
    }

    /// <summary>
    /// 点击计分板按钮
    /// </summary>
    public void OnBtnScores()
    {
        MonoSingleton<UIManager>.Instance.OpenPanel((int)PanelType.Rank, false);
        MonoSingleton<AudioManager>.Instance.PlayUIAudio(Consts.UIClickBtn);
    }

    /// <summary>
    /// 点击设置按钮
    /// </summary>
    public void OnBtnSettings()
    {
        MonoSingleton<UIManager>.Instance.OpenPanel((int)PanelType.Settings, false);
        MonoSingleton<AudioManager>.Instance.PlayUIAudio(Consts.UIClickBtn);
    }

    #endregion

    /// <summary>
    /// 改变人物头像
    /// </summary>
    public void ChangeSkin()
    {
        // Uses the jump sprite, not the head, with the same "selectSkin" index rule as the in-game
        // HUD.
        player.GetComponent<Image>().sprite = MonoSingleton<SkinManager>.Instance.Skins[PlayerPrefs.GetInt("selectSkin", 0)].characterJump;
    }
}
