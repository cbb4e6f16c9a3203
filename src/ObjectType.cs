/*
 * 游戏对象类别
* */
public enum ObjectType
{
    /// <summary>
    /// Tile is the first member, so it is the default value 0.
    /// </summary>
    Tile,
    Item,
    Coin,
    Enemy,
    BlackHole,
}
