/*
 * Game-over panel: on each enable it shows the best score saved in PlayerPrefs next to
 * GameManager's current score, and its buttons open the revive panel or save data and return to
 * scene 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UI_GameOver : MonoBehaviour
{
    public Text txtBest;
    public Text txtScore;

    /// <summary>
    /// 再来一局
    /// </summary>
    public void OnBtnRevive()
    {
        MonoSingleton<UIManager>.Instance.OpenPanel((int)PanelType.Revive, false);
        MonoSingleton<AudioManager>.Instance.PlayUIAudio(Consts.UIClickBtn);
    }

    /// <summary>
    /// 返回主菜单
    /// </summary>
    public void OnBtnBack()
    {
        // Data is saved before LoadScene, because the scene change replaces the running game.
        MonoSingleton<GameManager>.Instance.SaveData();
        SceneManager.LoadScene(0);
        MonoSingleton<AudioManager>.Instance.PlayUIAudio(Consts.UIClickBtn);
    }

    private void OnEnable()
    {
        // A missing "BestScore" key shows as 0.
        txtBest.text = PlayerPrefs.GetInt("BestScore", 0).ToString();
        txtScore.text = MonoSingleton<GameManager>.Instance.Score.ToString();
    }
}
