/*
 * Both buttons of the guide panel step back through UIManager.Back and play the UI click sound.
 */
using UnityEngine;

public class UI_Guide : MonoBehaviour
{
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

}
