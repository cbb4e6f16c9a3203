/*
 * Shows the chosen skin's name, the coin count and the score each time the pause panel is enabled,
 * and offers two exits: UIManager.Back to resume, or loading scene 0. Both exits set the state to
 * RUNNING and Time.timeScale back to 1, and the Update methods let other code refresh the figures
 * while the panel is shown.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UI_Pause : MonoBehaviour
{
    public Text txtName;
    public Text txtCoin;
    public Text txtScore;
    public Image hp0;
    public Image hp1;
    public Image hp2;

    public void OnEnable()
    {
        // The skin index comes from the "selectSkin" preference, 0 when unset, and must be a valid
        // index into Skins.
        txtName.text = MonoSingleton<SkinManager>.Instance.Skins[PlayerPrefs.GetInt("selectSkin", 0)].characterName;
        txtCoin.text = MonoSingleton<GameManager>.Instance.Coin.ToString();
        txtScore.text = MonoSingleton<GameManager>.Instance.Score.ToString();
    }

    public void OnBtnReturn()
    {
        MonoSingleton<GameManager>.Instance.gameState = GameState.RUNNING;
        Time.timeScale = 1f;
        MonoSingleton<UIManager>.Instance.Back();
        MonoSingleton<AudioManager>.Instance.PlayUIAudio(Consts.UIClickBtn);
    }

    public void OnBtnBack()
    {
        MonoSingleton<GameManager>.Instance.gameState = GameState.RUNNING;
        Time.timeScale = 1f;
        // Time.timeScale is global and survives a scene load, so it is reset before loading.
        SceneManager.LoadScene(0);
        MonoSingleton<AudioManager>.Instance.PlayUIAudio(Consts.UIClickBtn);
    }

    public void UpdateCoin(int value)
    {
        txtCoin.text = value.ToString();
    }

    public void UpdateScore(int value)
    {
        txtScore.text = value.ToString();
    }

    public void UpdateHP(int value)
    {
        // Shows the first value icons, for example 2 shows hp0 and hp1 and hides hp2; any value
        // outside 0 to 3 leaves the icons as they were.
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
}
