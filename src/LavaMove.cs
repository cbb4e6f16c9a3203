/*
 * A rising lava hazard that acts only while the game is RUNNING. When its level or height
 * condition holds and it is below the camera, it first snaps to 41 units under the camera, shows a
 * tip and raises the music pitch. It then climbs every fixed step, speeding up by 0.5 every 20
 * seconds up to 3. Between heights 1500 and 2000 it shows an end tip and resets the pitch and the
 * activation flag.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LavaMove : MonoBehaviour
{
    float moveSpeed = 0.5f;
    int moveSpeedMax = 3;
    float timer;
    bool activateLava;
    void FixedUpdate()
    {
        if (MonoSingleton<GameManager>.Instance.gameState == GameState.RUNNING)
        {
            // && binds tighter than ||: lava runs at max level below height 1500, or at any level
            // from height 2000 up.
            if (MonoSingleton<GameManager>.Instance.Level >= Consts.MaxLevel && MonoSingleton<GameManager>.Instance.Height < 1500 || MonoSingleton<GameManager>.Instance.Height >= 2000)
            {
                // Lava moves only while its y is below the camera's; once it passes the camera it
                // halts until it is below again.
                if (transform.position.y < Camera.main.transform.position.y)
                {
                    if (activateLava == false)
                    {
                        // Snapped to x 0, 41 units under the camera, only on the first step after
                        // activation or reactivation.
                        transform.position = new Vector2(0f, Camera.main.transform.position.y - 41f);
                        MonoSingleton<GameManager>.Instance.ui_Tips.SetTipsText(Consts.TIPSLava);
                        activateLava = true;
                        MonoSingleton<AudioManager>.Instance.bgAudio.pitch = 1.2f;
                    }
                    transform.Translate(Vector2.up * moveSpeed * Time.fixedDeltaTime, Space.World);
                    timer += Time.fixedDeltaTime;
                    if (timer >= 20f)
                    {
                        if (moveSpeed < moveSpeedMax)
                        {
                            // Speed goes 0.5, 1.0, …, 3.0, reaching the cap after five steps (100
                            // seconds of climbing) while pitch rises from 1.2 to 1.7.
                            moveSpeed += 0.5f;
                            MonoSingleton<AudioManager>.Instance.bgAudio.pitch += 0.1f;
                        }
                        // Subtracting keeps leftover time; e.g. a timer of 20.02 becomes 0.02
                        // instead of 0.
                        timer -= 20f;
                    }
                }
            }
            // Runs on every fixed step inside this band, so the tip text is set repeatedly.
            // moveSpeed and timer are not reset, so a later activation continues at the speed
            // already reached.
            if (MonoSingleton<GameManager>.Instance.Height >= 1500 && MonoSingleton<GameManager>.Instance.Height < 2000)
            {
                MonoSingleton<GameManager>.Instance.ui_Tips.SetTipsText(Consts.TIPSLavaOver);
                activateLava = false;
                MonoSingleton<AudioManager>.Instance.bgAudio.pitch = 1f;
            }
        }
    }
}
