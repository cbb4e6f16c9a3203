/*
 * A spinning black hole. When a Player-tagged collider enters it, it freezes the player, runs a
 * screen gradient and switches worlds by negating the player's InBlackHole. A value of 1 then
 * selects the default coin probability, the first background sprite and the in-game music. A value
 * of -1 selects the black-hole probability, the second sprite and the black-hole music, plus a
 * one-time tip. It also sets GameManager.InBlackHole, which FollowTarget reads to move the camera
 * and later turn the floor back on. Like coins, it returns itself to the GameManager pool once the
 * floor rises past it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BlackHole : MonoBehaviour
{
    /// <summary>
    /// Degrees per second, multiplied by the fixed time step in FixedUpdate so the spin rate does
    /// not depend on frame rate.
    /// </summary>
    float speed = 150f;

    void FixedUpdate()
    {
        //自转
        transform.Rotate(new Vector3(0f, 0f, 1f), Time.fixedDeltaTime * speed);
    }

    void Update()
    {
        // Recycled once the floor's y exceeds this hole's y plus 1; e.g. a hole at y 10 goes back
        // to the pool once the floor passes y 11.
        if(MonoSingleton<GameManager>.Instance.floor.transform.position.y > transform.position.y + 1f)
        {
            MonoSingleton<GameManager>.Instance.AddInActiveObjectToPool(gameObject, ObjectType.BlackHole);
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            // Zero gravity and zero velocity hold the player still while the gradient coroutine
            // runs.
            collision.GetComponent<Rigidbody2D>().gravityScale = 0f;
            collision.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 0f);
            // The floor stays off until FollowTarget's InBlackHole branch finishes moving the
            // camera and turns it back on.
            MonoSingleton<GameManager>.Instance.floor.SetActive(false);
            StartCoroutine(IEDisappear());
            MonoSingleton<AudioManager>.Instance.PlayUIAudio(Consts.UIBlackHole);
        }
    }

    IEnumerator IEDisappear()
    {
        MonoSingleton<UI_ScreenGradient>.Instance.StartScreenGradient();
        yield return new WaitForSeconds(Consts.ScreenDoFadeTime);

        //禁用自己对象
        MonoSingleton<GameManager>.Instance.AddInActiveObjectToPool(gameObject, ObjectType.BlackHole);

        //初始化玩家位置
        MonoSingleton<GameManager>.Instance.player.GetComponent<Player>().ResetPos();
        // Set before EndScreenGradient, so FollowTarget starts moving the camera while the
        // gradient ends.
        MonoSingleton<GameManager>.Instance.InBlackHole = true;

        //切换世界
        MonoSingleton<GameManager>.Instance.player.GetComponent<Player>().InBlackHole *= -1;
        MonoSingleton<UI_ScreenGradient>.Instance.EndScreenGradient();

        //改金币的出现几率
        if (MonoSingleton<GameManager>.Instance.player.GetComponent<Player>().InBlackHole == 1)
        {
            MonoSingleton<GameManager>.Instance.Advance.coinProbability = Consts.CoinProbability_Default;

            //进入正世界
            SpriteRenderer sprite = MonoSingleton<GameManager>.Instance.background.GetComponent<SpriteRenderer>();
            sprite.sprite = MonoSingleton<GameManager>.Instance.BGs[0];

            //切换bgm
            MonoSingleton<AudioManager>.Instance.PlayBGMusic(Consts.BGInGame, true);
            
        }
        else if (MonoSingleton<GameManager>.Instance.player.GetComponent<Player>().InBlackHole == -1)
        {
            MonoSingleton<GameManager>.Instance.Advance.coinProbability = Consts.CoinProbability_BlackHole;

            //进入负世界
            SpriteRenderer sprite = MonoSingleton<GameManager>.Instance.background.GetComponent<SpriteRenderer>();
            // BGs needs at least two sprites: index 0 for the InBlackHole 1 world and index 1 for
            // the -1 world.
            sprite.sprite = MonoSingleton<GameManager>.Instance.BGs[1];

            //切换bgm
            MonoSingleton<AudioManager>.Instance.PlayBGMusic(Consts.BGInGame_BlackHole, true);

            // Checked only on the -1 side; nothing here clears tipsBlackHole, so the tip is shown
            // on the first entry only.
            if (MonoSingleton<GameManager>.Instance.tipsBlackHole == false)
            {
                MonoSingleton<GameManager>.Instance.ui_Tips.SetTipsText(Consts.TIPSBlackHole);
                MonoSingleton<GameManager>.Instance.tipsBlackHole = true;
            }
        }
        // Waits one more fade period after EndScreenGradient; no code follows it.
        yield return new WaitForSeconds(Consts.ScreenDoFadeTime);
    }

    


}
