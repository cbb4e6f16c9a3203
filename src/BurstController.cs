using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BurstController : MonoBehaviour
{
    public List<ParticleSystem> particleSystems;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(EmitBursts());
    }

    /// <summary>
    /// Every 2 seconds, emits one particle from each system and makes sure it is playing.
    /// </summary>
    private IEnumerator EmitBursts()
    {
        while (true)
        {
            yield return new WaitForSeconds(2f); // 每 2 秒爆发一次

            // 对每个粒子系统触发爆发
            foreach (var ps in particleSystems)
            {
                ps.Emit(1); // 每次爆发 1 个粒子
                ps.Play(); // 确保系统播放
            }

            // The check runs only after the wait, so an empty list still waits 2 seconds once
            // before the loop ends.
            if (particleSystems.Count <= 0)
            {
                break;
            }
        }
        yield return null;
    }
}
