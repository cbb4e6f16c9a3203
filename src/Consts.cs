/// <summary>
/// Holds game-wide constants: audio clip names, on-screen tip texts, pool sizes and starting
/// heights, jump tuning, skill durations, scoring, revive costs, drop probabilities and the screen
/// fade time. Audio names are resource names without the folder, because AudioManager adds
/// "ResAudio/" before loading them.
/// </summary>
public class Consts
{
    #region 音频资源路径
    /// <summary>
    /// Background tracks; BGMain is played by AudioManager.Awake, and PlayBGMusic compares clip
    /// names, so switching among these restarts playback only when the name differs.
    /// </summary>
    public const string BGMain = "金子隆博 - ラテンストリート";
    public const string BGInGame = "神前暁 - フンフンフン♪だよ、らき☆すた";
    public const string BGInGame_BlackHole = "BlackHole - 神前暁 - フンフンフン♪だよ、らき☆すた";

    public const string UIClickBtn = "Retro_Game_Click";
    public const string UISkinSelectBtn = "Retro_Game_UI_Select_17";
    public const string UISkinConfirmBtn = "Retro_Game_UI_Select_18";
    public const string UIErrorBtn = "Retro_Game_Echo_Error_1";
    public const string UIBlockBtn = "Retro_Game_Hit_Block_4";
    public const string UICoinPickUp = "Retro_Game_Coin_Pickup_7";
    public const string UIItemPickUp = "Retro_Game_Small_Pickup_2";
    public const string UIItemPickUp_Heal = "Retro_Game_Health_Pickup_1";
    /// <summary>
    /// UIItemUse_Heal, UISkillUse_LukUp and UISkillUse_DoubleCoins name the same clip, so these
    /// three events sound alike.
    /// </summary>
    public const string UIItemUse_Heal = "Retro_Game_Classic_Power_Up_1";
    public const string UISkillUse_LukUp = "Retro_Game_Classic_Power_Up_1";
    public const string UISkillUse_DoubleCoins = "Retro_Game_Classic_Power_Up_1";
    public const string UIPay = "coins_pay";
    public const string UIJump = "Retro_Game_Weapon_-Slinky_Laser_8";
    public const string UINJump = "Retro_Game_Weapon_-Slinky_Laser_4";
    public const string UIDie = "Retro_Game_Small_Hit";
    public const string UIDeath = "Retro_Game_Small_Damage";
    public const string UIBlackHole = "Retro_Game_Moon_Jump";
    #endregion

    #region ActionPanel文字显示内容
    //DashBoard
    public const string TIPSSandTile = "Tip: 沙地上的弹跳能力减半！";
    public const string TIPSRockTile = "Tip: 石地上的弹跳能力提升为两倍！";
    public const string TIPSQuicksandTile = "Tip: 流沙踩踏一次便会消失，请抓紧时间！";
    public const string TIPSSnowTile = "Tip: 雪地路滑，请注意安全！";
    public const string TIPSIceTile = "Tip: 冰地路滑，请小心慢行！弹跳能力提升为两倍！";
    public const string TIPSLava = "Tip: 火山爆发！！碰到熔岩将耗尽生命！！请抓紧时间跳跃！！";
    public const string TIPSLavaOver = "Tip: 越过火山区域，已安全。";

    public const string TIPSSkill0 = "技能效果: 十连跳！";
    public const string TIPSSkill1 = "技能效果: 物品掉率提升中↑";
    public const string TIPSSkill2 = "技能效果: 打开逆世界随意门！";
    public const string TIPSSkill3 = "技能效果: 双倍金币↑";

    /// <summary>
    /// Item texts come in pairs: the Collect text describes the potion when it is picked up (full
    /// heal, or a three-, five- or ten-fold jump), and the other announces its effect.
    /// </summary>
    public const string TIPSCollectItem_HealDrug = "捡到治疗药水: 服用可以恢复满血状态。";
    public const string TIPSItem_HealDrug = "恢复满血状态！";
    public const string TIPSCollectItem_NJump_3 = "捡到三连跳药水: 服用可以进行三连跳。";
    public const string TIPSItem_NJump_3 = "三连跳！";
    public const string TIPSCollectItem_NJump_5 = "捡到五连跳药水: 服用可以进行五连跳。";
    public const string TIPSItem_NJump_5 = "五连跳！";
    public const string TIPSCollectItem_NJump_10 = "捡到十连跳药水: 服用可以进行十连跳。";
    public const string TIPSItem_NJump_10 = "十连跳！";

    public const string TIPSEnemy = "鸟类会攻击人类！请躲避！";
    public const string TIPSBlackHole = "您已进入逆世界：小心！跳跃操作是反向的！！";
    //Store 内的功能介绍提示
    public const string TIPSStoreBuy = "恭喜，已成功购买商品！";
    public const string TIPSStoreCannotBuy = "很抱歉，您的余额不足...";
    /// <summary>
    /// Store descriptions of the four characters and their skills, in the same order as the
    /// TIPSSkill0 to TIPSSkill3 effect texts.
    /// </summary>
    public const string TIPSStoreCharacter1 = "Luke，人物技能为“十连跳”。";
    public const string TIPSStoreCharacter2 = "Percy，人物技能为“物品掉率提升”。";
    public const string TIPSStoreCharacter3 = "Jack，人物技能为“自由进出逆世界”。";
    public const string TIPSStoreCharacter4 = "Cheny，人物技能为“双倍金币”。";
    //复活功能
    public const string TIPSReviveCannotBuy = "很抱歉，您的余额不足...";
    /// <summary>
    /// The three revive costs below match this limit of three revives.
    /// </summary>
    public const string TIPSReviveCannotRevive= "很抱歉，您最多只可复活3次。";
    #endregion   

    #region 对象池初始数量
    public const int InitialSize_Tile = 5;
    public const int InitialSize_Coin = 10;
    public const int InitialSize_Item = 10;
    public const int InitialSize_Enemy = 10;
    public const int InitialSize_BlackHole = 5;
    #endregion

    #region 初始高度
    /// <summary>
    /// Starting heights vary widely by object type, from -10 for tiles to 1000 for enemies.
    /// </summary>
    public const int InitialTileHeight = -10;
    public const int InitialCoinHeight = 10;
    public const int InitialItemHeight = 100;
    public const int InitialEnemyHeight = 1000;
    public const int InitialBlackHoleHeight = 10;
    #endregion

    #region 跳跃参数
    /// <summary>
    /// The _3 factors vary by terrain: grass and snow 1, sand 0.5, rock and ice 1.5.
    /// </summary>
    public const float JumpingFactor_1 = 15f;
    public const float JumpingFactor_2 = 0.1f;
    public const float JumpingFactor_2_Y = 1.5f;
    public const float JumpingFactor_3_Grass = 1f;
    public const float JumpingFactor_3_Sand = 0.5f;
    public const float JumpingFactor_3_Rock = 1.5f;
    public const float JumpingFactor_3_Snow = 1f;
    public const float JumpingFactor_3_Ice = 1.5f;
    /// <summary>
    /// Only snow and ice have a _4 factor and landing-speed limits; each Min/Max pair gives a
    /// range, 1.5 to 5 for snow and 2.5 to 7 for ice.
    /// </summary>
    public const float JumpingFactor_4_Snow = 2f;
    public const float JumpingFactor_4_Ice = 3f;
    public const float MaxLandingVelocityX_Snow = 5f;
    public const float MinLandingVelocityX_Snow = 1.5f;
    public const float MaxLandingVelocityX_Ice = 7f;
    public const float MinLandingVelocityX_Ice = 2.5f;
    public const float MaxJumpingPressTime = 1.5f;
    public const float MaxSkillingPressTime = 20f;
    #endregion

    #region 技能时间
    public const float SkillTime_LukUp = 20f;
    public const float SkillTime_DoubleCoins = 20f;
    #endregion

    #region 等级与分数
    public const int MaxLevel = 13;
    public const int Score_Coin = 10;
    public const int Score_Item = 5;
    public const int Score_Item_HP = 2;
    #endregion

    #region 复活花费
    /// <summary>
    /// Costs rise with each revive: 50, then 100, then 200, which is 350 for all three.
    /// </summary>
    public const int ReviveCosts_1 = 50;
    public const int ReviveCosts_2 = 100;
    public const int ReviveCosts_3 = 200;
    #endregion

    #region 掉落概率
    /// <summary>
    /// Coins are three times as likely inside a black hole: 0.75 against the default 0.25.
    /// </summary>
    public const float CoinProbability_Default = 0.25f;
    public const float CoinProbability_BlackHole = 0.75f;
    public const float ItemProbability_Skill = 0.33f;
    #endregion

    #region 屏幕渐变
    public const float ScreenDoFadeTime = 0.8f;
    #endregion
}
