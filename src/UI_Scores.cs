/*
 * Builds a ten-row leaderboard from preferences: row N reads its score from "BestScore_N", its
 * name from "BestScore_N_Name" and a skin index from "BestScore_N_Icon" whose characterHead sprite
 * becomes the row's icon. Rows are filled in a chain that stops at the first missing score key,
 * and a second pass then empties and hides every row whose score reads as 0, including rows whose
 * key is missing. Start runs this once, UpdateUIScores repeats it for later refreshes, and both
 * buttons call UIManager.Back with a click sound.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class UI_Scores : MonoBehaviour
{
    /// <summary>
    /// The three arrays are indexed together by row, 0 for BestScore_1 up to 9 for BestScore_10, so
    /// each needs at least ten entries; the clearing pass touches all ten indices on every run.
    /// </summary>
    public Image[] imgIcons;
    public Text[] names;
    public Text[] scores;

    /// <summary>
    /// Start runs once per component before its first Update, so later score changes appear only
    /// through UpdateUIScores.
    /// </summary>
    private void Start()
    {
        // With no scores saved at all this test fails, nothing is filled, and the clearing pass
        // below hides all ten rows.
        if (PlayerPrefs.HasKey("BestScore_1"))
        {
            // Switching the icon on is what makes a stored row visible; the clearing pass below
            // may switch it off again.
            imgIcons[0].gameObject.SetActive(true);
            // A missing icon key gives index 0, the skin at index 0; a stored index must be a
            // valid index into Skins or the lookup throws.
            imgIcons[0].GetComponent<Image>().sprite = MonoSingleton<SkinManager>.Instance.Skins[PlayerPrefs.GetInt("BestScore_1_Icon", 0)].characterHead;

            // A missing name key leaves the name label empty while the score still shows.
            names[0].text = PlayerPrefs.GetString("BestScore_1_Name", string.Empty);
            // The score is written as a plain integer, for example 1520 becomes "1520", with no
            // padding.
            scores[0].text = PlayerPrefs.GetInt("BestScore_1", 0).ToString();
            // Each deeper test runs only when every earlier row's key exists, so a row is filled
            // only if all rows above it have stored scores.
            if (PlayerPrefs.HasKey("BestScore_2"))
            {
                imgIcons[1].gameObject.SetActive(true);
                imgIcons[1].GetComponent<Image>().sprite = MonoSingleton<SkinManager>.Instance.Skins[PlayerPrefs.GetInt("BestScore_2_Icon", 0)].characterHead;
                names[1].text = PlayerPrefs.GetString("BestScore_2_Name", string.Empty); ;
                scores[1].text = PlayerPrefs.GetInt("BestScore_2", 0).ToString();
                // Trace with keys for rows 1, 2 and 4 only: this test fails, rows 3 to 10 are not
                // filled, the clearing pass empties row 3, and row 4 keeps whatever text and icon
                // state the scene gave it because its stored score is non-zero.
                if (PlayerPrefs.HasKey("BestScore_3"))
                {
                    imgIcons[2].gameObject.SetActive(true);
                    imgIcons[2].GetComponent<Image>().sprite = MonoSingleton<SkinManager>.Instance.Skins[PlayerPrefs.GetInt("BestScore_3_Icon", 0)].characterHead;
                    names[2].text = PlayerPrefs.GetString("BestScore_3_Name", string.Empty);
                    scores[2].text = PlayerPrefs.GetInt("BestScore_3", 0).ToString();
                    // A row stored with score 0 still counts here, because HasKey only asks
                    // whether the key exists: with BestScore_3 saved as 0, row 3 is filled, the
                    // chain goes on to row 4, and the clearing pass later empties row 3 alone.
                    if (PlayerPrefs.HasKey("BestScore_4"))
                    {
                        imgIcons[3].gameObject.SetActive(true);
                        imgIcons[3].GetComponent<Image>().sprite = MonoSingleton<SkinManager>.Instance.Skins[PlayerPrefs.GetInt("BestScore_4_Icon", 0)].characterHead;
                        names[3].text = PlayerPrefs.GetString("BestScore_4_Name", string.Empty);
                        scores[3].text = PlayerPrefs.GetInt("BestScore_4", 0).ToString();
                        if (PlayerPrefs.HasKey("BestScore_5"))
                        {
                            imgIcons[4].gameObject.SetActive(true);
                            imgIcons[4].GetComponent<Image>().sprite = MonoSingleton<SkinManager>.Instance.Skins[PlayerPrefs.GetInt("BestScore_5_Icon", 0)].characterHead;
                            names[4].text = PlayerPrefs.GetString("BestScore_5_Name", string.Empty);
                            scores[4].text = PlayerPrefs.GetInt("BestScore_5", 0).ToString();
                            // Each level repeats the same four steps for the next index, so adding
                            // rows means one more nested block here, one more clearing test below,
                            // the same pair in UpdateUIScores, and longer arrays.
                            if (PlayerPrefs.HasKey("BestScore_6"))
                            {
                                imgIcons[5].gameObject.SetActive(true);
                                imgIcons[5].GetComponent<Image>().sprite = MonoSingleton<SkinManager>.Instance.Skins[PlayerPrefs.GetInt("BestScore_6_Icon", 0)].characterHead;
                                names[5].text = PlayerPrefs.GetString("BestScore_6_Name", string.Empty);
                                scores[5].text = PlayerPrefs.GetInt("BestScore_6", 0).ToString();
                                if (PlayerPrefs.HasKey("BestScore_7"))
                                {
                                    imgIcons[6].gameObject.SetActive(true);
                                    imgIcons[6].GetComponent<Image>().sprite = MonoSingleton<SkinManager>.Instance.Skins[PlayerPrefs.GetInt("BestScore_7_Icon", 0)].characterHead;
                                    names[6].text = PlayerPrefs.GetString("BestScore_7_Name", string.Empty);
                                    scores[6].text = PlayerPrefs.GetInt("BestScore_7", 0).ToString();
                                    if (PlayerPrefs.HasKey("BestScore_8"))
                                    {
                                        imgIcons[7].gameObject.SetActive(true);
                                        imgIcons[7].GetComponent<Image>().sprite = MonoSingleton<SkinManager>.Instance.Skins[PlayerPrefs.GetInt("BestScore_8_Icon", 0)].characterHead;
                                        names[7].text = PlayerPrefs.GetString("BestScore_8_Name", string.Empty);
                                        scores[7].text = PlayerPrefs.GetInt("BestScore_8", 0).ToString();
                                        if (PlayerPrefs.HasKey("BestScore_9"))
                                        {
                                            imgIcons[8].gameObject.SetActive(true);
                                            imgIcons[8].GetComponent<Image>().sprite = MonoSingleton<SkinManager>.Instance.Skins[PlayerPrefs.GetInt("BestScore_9_Icon", 0)].characterHead;
                                            names[8].text = PlayerPrefs.GetString("BestScore_9_Name", string.Empty);
                                            scores[8].text = PlayerPrefs.GetInt("BestScore_9", 0).ToString();
                                            // BestScore_10 is the last row read; a score stored
                                            // under a higher number never shows.
                                            if (PlayerPrefs.HasKey("BestScore_10"))
                                            {
                                                imgIcons[9].gameObject.SetActive(true);
                                                imgIcons[9].GetComponent<Image>().sprite = MonoSingleton<SkinManager>.Instance.Skins[PlayerPrefs.GetInt("BestScore_10_Icon", 0)].characterHead;
                                                names[9].text = PlayerPrefs.GetString("BestScore_10_Name", string.Empty);
                                                scores[9].text = PlayerPrefs.GetInt("BestScore_10", 0).ToString();
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        // The clearing pass runs for all ten rows wherever the chain stopped; GetInt returns 0 for
        // a missing key, so absent and zero scores are treated alike. Example: with only
        // BestScore_1 = 800 stored, row 1 stays shown and rows 2 to 10 are emptied with their
        // icons hidden.
        if (PlayerPrefs.GetInt("BestScore_1", 0) == 0)
        {
            // Hiding the icon and emptying both labels takes the row out of view while the label
            // objects stay active.
            imgIcons[0].gameObject.SetActive(false);
            names[0].text = string.Empty;
            scores[0].text = string.Empty;
        }
        // Only exactly 0 clears a row; a negative stored score stays as the chain wrote it.
        if (PlayerPrefs.GetInt("BestScore_2", 0) == 0)
        {
            imgIcons[1].gameObject.SetActive(false);
            names[1].text = string.Empty;
            scores[1].text = string.Empty;
        }
        if (PlayerPrefs.GetInt("BestScore_3", 0) == 0)
        {
            imgIcons[2].gameObject.SetActive(false);
            names[2].text = string.Empty;
            scores[2].text = string.Empty;
        }
        if (PlayerPrefs.GetInt("BestScore_4", 0) == 0)
        {
            imgIcons[3].gameObject.SetActive(false);
            names[3].text = string.Empty;
            scores[3].text = string.Empty;
        }
        if (PlayerPrefs.GetInt("BestScore_5", 0) == 0)
        {
            imgIcons[4].gameObject.SetActive(false);
            names[4].text = string.Empty;
            scores[4].text = string.Empty;
        }
        if (PlayerPrefs.GetInt("BestScore_6", 0) == 0)
        {
            imgIcons[5].gameObject.SetActive(false);
            names[5].text = string.Empty;
            scores[5].text = string.Empty;
        }
        if (PlayerPrefs.GetInt("BestScore_7", 0) == 0)
        {
            imgIcons[6].gameObject.SetActive(false);
            names[6].text = string.Empty;
            scores[6].text = string.Empty;
        }
        if (PlayerPrefs.GetInt("BestScore_8", 0) == 0)
        {
            imgIcons[7].gameObject.SetActive(false);
            names[7].text = string.Empty;
            scores[7].text = string.Empty;
        }
        if (PlayerPrefs.GetInt("BestScore_9", 0) == 0)
        {
            imgIcons[8].gameObject.SetActive(false);
            names[8].text = string.Empty;
            scores[8].text = string.Empty;
        }
        // After this test a row is either filled by the chain with a non-zero score or hidden with
        // empty labels, except rows past a chain gap with non-zero scores, which keep their
        // earlier content.
        if (PlayerPrefs.GetInt("BestScore_10", 0) == 0)
        {
            imgIcons[9].gameObject.SetActive(false);
            names[9].text = string.Empty;
            scores[9].text = string.Empty;
        }
    }

    /// <summary>
    /// Refreshes the rows in the same way as Start, so a row hidden earlier is shown once it has a
    /// score.
    /// </summary>
    public void UpdateUIScores()
    {
        // A row filled on an earlier call whose key has since been deleted is emptied by the pass
        // below, because GetInt then returns 0.
        if (PlayerPrefs.HasKey("BestScore_1"))
        {
            // Re-running on a row that is already shown changes only its sprite, name and score.
            imgIcons[0].gameObject.SetActive(true);
            // The sprite is read again on every call, so a row whose icon index changed since
            // Start picks up the new skin's head.
            imgIcons[0].GetComponent<Image>().sprite = MonoSingleton<SkinManager>.Instance.Skins[PlayerPrefs.GetInt("BestScore_1_Icon", 0)].characterHead;
            names[0].text = PlayerPrefs.GetString("BestScore_1_Name", string.Empty);
            scores[0].text = PlayerPrefs.GetInt("BestScore_1", 0).ToString();
            if (PlayerPrefs.HasKey("BestScore_2"))
            {
                imgIcons[1].gameObject.SetActive(true);
                imgIcons[1].GetComponent<Image>().sprite = MonoSingleton<SkinManager>.Instance.Skins[PlayerPrefs.GetInt("BestScore_2_Icon", 0)].characterHead;
                names[1].text = PlayerPrefs.GetString("BestScore_2_Name", string.Empty); ;
                scores[1].text = PlayerPrefs.GetInt("BestScore_2", 0).ToString();
                // After a gap the refresh stops as in Start; rows below it with non-zero scores
                // keep the content of the last run that reached them.
                if (PlayerPrefs.HasKey("BestScore_3"))
                {
                    imgIcons[2].gameObject.SetActive(true);
                    imgIcons[2].GetComponent<Image>().sprite = MonoSingleton<SkinManager>.Instance.Skins[PlayerPrefs.GetInt("BestScore_3_Icon", 0)].characterHead;
                    names[2].text = PlayerPrefs.GetString("BestScore_3_Name", string.Empty);
                    scores[2].text = PlayerPrefs.GetInt("BestScore_3", 0).ToString();
                    if (PlayerPrefs.HasKey("BestScore_4"))
                    {
                        imgIcons[3].gameObject.SetActive(true);
                        imgIcons[3].GetComponent<Image>().sprite = MonoSingleton<SkinManager>.Instance.Skins[PlayerPrefs.GetInt("BestScore_4_Icon", 0)].characterHead;
                        names[3].text = PlayerPrefs.GetString("BestScore_4_Name", string.Empty);
                        scores[3].text = PlayerPrefs.GetInt("BestScore_4", 0).ToString();
                        // The nesting, keys and indices here must match Start exactly, or the
                        // first display and later refreshes will disagree.
                        if (PlayerPrefs.HasKey("BestScore_5"))
                        {
                            imgIcons[4].gameObject.SetActive(true);
                            imgIcons[4].GetComponent<Image>().sprite = MonoSingleton<SkinManager>.Instance.Skins[PlayerPrefs.GetInt("BestScore_5_Icon", 0)].characterHead;
                            names[4].text = PlayerPrefs.GetString("BestScore_5_Name", string.Empty);
                            scores[4].text = PlayerPrefs.GetInt("BestScore_5", 0).ToString();
                            if (PlayerPrefs.HasKey("BestScore_6"))
                            {
                                imgIcons[5].gameObject.SetActive(true);
                                imgIcons[5].GetComponent<Image>().sprite = MonoSingleton<SkinManager>.Instance.Skins[PlayerPrefs.GetInt("BestScore_6_Icon", 0)].characterHead;
                                names[5].text = PlayerPrefs.GetString("BestScore_6_Name", string.Empty);
                                scores[5].text = PlayerPrefs.GetInt("BestScore_6", 0).ToString();
                                if (PlayerPrefs.HasKey("BestScore_7"))
                                {
                                    imgIcons[6].gameObject.SetActive(true);
                                    imgIcons[6].GetComponent<Image>().sprite = MonoSingleton<SkinManager>.Instance.Skins[PlayerPrefs.GetInt("BestScore_7_Icon", 0)].characterHead;
                                    names[6].text = PlayerPrefs.GetString("BestScore_7_Name", string.Empty);
                                    scores[6].text = PlayerPrefs.GetInt("BestScore_7", 0).ToString();
                                    if (PlayerPrefs.HasKey("BestScore_8"))
                                    {
                                        imgIcons[7].gameObject.SetActive(true);
                                        imgIcons[7].GetComponent<Image>().sprite = MonoSingleton<SkinManager>.Instance.Skins[PlayerPrefs.GetInt("BestScore_8_Icon", 0)].characterHead;
                                        names[7].text = PlayerPrefs.GetString("BestScore_8_Name", string.Empty);
                                        scores[7].text = PlayerPrefs.GetInt("BestScore_8", 0).ToString();
                                        if (PlayerPrefs.HasKey("BestScore_9"))
                                        {
                                            imgIcons[8].gameObject.SetActive(true);
                                            imgIcons[8].GetComponent<Image>().sprite = MonoSingleton<SkinManager>.Instance.Skins[PlayerPrefs.GetInt("BestScore_9_Icon", 0)].characterHead;
                                            names[8].text = PlayerPrefs.GetString("BestScore_9_Name", string.Empty);
                                            scores[8].text = PlayerPrefs.GetInt("BestScore_9", 0).ToString();
                                            if (PlayerPrefs.HasKey("BestScore_10"))
                                            {
                                                imgIcons[9].gameObject.SetActive(true);
                                                imgIcons[9].GetComponent<Image>().sprite = MonoSingleton<SkinManager>.Instance.Skins[PlayerPrefs.GetInt("BestScore_10_Icon", 0)].characterHead;
                                                names[9].text = PlayerPrefs.GetString("BestScore_10_Name", string.Empty);
                                                scores[9].text = PlayerPrefs.GetInt("BestScore_10", 0).ToString();
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        // The same zero-score blanking as Start.
        if (PlayerPrefs.GetInt("BestScore_1", 0) == 0)
        {
            // A score reset to 0 while its key remains is filled by the chain above and then
            // emptied and hidden here in the same call.
            imgIcons[0].gameObject.SetActive(false);
            names[0].text = string.Empty;
            scores[0].text = string.Empty;
        }
        if (PlayerPrefs.GetInt("BestScore_2", 0) == 0)
        {
            imgIcons[1].gameObject.SetActive(false);
            names[1].text = string.Empty;
            scores[1].text = string.Empty;
        }
        if (PlayerPrefs.GetInt("BestScore_3", 0) == 0)
        {
            imgIcons[2].gameObject.SetActive(false);
            names[2].text = string.Empty;
            scores[2].text = string.Empty;
        }
        if (PlayerPrefs.GetInt("BestScore_4", 0) == 0)
        {
            imgIcons[3].gameObject.SetActive(false);
            names[3].text = string.Empty;
            scores[3].text = string.Empty;
        }
        if (PlayerPrefs.GetInt("BestScore_5", 0) == 0)
        {
            imgIcons[4].gameObject.SetActive(false);
            names[4].text = string.Empty;
            scores[4].text = string.Empty;
        }
        if (PlayerPrefs.GetInt("BestScore_6", 0) == 0)
        {
            imgIcons[5].gameObject.SetActive(false);
            names[5].text = string.Empty;
            scores[5].text = string.Empty;
        }
        if (PlayerPrefs.GetInt("BestScore_7", 0) == 0)
        {
            imgIcons[6].gameObject.SetActive(false);
            names[6].text = string.Empty;
            scores[6].text = string.Empty;
        }
        if (PlayerPrefs.GetInt("BestScore_8", 0) == 0)
        {
            imgIcons[7].gameObject.SetActive(false);
            names[7].text = string.Empty;
            scores[7].text = string.Empty;
        }
        if (PlayerPrefs.GetInt("BestScore_9", 0) == 0)
        {
            imgIcons[8].gameObject.SetActive(false);
            names[8].text = string.Empty;
            scores[8].text = string.Empty;
        }
        if (PlayerPrefs.GetInt("BestScore_10", 0) == 0)
        {
            imgIcons[9].gameObject.SetActive(false);
            names[9].text = string.Empty;
            scores[9].text = string.Empty;
        }
    }

    /// <summary>
    /// OnBtnReturn and OnBtnBack make the same two calls, so either can be wired to any close
    /// control on this panel.
    /// </summary>
    public void OnBtnReturn()
    {
        MonoSingleton<UIManager>.Instance.Back();
        MonoSingleton<AudioManager>.Instance.PlayUIAudio(Consts.UIClickBtn);
    }

    /// <summary>
    /// Kept identical to OnBtnReturn; a change meant for both must be made in both.
    /// </summary>
    public void OnBtnBack()
    {
        MonoSingleton<UIManager>.Instance.Back();
        MonoSingleton<AudioManager>.Instance.PlayUIAudio(Consts.UIClickBtn);
    }
}
