/*
 *背景类别  
* */
public enum BGType
{
    /// <summary>
    /// Cloud is the only member and also the default value.
    /// </summary>
    Cloud,
}
