/*
 * Each subclass Awake that calls base.Awake stores that component as Instance; a later one
 * replaces it, and Instance stays null until then.
 */
using UnityEngine;

/// <summary>
/// 声明类
/// 是否是：单例类（通过MonoSingleton）
/// 作用：此类继承于一个单例类，可通过Instance属性获取其单例
/// 注意：调用的此类方法需要在Start方法后
/// </summary>
public abstract class MonoSingleton<T> : MonoBehaviour
    where T : MonoBehaviour
{
    private static T m_instance;
    public static T Instance => m_instance;
    protected virtual void Awake()
    {
        m_instance = this as T;
    }
}
