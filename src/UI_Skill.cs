/*
 * Shows the skill icon for the selected character. Each time the object is enabled, the player's
 * SkinIDSelected indexes SkinManager.Skins, and that skin's characterName picks one of four
 * sprites.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UI_Skill : MonoBehaviour
{
    public GameObject player;
    public Image imgSkill;
    public Sprite[] sprites;

    private void OnEnable()
    {
        InitSkillbySkillType(MonoSingleton<SkinManager>.Instance.Skins[player.GetComponent<Player>().SkinIDSelected].characterName);
    }

    public void InitSkillbySkillType(string characterName)
    {
        switch (characterName)
        {
            case "Luke":
                imgSkill.sprite = sprites[0];
                break;
            case "Percy":
                imgSkill.sprite = sprites[1];
                break;
            case "Jack":
                imgSkill.sprite = sprites[2];
                break;
            case "Cheny":
                imgSkill.sprite = sprites[3];
                break;
            // An unlisted name leaves the previous sprite shown. The four listed names need
            // sprites to have at least four entries.
            default:
                break;
        }
    }
}
