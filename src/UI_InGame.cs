/*
 * Runs the in-game HUD. OnEnable resets the coin and score text, shows the selected skin's name
 * and head, fills all three health icons, empties both charge bars and starts the in-game music.
 * Other scripts push new values in through the Update methods, while the pause and skill buttons
 * act on GameManager and the player.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UI_InGame : MonoBehaviour
{
    public GameObject player;

    public Text txtName;//人物名字显示

    public Text txtCoin;//显示金币数量文本

    public Text txtScore;//玩家分数

    public Text txtHeight;//玩家高度文本

    public GameObject white;//闪白组件

    public GameObject skillBtn;//技能按钮

    public Image hp0;//玩家人物头像下血量

    public Image hp1;

    public Image hp2;

    public Image springFG;//弹簧充能条图片

    public Image skillFG;//技能充能条图片

    public Image imgIconInGame;//人物头像

    public Image imgIconPause;//暂停界面头像

    private void OnEnable()
    {
        // The saved "selectSkin" index, 0 when missing, indexes Skins directly, so it must lie
        // within the list.
        txtName.text = MonoSingleton<SkinManager>.Instance.Skins[PlayerPrefs.GetInt("selectSkin", 0)].characterName;
        txtCoin.text = "0";
        txtScore.text = "0";
        ChangeSkinIcon();
        // Three is the highest value UpdateHP handles, so every run starts with all icons shown.
        UpdateHP(3);
        springFG.fillAmount = 0;
        skillFG.fillAmount = 0;

        MonoSingleton<AudioManager>.Instance.PlayBGMusic(Consts.BGInGame, true);
    }

    /// <summary>
    /// 显示金币数量
    /// </summary>
    /// <param name="value"></param>
    public void UpdateCoin(int value)
    {
        txtCoin.text = value.ToString();
    }

    /// <summary>
    /// 显示玩家分数
    /// </summary>
    /// <param name="value"></param>
    public void UpdateScore(int value)
    {
        txtScore.text = value.ToString();
    }

    /// <summary>
    /// 显示玩家高度
    /// </summary>
    /// <param name="value"></param>
    public void UpdateHeight(float value)
    {
        // Uses float.ToString with no format and appends the unit, so 12.5 shows as "12.5米".
        txtHeight.text = value.ToString() + "米";
    }

    /// <summary>
    /// 人物头像下血量
    /// </summary>
    /// <param name="value"></param>
    public void UpdateHP(int value)
    {
        // Shows the first value icons from hp0 onward: 2 turns on hp0 and hp1 and hides hp2.
        // Values outside 0–3 leave the icons as they were.
        if (value == 1)
        {
            hp0.gameObject.SetActive(true);
            hp1.gameObject.SetActive(false);
            hp2.gameObject.SetActive(false);
        }
        else if (value == 2)
        {
            hp0.gameObject.SetActive(true);
            hp1.gameObject.SetActive(true);
            hp2.gameObject.SetActive(false);
        }
        else if (value == 3)
        {
            hp0.gameObject.SetActive(true);
            hp1.gameObject.SetActive(true);
            hp2.gameObject.SetActive(true);
        }
        else if (value == 0)
        {
            hp0.gameObject.SetActive(false);
            hp1.gameObject.SetActive(false);
            hp2.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 弹簧充能条
    /// </summary>
    /// <param name="value"></param>
    public void UpdateSpringFG(float value)
    {
        // Image clamps fillAmount to 0–1, so 1.5 draws a full bar.
        springFG.fillAmount = value;
    }

    /// <summary>
    /// 技能充能条
    /// </summary>
    /// <param name="value"></param>
    public void UpdateSkillFG(float value)
    {
        skillFG.fillAmount = value;
    }

    /// <summary>
    /// 玩家闪白
    /// </summary>
    public void ShowFlash()
    {
        StartCoroutine(ShowFlashing());
    }

    private IEnumerator ShowFlashing()
    {
        white.SetActive(true);
        // WaitForSeconds uses scaled time, so the white overlay stays up while the game is paused.
        yield return new WaitForSeconds(0.7f);
        white.SetActive(false);
    }

    /// <summary>
    /// 改变人物头像
    /// </summary>
    public void ChangeSkinIcon()
    {
        // The same selected head sprite goes to both the HUD and the pause panel, so they always
        // match.
        imgIconInGame.GetComponent<Image>().sprite = MonoSingleton<SkinManager>.Instance.Skins[PlayerPrefs.GetInt("selectSkin", 0)].characterHead;
        imgIconPause.GetComponent<Image>().sprite = MonoSingleton<SkinManager>.Instance.Skins[PlayerPrefs.GetInt("selectSkin", 0)].characterHead;
    }

    /// <summary>
    /// 点击打开暂停界面
    /// </summary>
    public void OnBtnPause()
    {
        MonoSingleton<UIManager>.Instance.OpenPanel((int)PanelType.Pause, false);
        // Setting timeScale to 0 halts FixedUpdate and scaled waits; this method never restores
        // it.
        MonoSingleton<GameManager>.Instance.gameState = GameState.PAUSED;
        Time.timeScale = 0;
        MonoSingleton<AudioManager>.Instance.PlayUIAudio(Consts.UIClickBtn);
    }

    /// <summary>
    /// 点击触发技能
    /// </summary>
    public void OnBtnSkill()
    {
        // Skills fire only while the player stands on a tile and no N-jump is running; otherwise
        // the click does nothing.
        if (player.GetComponent<Player>().IsOnTile && !MonoSingleton<GameManager>.Instance.IsNjumping)
        {
            // The button is hidden through GameManager's ui_InGame reference.
            MonoSingleton<GameManager>.Instance.ui_InGame.skillBtn.SetActive(false);
            // SkillType 0 starts a 10-step NJump, 1 calls LukUp for SkillTime_LukUp, 2 opens the
            // black hole, and 3 doubles coins. Any other value runs no skill, but the charge below
            // is still spent.
            switch (MonoSingleton<GameManager>.Instance.SkillType)
            {
                case 0:
                    MonoSingleton<GameManager>.Instance.NJump(10);
                    MonoSingleton<GameManager>.Instance.ui_Tips.SetSkillText(Consts.TIPSSkill0);
                    break;
                case 1:
                    MonoSingleton<GameManager>.Instance.LukUp(Consts.SkillTime_LukUp);
                    MonoSingleton<GameManager>.Instance.ui_Tips.SetSkillText(Consts.TIPSSkill1);
                    break;
                case 2:
                    MonoSingleton<GameManager>.Instance.OpenBlackHole();
                    MonoSingleton<GameManager>.Instance.ui_Tips.SetSkillText(Consts.TIPSSkill2);
                    break;
                case 3:
                    MonoSingleton<GameManager>.Instance.DoubleCoins();
                    MonoSingleton<GameManager>.Instance.ui_Tips.SetSkillText(Consts.TIPSSkill3);
                    break;
                default:
                    break;
            }
            // Spends the skill: one press time is taken from the player's SkillingTime, and
            // GameManager's Skill is reset to 0.
            player.GetComponent<Player>().SkillingTime -= Consts.MaxSkillingPressTime;
            MonoSingleton<GameManager>.Instance.Skill = 0;
        }
    }
}
