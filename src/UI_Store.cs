/*
 * Store panel that shows the coin balance and the skin list and lets the player pick, buy or equip
 * a skin. Balance, ownership and selection live in PlayerPrefs under "Coin",
 * "isSkin"+index+"UnLocked" and "selectSkin". A skin with isDefaultLock set counts as owned
 * without buying. Clicking a skin lets only that item's jump animation run, sets the confirm label
 * and queues a tip. Update shows the queued tip at full colour and fades it out. Confirm equips an
 * owned skin and leaves, buys the skin if the balance covers its price, or shows a cannot-buy tip.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UI_Store : MonoBehaviour
{
    #region 变量
    /// <summary>
    /// The Lerp factor grows by 0.3 per second. With a fully opaque colour, alpha drops below 2/255
    /// after about 3.3 seconds.
    /// </summary>
    private float fadingSpeed = 0.3f;

    public List<GameObject> skinItems = new List<GameObject>();
    public List<GameObject> skinCoins = new List<GameObject>();
    public Text txtCoin;

    public UI_Main ui_Main;
    public UI_InGame ui_InGame;
    public Image imgConfirm;
    public Text txtConfirm;

    public Text txtStoreTips;

    /// <summary>
    /// isTipping is a request set by handlers, and Update turns it into fading. A new request
    /// therefore restarts the fade from full colour, even mid-fade.
    /// </summary>
    private bool fading = false;
    private bool isTipping = false;

    private float startFadingTimep = 0f;
    private Color originalColor;
    private Color transparentColor;

    private string tipContent = string.Empty;
    private int skinIDSelected;

    #endregion 变量

    #region Unity回调

    /// <summary>
    /// The original colour is cached once. transparentColor keeps its RGB with alpha 0, so the tip
    /// starts invisible.
    /// </summary>
    private void Start()
    {
        originalColor = txtStoreTips.color;
        transparentColor = originalColor;
        transparentColor.a = 0;
        txtStoreTips.color = transparentColor;
    }

    /// <summary>
    /// Runs on every opening, so the badges and balance reflect PlayerPrefs at that moment.
    /// </summary>
    private void OnEnable()
    {
        RefreshSkinList();
        Init();
    }

    private void Update()
    {
        if (isTipping)
        {
            txtStoreTips.gameObject.SetActive(true);
            txtStoreTips.text = tipContent;
            txtStoreTips.color = originalColor;
            startFadingTimep = Time.time;
            fading = true;
            isTipping = false;
        }

        if (fading)
        {
            // Example: 2 seconds after the tip appears, the factor is 0.6 and alpha is 40% of the
            // original.
            txtStoreTips.color = Color.Lerp(originalColor, transparentColor, (Time.time - startFadingTimep) * fadingSpeed);
            // Lerp clamps at 1, so alpha reaches 0 and this cleanup always triggers.
            if (txtStoreTips.color.a < 2f / 255f)
            {
                txtStoreTips.color = transparentColor;
                startFadingTimep = 0f;
                fading = false;
                txtStoreTips.gameObject.SetActive(false);
            }
        }
    }
    #endregion Unity回调

    #region 函数
    private void Init()
    {
        txtCoin.text = PlayerPrefs.GetInt("Coin", 0).ToString();
    }

    private void RefreshSkinList()
    {
        // Loops over every skin, so skinItems and skinCoins need at least as many entries as Skins
        // has.
        for (int i = 0; i < MonoSingleton<SkinManager>.Instance.Skins.Count; i++)
        {
            skinItems[i].transform.Find("imgCharacter").GetComponent<Image>().sprite = MonoSingleton<SkinManager>.Instance.Skins[i].characterJump;
            // The price badge shows only when the skin is neither bought nor marked with
            // isDefaultLock.
            if (PlayerPrefs.GetInt("isSkin" + i + "UnLocked", 0) == 0 && MonoSingleton<SkinManager>.Instance.Skins[i].isDefaultLock == false)
            {
                skinCoins[i].SetActive(true);
                skinCoins[i].transform.Find("txtCoin").GetComponent<Text>().text = MonoSingleton<SkinManager>.Instance.Skins[i].price.ToString();
            }
            else
            {
                skinCoins[i].SetActive(false);
            }
            // Each item is renamed to its index. OnBtnClick parses the name back, so this must run
            // before any click.
            skinItems[i].name = i.ToString();
        }
    }

    /// <summary>
    /// id is the clicked skin item. Its name must already be a number set by RefreshSkinList, or
    /// int.Parse throws.
    /// </summary>
    public void OnBtnClick(GameObject id)
    {
        foreach (GameObject obj in skinItems)
        {
            if (obj == id)
            {
                obj.GetComponent<SkinJump>().Resume();
            }
            else
            {
                obj.GetComponent<SkinJump>().Pause();
            }
        }
        skinIDSelected = int.Parse(id.name);
        var skin = MonoSingleton<SkinManager>.Instance.Skins[skinIDSelected];

        switch (MonoSingleton<SkinManager>.Instance.Skins[skinIDSelected].characterName)
        {
            case "Luke":
                tipContent = Consts.TIPSStoreCharacter1;
                break;
            case "Percy":
                tipContent = Consts.TIPSStoreCharacter2;
                break;
            case "Jack":
                tipContent = Consts.TIPSStoreCharacter3;
                break;
            case "Cheny":
                tipContent = Consts.TIPSStoreCharacter4;
                break;
            default:
                break;
        }

        isTipping = true;
        // Owned skins get the confirm label, and unowned ones get the buy label.
        if (skin.isDefaultLock || PlayerPrefs.GetInt("isSkin" + skinIDSelected + "UnLocked", 0) == 1)
        {
            txtConfirm.text = "确 认";
            imgConfirm.color = Color.white;
        }
        else
        {
            txtConfirm.text = "购 买";
        }
        MonoSingleton<AudioManager>.Instance.PlayUIAudio(Consts.UISkinSelectBtn);
    }

    /// <summary>
    /// Acts on the last clicked skin. If none was clicked since the object was created,
    /// skinIDSelected is still 0.
    /// </summary>
    public void OnBtnConfirm()
    {
        var skin = MonoSingleton<SkinManager>.Instance.Skins[skinIDSelected];
        if (skin.isDefaultLock || PlayerPrefs.GetInt("isSkin" + skinIDSelected + "UnLocked", 0) == 1)
        {
            SelectSkin(skinIDSelected);
            // Clears any tip at once so it does not linger when the panel is reopened.
            txtStoreTips.color = transparentColor;
            startFadingTimep = 0f;
            fading = false;
            txtStoreTips.gameObject.SetActive(false);
            MonoSingleton<UIManager>.Instance.Back();
            MonoSingleton<AudioManager>.Instance.PlayUIAudio(Consts.UISkinConfirmBtn);

        }
        else if (skin.price <= PlayerPrefs.GetInt("Coin", 0))
        {
            PlayerPrefs.SetInt("Coin", PlayerPrefs.GetInt("Coin", 0) - skin.price);
            PlayerPrefs.SetInt("isSkin" + skinIDSelected + "UnLocked", 1);
            Init();
            RefreshSkinList();
            tipContent = Consts.TIPSStoreBuy;
            isTipping = true;
            txtConfirm.text = "确 认";
            MonoSingleton<AudioManager>.Instance.PlayUIAudio(Consts.UIPay);
        }
        else
        {
            tipContent = Consts.TIPSStoreCannotBuy;
            isTipping = true;
            MonoSingleton<AudioManager>.Instance.PlayUIAudio(Consts.UIBlockBtn);
        }
    }

    public void OnBtnReturn()
    {
        txtStoreTips.color = transparentColor;
        startFadingTimep = 0f;
        fading = false;
        txtStoreTips.gameObject.SetActive(false);
        MonoSingleton<UIManager>.Instance.Back();
        MonoSingleton<AudioManager>.Instance.PlayUIAudio(Consts.UIClickBtn);
    }

    /// <summary>
    /// The choice is persisted first, then GameManager, the player and both UI panels are updated.
    /// The player receives the field rather than id, which matches because the only caller passes
    /// skinIDSelected.
    /// </summary>
    private void SelectSkin(int id)
    {
        PlayerPrefs.SetInt("selectSkin", id);
        RefreshSkinList();
        MonoSingleton<GameManager>.Instance.SelectSkin();
        MonoSingleton<GameManager>.Instance.player.GetComponent<Player>().SkinIDSelected = skinIDSelected;
        ui_Main.ChangeSkin();
        ui_InGame.ChangeSkinIcon();
    }
    #endregion 函数
}
