/*
 * Sets up a pooled pickup as one of five kinds, chosen by parsing its object name as an integer,
 * and applies that kind's effect when a collider tagged Player enters its trigger. Every collected
 * kind adds score and returns the object to the GameManager pool. Kinds 1 to 4 go through GetItem,
 * show their tip only while its GameManager flag is unset, and play a pickup sound, while kind 0
 * heals one point directly. Items the floor passes by more than one unit are pooled without being
 * collected.
 */
using UnityEngine;

public class Item : MonoBehaviour
{
    /// <summary>
    /// This field is public, but it is overwritten from the object name on every enable, so a value
    /// set in the Inspector does not last.
    /// </summary>
    public int itemType; // 道具的种类。
    [HideInInspector]
    private SpriteRenderer sp;
    public Sprite[] sprites;
    public float[] powerTime; // 收集道具能力的作用时间，单位为秒。

    public GameObject[] used;
    public GameObject player;
    public SpriteRenderer Sp
    {
        get => sp;
        set => sp = value;
    }

    void OnEnable()
    {
        // 初始化道具的状态。
        Init();
    }

    // 初始化道具的状态。
    void Init()
    {
        Sp = GetComponent<SpriteRenderer>();
        itemType = int.Parse(gameObject.name);
        // Names outside 0 to 4 match no case, which leaves whatever sprite the renderer already
        // had.
        switch (itemType)
        {
            case 0:
                Sp.sprite = sprites[0];
                break;
            case 1:
                Sp.sprite = sprites[1];
                break;
            case 2:
                Sp.sprite = sprites[2];
                break;
            case 3:
                Sp.sprite = sprites[3];
                break;
            case 4:
                Sp.sprite = sprites[4];
                break;
        }
    }

    private void Update()
    {
        if (GameManager.Instance.floor.transform.position.y > transform.position.y + 1)
        {
            GameManager.Instance.AddInActiveObjectToPool(this.gameObject, ObjectType.Item);
        }
    }

    // 收集道具的功能。
    void OnTriggerEnter2D(Collider2D collision)
    {
        // Only colliders tagged Player collect the item; other triggers are ignored.
        if (collision.tag == "Player")
        {
            switch (itemType)
            {
                // The heart makes no GetItem call, shows no tip and plays no sound, and it scores
                // Score_Item_HP rather than Score_Item.
                case 0://心
                    GameManager.Instance.Heal(1);
                    GameManager.Instance.Score += Consts.Score_Item_HP;
                    GameManager.Instance.AddInActiveObjectToPool(this.gameObject, ObjectType.Item);
                    break;
                case 1://治疗药
                    GameManager.Instance.GetItem(itemType);
                    // The flag is set right after the tip is shown, so later pickups of this kind
                    // skip the tip while the flag stays set.
                    if (!GameManager.Instance.tipsHealDrug)
                    {
                        GameManager.Instance.ui_Tips.SetItemText(Consts.TIPSCollectItem_HealDrug);
                        GameManager.Instance.tipsHealDrug = true;
                    }
                    GameManager.Instance.Score += Consts.Score_Item;
                    GameManager.Instance.AddInActiveObjectToPool(this.gameObject, ObjectType.Item);
                    // Only this kind uses the heal pickup sound; kinds 2 to 4 share UIItemPickUp.
                    AudioManager.Instance.PlayUIAudio(Consts.UIItemPickUp_Heal);
                    break;
                case 2://料理药
                    // Kinds 2 to 4 repeat kind 1's steps, each with its own tip flag and tip text.
                    GameManager.Instance.GetItem(itemType);
                    if (!GameManager.Instance.tipsNJump_3)
                    {
                        GameManager.Instance.ui_Tips.SetItemText(Consts.TIPSCollectItem_NJump_3);
                        GameManager.Instance.tipsNJump_3 = true;
                    }
                    GameManager.Instance.Score += Consts.Score_Item;
                    GameManager.Instance.AddInActiveObjectToPool(this.gameObject, ObjectType.Item);
                    AudioManager.Instance.PlayUIAudio(Consts.UIItemPickUp);
                    break;
                case 3://香料料理药
                    GameManager.Instance.GetItem(itemType);
                    if (!GameManager.Instance.tipsNJump_5)
                    {
                        GameManager.Instance.ui_Tips.SetItemText(Consts.TIPSCollectItem_NJump_5);
                        GameManager.Instance.tipsNJump_5 = true;
                    }
                    GameManager.Instance.Score += Consts.Score_Item;
                    GameManager.Instance.AddInActiveObjectToPool(this.gameObject, ObjectType.Item);
                    AudioManager.Instance.PlayUIAudio(Consts.UIItemPickUp);
                    break;
                case 4://高级料理
                    GameManager.Instance.GetItem(itemType);
                    if (!GameManager.Instance.tipsNJump_10)
                    {
                        GameManager.Instance.ui_Tips.SetItemText(Consts.TIPSCollectItem_NJump_10);
                        GameManager.Instance.tipsNJump_10 = true;
                    }
                    GameManager.Instance.Score += Consts.Score_Item;
                    GameManager.Instance.AddInActiveObjectToPool(this.gameObject, ObjectType.Item);
                    AudioManager.Instance.PlayUIAudio(Consts.UIItemPickUp);
                    break;
            }


        }
    }
}
