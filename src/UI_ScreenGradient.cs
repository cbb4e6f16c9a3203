/*
 * Fades a black image in or out by stepping its alpha 3 per second in Update while a flag is
 * raised, so a full fade takes about a third of a second. Each Start or End call raises its flag
 * for Consts.ScreenDoFadeTime seconds through a coroutine, then resets the stored alpha for the
 * next call, while the image keeps its last colour.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_ScreenGradient : MonoSingleton<UI_ScreenGradient>
{
    public Image imgBlack;   // 背景黑图

    private bool isBlacking;
    private bool isWhiting;
    private float colorAlpha_Black = 0f;
    private float colorAlpha_White = 1f;

    private void Update()
    {
        if(isBlacking && colorAlpha_Black <= 1)
        {
            colorAlpha_Black += 3f * Time.deltaTime;
            imgBlack.GetComponent<Image>().color = new Color(0, 0, 0, colorAlpha_Black);
        }
        if(isWhiting && colorAlpha_White >= 0)
        {
            colorAlpha_White -= 3f * Time.deltaTime;
            imgBlack.GetComponent<Image>().color = new Color(0, 0, 0, colorAlpha_White);
        }
    }

    public void StartScreenGradient()
    {
        // Blocking raycasts stops clicks from reaching the UI behind the image; EndScreenGradient
        // lets them through again.
        imgBlack.raycastTarget = true;
        StartCoroutine(IEStartScreenGradient());
    }

    IEnumerator IEStartScreenGradient()
    {      
        isBlacking = true;
        yield return new WaitForSeconds(Consts.ScreenDoFadeTime);
        isBlacking = false;
        colorAlpha_Black = 0f;
    }

    public void EndScreenGradient()
    {
        imgBlack.raycastTarget = false;
        StartCoroutine(IEEndScreenGradient());
    }

    IEnumerator IEEndScreenGradient()
    {
        isWhiting = true;
        yield return new WaitForSeconds(Consts.ScreenDoFadeTime);
        isWhiting = false;
        colorAlpha_White = 1f;
    }
}
