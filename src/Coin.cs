/*
 * A pickup that reacts to a Player-tagged collider: it returns itself to the GameManager pool,
 * adds one coin and Consts.Score_Coin to the score, and plays a sound. It also recycles itself
 * once the floor's y exceeds its own y plus 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class Coin : MonoBehaviour
{

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            MonoSingleton<GameManager>.Instance.AddInActiveObjectToPool(gameObject, ObjectType.Coin);

            MonoSingleton<GameManager>.Instance.Coin++;
            MonoSingleton<GameManager>.Instance.Score += Consts.Score_Coin;

            MonoSingleton<AudioManager>.Instance.PlayUIAudio(Consts.UICoinPickUp);
        }
    }

    void Update()
    {
        if(MonoSingleton<GameManager>.Instance.floor.transform.position.y > transform.position.y + 1f)
        {
            MonoSingleton<GameManager>.Instance.AddInActiveObjectToPool(gameObject, ObjectType.Coin);
        }
    }
}
