/*
 * Holds the inspector-edited list of skins, each pairing a price, a default lock flag and a name
 * with head, idle, jump and dead sprites.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkinManager : MonoSingleton<SkinManager>
{

    public List<Skin> Skins = new List<Skin>();

    [System.Serializable]
    public class Skin
    {
        public int price;//皮肤价格

        public bool isDefaultLock;//皮肤默认是否被锁定

        public string characterName;//人物名字

        public Sprite characterHead;//头像

        public Sprite characterIdle0;//idle0

        public Sprite characterIdle1;

        public Sprite characterJump;//jump贴图

        public Sprite characterDead;
    }

}
