/*
 * Plays background music and UI sounds through two AudioSources, loading clips from Resources
 * under "ResAudio/". The main-menu track starts in Awake, and setting isGameOver makes Update
 * lower the music pitch over time.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class AudioManager : MonoSingleton<AudioManager>
{
    /// <summary>
    /// Keyed by the full Resources path; an entry is added only when LoadAudio is called with cache
    /// true and the path is not yet present.
    /// </summary>
    private Dictionary<string, AudioClip> adDic = new Dictionary<string, AudioClip>();

    public AudioSource bgAudio;
    public AudioSource uiAudio;
    /// <summary>
    /// 游戏结束音效设置
    /// </summary>
    public bool isGameOver = false;

    protected override void Awake()
    {
        base.Awake();       
        PlayBGMusic(Consts.BGMain, true);
    }

    // Update is called once per frame
    void Update()
    {
        if (isGameOver)
        {
            if (bgAudio.pitch > 0.4f)
            {
                // Pitch drops by 0.5 per second, so from 1.0 it reaches 0.4 after about 1.2
                // seconds; then the flag clears and the pitch is left at that value.
                bgAudio.pitch -= Time.deltaTime * 0.5f;
            }
            else
            {
                isGameOver = false;
            }
        }
    }
    /// <summary>
    /// 根据音频名称加载本地音频数据
    /// </summary>
    private AudioClip LoadAudio(string path, bool cache = false)
    {
        AudioClip ac = null;
        if (!adDic.TryGetValue(path, out ac))
        {
            ac = Resources.Load<AudioClip>(path);
            if (cache)
            {
                adDic.Add(path, ac);
            }
        }
        ac = Resources.Load<AudioClip>(path);
        return ac;
    }

    /// <summary>
    /// 播放背景音乐
    /// </summary>
    public void PlayBGMusic(string name, bool isLoop = true)
    {
        AudioClip ac = LoadAudio("ResAudio/" + name, cache: true);

        // Comparing clips by name means that asking for the track already playing does not restart
        // it.
        if (bgAudio.clip == null || bgAudio.clip.name != ac.name)
        {
            bgAudio.clip = ac;
            bgAudio.loop = isLoop;
            bgAudio.Play();
        }        
    }

    /// <summary>
    /// 播放UI音效
    /// </summary>
    public void PlayUIAudio(string name)
    {
        AudioClip ac = LoadAudio("ResAudio/" + name, cache: true);       
        uiAudio.clip = ac;
        uiAudio.Play();       
    }

    /// <summary>
    /// 停止UI音效
    /// </summary>
    public void StopUIAudio()
    {
        uiAudio.Stop();               
    }
}
