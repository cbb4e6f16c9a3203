/*
 * 界面类别，值为UIManager.panels中的下标
* */
public enum PanelType
{
    /// <summary>
    /// Main is zero and open at the start; InGame is 1, which Player.Revive opens to go back to play.
    /// </summary>
    Main,
    InGame,
    Pause,
    GameOver,
    Revive,
    Store,
    Rank,
    Settings,
    Guide
}
