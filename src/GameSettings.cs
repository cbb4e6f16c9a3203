/*
 * A serializable container of tuning values, holding one instance of a small nested class for each
 * tile variant plus four top-level probabilities. Every nested class carries minHeight, maxHeight
 * and weight; those named MovingVertically or MovingHorizontally add distance and speed. The class
 * holds data only. No method here reads, checks or normalises these values, so any relation
 * between them, such as minHeight not exceeding maxHeight, rests on whoever fills them in.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lets Unity serialize a GameSettings field and show it in the Inspector; without it, values
/// entered there would not be saved.
/// </summary>
[Serializable]
public class GameSettings
{
    /// <summary>
    /// Unity only serializes a field of a custom class when that class is marked Serializable, so
    /// each nested type below carries the attribute too.
    /// </summary>
    [Serializable]
    public class GrassL
    {
        /// <summary>
        /// minHeight and maxHeight are stored exactly as entered; e.g. 5 and 2 stay 5 and 2, since
        /// nothing here checks their order.
        /// </summary>
        public float minHeight;
        public float maxHeight;
        /// <summary>
        /// Each variant has its own weight; nothing here normalises the weights or checks their
        /// sum.
        /// </summary>
        public float weight;
    }
    /// <summary>
    /// GrassM and GrassS match GrassL field for field but are separate types, so a value of one
    /// cannot be assigned to a field of another.
    /// </summary>
    [Serializable]
    public class GrassM
    {
        public float minHeight;
        public float maxHeight;
        public float weight;
    }
    [Serializable]
    public class GrassS
    {
        public float minHeight;
        public float maxHeight;
        public float weight;
    }
    /// <summary>
    /// The sand and rock groups repeat the same L, M, S trio with identical fields.
    /// </summary>
    [Serializable]
    public class SandL
    {
        public float minHeight;
        public float maxHeight;
        public float weight;
    }
    [Serializable]
    public class SandM
    {
        public float minHeight;
        public float maxHeight;
        public float weight;
    }
    [Serializable]
    public class SandS
    {
        public float minHeight;
        public float maxHeight;
        public float weight;
    }
    [Serializable]
    public class RockL
    {
        public float minHeight;
        public float maxHeight;
        public float weight;
    }
    [Serializable]
    public class RockM
    {
        public float minHeight;
        public float maxHeight;
        public float weight;
    }
    [Serializable]
    public class RockS
    {
        public float minHeight;
        public float maxHeight;
        public float weight;
    }


    /// <summary>
    /// Moving variants keep the three base fields and add distance and speed; only L and M exist at
    /// this point, and the S moving types are declared further down.
    /// </summary>
    [Serializable]
    public class GrassL_MovingVertically
    {
        /// <summary>
        /// Same three fields as the static types, stored the same way with no checks.
        /// </summary>
        public float minHeight;
        public float maxHeight;
        public float weight;

        /// <summary>
        /// distance and speed are plain floats with no sign or range check; a speed of zero is
        /// stored like any other value.
        /// </summary>
        public float distance;
        public float speed;
    }
    [Serializable]
    public class GrassM_MovingVertically
    {
        public float minHeight;
        public float maxHeight;
        public float weight;

        public float distance;
        public float speed;
    }

    /// <summary>
    /// Horizontal variants have exactly the same fields as vertical ones; only the type name tells
    /// them apart.
    /// </summary>
    [Serializable]
    public class GrassL_MovingHorizontally
    {
        public float minHeight;
        public float maxHeight;
        public float weight;

        public float distance;
        public float speed;
    }
    [Serializable]
    public class GrassM_MovingHorizontally
    {
        public float minHeight;
        public float maxHeight;
        public float weight;

        public float distance;
        public float speed;
    }

    [Serializable]
    public class SandL_MovingVertically
    {
        public float minHeight;
        public float maxHeight;
        public float weight;

        public float distance;
        public float speed;
    }
    [Serializable]
    public class SandM_MovingVertically
    {
        public float minHeight;
        public float maxHeight;
        public float weight;

        public float distance;
        public float speed;
    }

    [Serializable]
    public class SandL_MovingHorizontally
    {
        public float minHeight;
        public float maxHeight;
        public float weight;

        public float distance;
        public float speed;
    }
    [Serializable]
    public class SandM_MovingHorizontally
    {
        public float minHeight;
        public float maxHeight;
        public float weight;

        public float distance;
        public float speed;
    }

    /// <summary>
    /// Rock completes the L and M moving set: four types each for grass, sand and rock, twelve in
    /// all.
    /// </summary>
    [Serializable]
    public class RockL_MovingVertically
    {
        public float minHeight;
        public float maxHeight;
        public float weight;

        public float distance;
        public float speed;
    }
    [Serializable]
    public class RockM_MovingVertically
    {
        public float minHeight;
        public float maxHeight;
        public float weight;

        public float distance;
        public float speed;
    }

    [Serializable]
    public class RockL_MovingHorizontally
    {
        public float minHeight;
        public float maxHeight;
        public float weight;

        public float distance;
        public float speed;
    }
    [Serializable]
    public class RockM_MovingHorizontally
    {
        public float minHeight;
        public float maxHeight;
        public float weight;

        public float distance;
        public float speed;
    }


    /// <summary>
    /// S moving types for grass, sand and rock follow, two per material, six in all.
    /// </summary>
    [Serializable]
    public class GrassS_MovingVertically
    {
        public float minHeight;
        public float maxHeight;
        public float weight;

        public float distance;
        public float speed;
    }
    [Serializable]
    public class GrassS_MovingHorizontally
    {
        public float minHeight;
        public float maxHeight;
        public float weight;

        public float distance;
        public float speed;
    }

    [Serializable]
    public class SandS_MovingVertically
    {
        public float minHeight;
        public float maxHeight;
        public float weight;

        public float distance;
        public float speed;
    }
    [Serializable]
    public class SandS_MovingHorizontally
    {
        public float minHeight;
        public float maxHeight;
        public float weight;

        public float distance;
        public float speed;
    }

    [Serializable]
    public class RockS_MovingVertically
    {
        public float minHeight;
        public float maxHeight;
        public float weight;

        public float distance;
        public float speed;
    }
    [Serializable]
    public class RockS_MovingHorizontally
    {
        public float minHeight;
        public float maxHeight;
        public float weight;

        public float distance;
        public float speed;
    }

    /*
    * 地图4
    * 沼泽区域:地块使用：沙
    */

    //地块大小 ：<3格m_longWide
    [Serializable]
    public class QuicksandL
    {
        /// <summary>
        /// Quicksand has only L, M and S static types; no moving types are declared for it.
        /// </summary>
        public float minHeight;
        public float maxHeight;
        public float weight;
    }
    //地块大小 ： <2格m_mediumWide
    [Serializable]
    public class QuicksandM
    {
        public float minHeight;
        public float maxHeight;
        public float weight;
    }
    //地块大小 ：=1格m_smallWide
    [Serializable]
    public class QuicksandS
    {
        public float minHeight;
        public float maxHeight;
        public float weight;
    }


    /*
    * 地图5
    * 雪山区域：
    */

    //普通地块
    [Serializable]
    public class SnowL
    {
        /// <summary>
        /// Snow and ice each declare L, M and S static types with the same three fields.
        /// </summary>
        public float minHeight;
        public float maxHeight;
        public float weight;
    }
    [Serializable]
    public class SnowM
    {
        public float minHeight;
        public float maxHeight;
        public float weight;
    }
    [Serializable]
    public class SnowS
    {
        public float minHeight;
        public float maxHeight;
        public float weight;
    }
    //冰
    [Serializable]
    public class IceL
    {
        public float minHeight;
        public float maxHeight;
        public float weight;
    }
    [Serializable]
    public class IceM
    {
        public float minHeight;
        public float maxHeight;
        public float weight;
    }
    [Serializable]
    public class IceS
    {
        public float minHeight;
        public float maxHeight;
        public float weight;
    }

    //地块上下运动
    [Serializable]
    public class SnowL_MovingVertically
    {
        /// <summary>
        /// Snow and ice cover every size in both moving directions, so each has six moving types.
        /// </summary>
        public float minHeight;
        public float maxHeight;
        public float weight;

        public float distance;
        public float speed;
    }
    [Serializable]
    public class SnowM_MovingVertically
    {
        public float minHeight;
        public float maxHeight;
        public float weight;

        public float distance;
        public float speed;
    }
    [Serializable]
    public class SnowS_MovingVertically
    {
        public float minHeight;
        public float maxHeight;
        public float weight;

        public float distance;
        public float speed;
    }

    //地块左右运动
    [Serializable]
    public class SnowL_MovingHorizontally
    {
        public float minHeight;
        public float maxHeight;
        public float weight;

        public float distance;
        public float speed;
    }
    [Serializable]
    public class SnowM_MovingHorizontally
    {
        public float minHeight;
        public float maxHeight;
        public float weight;

        public float distance;
        public float speed;
    }
    [Serializable]
    public class SnowS_MovingHorizontally
    {
        public float minHeight;
        public float maxHeight;
        public float weight;

        public float distance;
        public float speed;
    }

    //冰上下
    [Serializable]
    public class IceL_MovingVertically
    {
        public float minHeight;
        public float maxHeight;
        public float weight;

        public float distance;
        public float speed;
    }
    [Serializable]
    public class IceM_MovingVertically
    {
        public float minHeight;
        public float maxHeight;
        public float weight;

        public float distance;
        public float speed;
    }
    [Serializable]
    public class IceS_MovingVertically
    {
        public float minHeight;
        public float maxHeight;
        public float weight;

        public float distance;
        public float speed;
    }

    //冰左右
    [Serializable]
    public class IceL_MovingHorizontally
    {
        public float minHeight;
        public float maxHeight;
        public float weight;

        public float distance;
        public float speed;
    }
    [Serializable]
    public class IceM_MovingHorizontally
    {
        public float minHeight;
        public float maxHeight;
        public float weight;

        public float distance;
        public float speed;
    }
    [Serializable]
    public class IceS_MovingHorizontally
    {
        public float minHeight;
        public float maxHeight;
        public float weight;

        public float distance;
        public float speed;
    }



    /// <summary>
    /// Unity saves values under these field names, so renaming a field drops its stored values.
    /// With new GameSettings() in code these nested fields start out null, while Unity's serializer
    /// fills them with instances.
    /// </summary>
    public GrassL grassL;
    public GrassM grassM;
    public GrassS grassS;

    public SandL sandL;
    public SandM sandM;
    public SandS sandS;

    public RockL rockL;
    public RockM rockM;
    public RockS rockS;

    /// <summary>
    /// Moving fields are grouped by material and direction, L before M; declaration order is also
    /// the order shown in the Inspector.
    /// </summary>
    public GrassL_MovingVertically grassL_MovingVertically;
    public GrassM_MovingVertically grassM_MovingVertically;

    public GrassL_MovingHorizontally grassL_MovingHorizontally;
    public GrassM_MovingHorizontally grassM_MovingHorizontally;

    public SandL_MovingVertically sandL_MovingVertically;
    public SandM_MovingVertically sandM_MovingVertically;

    public SandL_MovingHorizontally sandL_MovingHorizontally;
    public SandM_MovingHorizontally sandM_MovingHorizontally;

    public RockL_MovingVertically rockL_MovingVertically;
    public RockM_MovingVertically rockM_MovingVertically;

    public RockL_MovingHorizontally rockL_MovingHorizontally;
    public RockM_MovingHorizontally rockM_MovingHorizontally;

    /// <summary>
    /// Declared after all rock moving fields, so the S moving entries for grass, sand and rock come
    /// last among the moving entries for those materials.
    /// </summary>
    public GrassS_MovingVertically grassS_MovingVertically;
    public GrassS_MovingHorizontally grassS_MovingHorizontally;

    public SandS_MovingVertically sandS_MovingVertically;
    public SandS_MovingHorizontally sandS_MovingHorizontally;

    public RockS_MovingVertically rockS_MovingVertically;
    public RockS_MovingHorizontally rockS_MovingHorizontally;

    /*
    * 地图4
    * 沼泽区域:地块使用：沙
    */

    //地块大小 ：<3格m_longWide
    public QuicksandL quicksandL;
    //地块大小 ： <2格m_mediumWide
    public QuicksandM quicksandM;
    //地块大小 ：=1格m_smallWide
    public QuicksandS quicksandS;


    /*
    * 地图5
    * 雪山区域：
    */

    //地块大小 ：<3格m_longWide
    public SnowL snowL;
    //地块大小 ： <2格m_mediumWide
    public SnowM snowM;
    //地块大小 ：=1格m_smallWide
    public SnowS snowS;

    //地块大小 ：<3格m_longWide
    public IceL iceL;
    //地块大小 ： <2格m_mediumWide
    public IceM iceM;
    //地块大小 ：=1格m_smallWide
    public IceS iceS;

    /// <summary>
    /// Snow and ice moving fields match the twelve snow and ice moving types one to one.
    /// </summary>
    public SnowL_MovingVertically snowL_MovingVertically;
    public SnowM_MovingVertically snowM_MovingVertically;
    public SnowS_MovingVertically snowS_MovingVertically;

    public SnowL_MovingHorizontally snowL_MovingHorizontally;
    public SnowM_MovingHorizontally snowM_MovingHorizontally;
    public SnowS_MovingHorizontally snowS_MovingHorizontally;

    public IceL_MovingVertically iceL_MovingVertically;
    public IceM_MovingVertically iceM_MovingVertically;
    public IceS_MovingVertically iceS_MovingVertically;

    public IceL_MovingHorizontally iceL_MovingHorizontally;
    public IceM_MovingHorizontally iceM_MovingHorizontally;
    public IceS_MovingHorizontally iceS_MovingHorizontally;

    /// <summary>
    /// The four probabilities are top-level floats, not tied to any nested type, with no range
    /// check; a value outside 0 to 1 is stored as given.
    /// </summary>
    public float itemProbability;             //Track道具出现的几率
    public float coinProbability;             //Track金币出现的几率
    public float enemyProbability;            //Track敌人出现的几率
    public float blackHoleProbability;        //Track黑洞出现的几率
}
