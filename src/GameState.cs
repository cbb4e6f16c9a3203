/*
 * 游戏状态 
* */
public enum GameState
{
    /// <summary>
    /// Declaration order gives PAUSED the value 0 and GAMEOVER 2.
    /// </summary>
    PAUSED,
    RUNNING,
    GAMEOVER
}
