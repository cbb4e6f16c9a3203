/*
 * Offers a paid revive whose price depends on how many revives were already used: ReviveTimes 0, 1
 * and 2 pick the first, second and third price, and from 3 on the panel shows a no-revive message
 * and Confirm acts as Cancel. OnBtnConfirm pays from the stored "Coin" preference, calls
 * UIManager.Back, calls Revive on the player and sets Time.timeScale to 1, or asks Update to flash
 * a tip when coins run short.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Revive : MonoBehaviour
{
    public Text txtReviveCosts;
    public Text txtReviveUp;
    public Text txtReviveDown;
    public Text txtReviveTips;

    /// <summary>
    /// Set by OnEnable and read by OnBtnConfirm as the amount to deduct.
    /// </summary>
    private int reviveCosts = 999999999;
    private bool fading = false;
    private Color originalColor;
    private Color transparentColor;
    private float startFadingTimep;
    private float fadingSpeed = 0.3f;
    private bool isTipping = false;
    private string tipContent = string.Empty;

    private void Start()
    {
        // The tip's editor colour is kept as the fade's start colour, and the tip starts
        // invisible.
        originalColor = txtReviveTips.color;
        transparentColor = originalColor;
        transparentColor.a = 0;
        txtReviveTips.color = transparentColor;
    }

    private void OnEnable()
    {
        if (MonoSingleton<GameManager>.Instance.ReviveTimes < 3)
        {
            txtReviveUp.gameObject.SetActive(true);
            txtReviveDown.gameObject.SetActive(true);
            switch (MonoSingleton<GameManager>.Instance.ReviveTimes)
            {
                case 0:
                    reviveCosts = Consts.ReviveCosts_1;
                    break;
                case 1:
                    reviveCosts = Consts.ReviveCosts_2;
                    break;
                case 2:
                    reviveCosts = Consts.ReviveCosts_3;
                    break;
            }
            txtReviveCosts.text = reviveCosts + " 金币";
        }
        else
        {
            txtReviveUp.gameObject.SetActive(false);
            txtReviveDown.gameObject.SetActive(false);
            txtReviveCosts.text = Consts.TIPSReviveCannotRevive;
        }

    }

    private void Update()
    {
        if (isTipping)
        {
            txtReviveTips.gameObject.SetActive(true);
            txtReviveTips.text = tipContent;
            txtReviveTips.color = originalColor;
            // Each new tip restarts the fade at full colour, so pressing again mid-fade shows the
            // tip afresh.
            startFadingTimep = Time.time;
            fading = true;
            isTipping = false;
        }
        if (fading)
        {
            // Color.Lerp clamps t to 0..1, so with fadingSpeed 0.3 the alpha is 70% of the
            // original after 1 s and reaches zero about 3.3 s in. Time.time follows the time
            // scale, so the fade advances only while Time.timeScale is above zero.
            txtReviveTips.color = Color.Lerp(originalColor, transparentColor, (Time.time - startFadingTimep) * fadingSpeed);
            if (txtReviveTips.color.a < 2f / 255f)
            {
                txtReviveTips.color = transparentColor;
                startFadingTimep = 0;
                fading = false;
                txtReviveTips.gameObject.SetActive(false);
            }
        }
    }

    public void OnBtnConfirm()
    {
        if (MonoSingleton<GameManager>.Instance.ReviveTimes < 3)
        {
            if (reviveCosts <= PlayerPrefs.GetInt("Coin", 0))
            {
                PlayerPrefs.SetInt("Coin", PlayerPrefs.GetInt("Coin", 0) - reviveCosts);
                // Clearing the tip state first means the panel opens next time without a leftover
                // tip.
                txtReviveTips.color = transparentColor;
                startFadingTimep = 0;
                fading = false;
                txtReviveTips.gameObject.SetActive(false);
                MonoSingleton<UIManager>.Instance.Back();
                MonoSingleton<AudioManager>.Instance.PlayUIAudio(Consts.UIPay);
                MonoSingleton<GameManager>.Instance.player.GetComponent<Player>().Revive();
                Time.timeScale = 1f;
            }
            else
            {
                tipContent = Consts.TIPSReviveCannotBuy;
                isTipping = true;
                MonoSingleton<AudioManager>.Instance.PlayUIAudio(Consts.UIBlockBtn);
            }
        }
        else
        {
            OnBtnCancel();
        }
    }

    public void OnBtnCancel()
    {
        txtReviveTips.color = transparentColor;
        startFadingTimep = 0;
        fading = false;
        txtReviveTips.gameObject.SetActive(false);
        MonoSingleton<UIManager>.Instance.Back();
        MonoSingleton<AudioManager>.Instance.PlayUIAudio(Consts.UIClickBtn);
    }
}
