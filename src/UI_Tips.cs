/*
 * Four text channels: tips, level, skill and item. Each setter ignores calls while its channel is
 * showing, then fades its text in over 0.8 seconds. Tips, level and item text close themselves
 * after a 3-second wait plus a 0.8-second fade, run by a coroutine. Skill text stays until a
 * caller runs CloseSkill. Awake blanks the tips, level and skill text and fades them out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UI_Tips : MonoBehaviour
{
    #region 变量
    public Text txtTips;
    public Text txtLevel;
    public Text txtSkill;
    public Text txtItem;

    private bool isShowingTips = false;
    private bool isShowingLevel = false;
    private bool isShowingSkill = false;
    private bool isShowingItem = false;

    /// <summary>
    /// Each self-closing channel stays busy for 3 + 0.8 = 3.8 seconds after its setter runs.
    /// </summary>
    private float time = 3f;
    private float doFadeTime = 0.8f;
    #endregion 变量

    #region 函数
    private void Awake()
    {
        txtTips.text = string.Empty;
        txtTips.DOFade(0, 0.1f);
        txtLevel.text = string.Empty;
        txtLevel.DOFade(0, 0.1f);
        txtSkill.text = string.Empty;
        txtSkill.DOFade(0, 0.1f);
    }

    public void SetTipsText(string content)
    {
        // Calls made while busy are dropped, not queued.
        if (isShowingTips)
        {
            return;
        }
        isShowingTips = true;
        txtTips.gameObject.SetActive(true);
        txtTips.text = content;
        txtTips.DOFade(1, doFadeTime);

        StartCoroutine(CloseTips(time));
    }

    /// <summary>
    /// The flag is cleared only after the fade finishes and the object is hidden.
    /// </summary>
    private IEnumerator CloseTips(float time)
    {
        yield return new WaitForSeconds(time);
        txtTips.DOFade(0, doFadeTime);
        yield return new WaitForSeconds(doFadeTime);
        txtTips.gameObject.SetActive(false);
        isShowingTips = false;
    }

    public void SetLevelText(string content)
    {
        if (isShowingLevel)
        {
            return;
        }
        isShowingLevel = true;
        txtLevel.gameObject.SetActive(true);
        txtLevel.text = content;
        txtLevel.DOFade(1, doFadeTime);

        StartCoroutine(CloseLevelText(time));
    }

    private IEnumerator CloseLevelText(float time)
    {
        yield return new WaitForSeconds(time);
        txtLevel.DOFade(0, doFadeTime);
        yield return new WaitForSeconds(doFadeTime);
        txtLevel.gameObject.SetActive(false);
        isShowingLevel = false;
    }

    /// <summary>
    /// Unlike the other setters, this starts no closing coroutine, so the text stays visible.
    /// </summary>
    public void SetSkillText(string content)
    {
        if (isShowingSkill)
        {
            return;
        }
        isShowingSkill = true;
        txtSkill.gameObject.SetActive(true);
        txtSkill.text = content;

        txtSkill.DOFade(1, doFadeTime);
    }

    /// <summary>
    /// Runs only if a caller starts it as a coroutine. Until then isShowingSkill stays true and
    /// blocks new skill text.
    /// </summary>
    public IEnumerator CloseSkill()
    {
        txtSkill.DOFade(0, doFadeTime);

        yield return new WaitForSeconds(doFadeTime);
        txtSkill.gameObject.SetActive(false);
        isShowingSkill = false;
    }

    public void SetItemText(string content)
    {
        if (isShowingItem)
        {
            return;
        }
        isShowingItem = true;
        txtItem.gameObject.SetActive(true);
        txtItem.text = content;
        txtItem.DOFade(1, doFadeTime);

        StartCoroutine(CloseItem(time));
    }

    private IEnumerator CloseItem(float time)
    {
        yield return new WaitForSeconds(time);
        txtItem.DOFade(0, doFadeTime);
        yield return new WaitForSeconds(doFadeTime);
        txtItem.gameObject.SetActive(false);
        isShowingItem = false;
    }
    #endregion 函数
}
