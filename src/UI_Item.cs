/*
 * One inventory button in the game. The ItemType setter picks its icon, the Num setter updates the
 * count text, and a click while the player stands on a tile with no N-jump running applies the
 * item through GameManager and uses one up. The button destroys itself once the count reaches
 * zero.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UI_Item : MonoBehaviour
{
    /// <summary>
    /// Starts at 1 without touching txtNum; the text changes only when Num is assigned.
    /// </summary>
    private int num = 1; //物品数量

    private int itemType; //物品类型

    public Text txtNum; //数量文本

    public Image imgItem; //物品图片

    public Sprite[] sprites; //图片贴图

    /// <summary>
    /// 物品类型
    /// </summary>
    public int ItemType
    {
        get => itemType;
        set
        {
            itemType = value;
            //初始化物品图片
            InitImgbyItemType(value);
        }
    }

    /// <summary>
    /// 物品数量
    /// </summary>
    public int Num
    {
        get => num;
        set
        {
            num = value;
            // Example: a value of 3 shows "× 3".
            txtNum.text = "× " + value.ToString();
        }
    }

    private void Update()
    {
        // The count is checked every frame, so the decrement in ClickItem that reaches 0 removes
        // the button by the end of that frame.
        if (num == 0)
        {
            Destroy(gameObject);
        }
    }
    
    /// <summary>
    /// 初始化物品图片
    /// </summary>
    /// <param name="itemType"></param>
    public void InitImgbyItemType(int itemType)
    {
        // Types 1–4 use the sprite with the same index, so sprites[0] goes unused here; other
        // types keep the current image.
        switch (itemType)
        {
            case 1: imgItem.sprite = sprites[1]; break;
            case 2: imgItem.sprite = sprites[2]; break;
            case 3: imgItem.sprite = sprites[3]; break;
            case 4: imgItem.sprite = sprites[4]; break;
            default:
                break;
        }
    }

    /// <summary>
    /// 物品按钮的点击事件
    /// </summary>
    public void ClickItem()
    {
        if (MonoSingleton<GameManager>.Instance.player.GetComponent<Player>().IsOnTile && !MonoSingleton<GameManager>.Instance.IsNjumping)
        {
            switch (itemType)
            {
                case 1:
                    // Heal is called with 999, a large amount.
                    MonoSingleton<GameManager>.Instance.Heal(999);
                    MonoSingleton<GameManager>.Instance.ui_Tips.SetItemText(Consts.TIPSItem_HealDrug);
                    break;
                case 2:
                    MonoSingleton<GameManager>.Instance.NJump(3);
                    MonoSingleton<GameManager>.Instance.ui_Tips.SetItemText(Consts.TIPSItem_NJump_3);
                    break;
                case 3:
                    MonoSingleton<GameManager>.Instance.NJump(5);
                    MonoSingleton<GameManager>.Instance.ui_Tips.SetItemText(Consts.TIPSItem_NJump_5);
                    break;
                case 4:
                    MonoSingleton<GameManager>.Instance.NJump(10);
                    MonoSingleton<GameManager>.Instance.ui_Tips.SetItemText(Consts.TIPSItem_NJump_10);
                    break;
                default:
                    break;
            }

            // Decrements through the Num setter, so the count text updates too. This runs even for
            // an unknown type, which applies no effect.
            Num--;
        }
    }
}
