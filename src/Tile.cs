/*
 * Drives one pooled level block. On each enable it reads its type number from the GameObject name,
 * picks a sprite, loads a speed and distance from GameManager.Advance for moving types, fades in,
 * and starts with its BoxCollider2D disabled. FixedUpdate moves the moving types back and forth
 * around their spawn point. Unless IsNjumping_n is set, it also turns the collider on only while
 * the player's feet are above the block's top, which makes the block one-way. The collision
 * callbacks keep isPlayerStay current for that check, and the recycle methods fade the block out
 * before handing it to GameManager's pool.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.Rendering;

public class Tile : MonoBehaviour
{
    /// <summary>
    /// Set from the GameObject name in Init. Types 9–26 and 36–47 move; the other types stay still.
    /// </summary>
    public int tileType;    //当前方块(场景内物品)类型

    /// <summary>
    /// Init reads indices up to 14, so every type gets a sprite only if the array has at least 15
    /// entries.
    /// </summary>
    public Sprite[] sprites;//方块贴图

    private SpriteRenderer sp;  //组件

    /// <summary>
    /// Multiplied by Time.fixedDeltaTime each step, so it is in units per second.
    /// </summary>
    private float speed;    //运动中的方块速度

    /// <summary>
    /// How far the tile may drift from startPos before FixedUpdate turns it around.
    /// </summary>
    private float distance;    //运动的的方块距离

    /// <summary>
    /// Centre of the back-and-forth motion, captured in Init only for moving types.
    /// </summary>
    private Vector3 startPos; //刚生成时的坐标

    /// <summary>
    /// Init does not set this. A newly added component starts at 0 and moves down or left first; a
    /// reused tile keeps the value it had.
    /// </summary>
    private int direction;  //方向：0-往下/左，1-往上/右

    /// <summary>
    /// Compared with colliding objects and read every physics step for its Player, BoxCollider2D
    /// and Rigidbody2D, so it must carry all three.
    /// </summary>
    public GameObject player;   //用于判断方块是否在半空中的参考物

    /// <summary>
    /// Used only for moving tiles while the player stands on some tile, to tell which tile the
    /// player is touching.
    /// </summary>
    private bool isPlayerStay;  //判断玩家是否在方块上

    /// <summary>
    /// Used both for the fade-in in Init and for the fade-out in IERecycleTile, so both take the
    /// same time.
    /// </summary>
    private float tileDoFadeTime = 0.5f;//渐变显示和回收方块的渐变时间

    private float quicksandDoFadeTime1 = 0.5f;//流沙渐变显示和回收方块的渐变时间

    private float quicksandDoFadeTime2 = 0.5f;

    /// <summary>
    /// Null until the first OnEnable runs Init.
    /// </summary>
    public SpriteRenderer Sp { get => sp; set => sp = value; }

    private void OnEnable()
    {
        // Runs on the first spawn and again each time the pool re-activates the tile, so every use
        // starts from a fresh Init.
        Init();
    }

    /// <summary>
    /// 在生成方块时，初始化方块
    /// </summary>
    private void Init()
    {
        Sp = GetComponent<SpriteRenderer>();
        // int.Parse accepts only a plain integer string, so a name like "12" works, while
        // "12(Clone)" throws a FormatException.
        tileType = int.Parse(gameObject.name);
        // Types 0–8 use sprites 0–8 as they are. The moving types reuse the same large, medium and
        // small sprites (grass 0–2, sand 3–5, rock 6–8, snow 9–11, ice 12–14) and add a speed and
        // distance from GameManager.Advance.
        switch (tileType)
        {
            case 0: Sp.sprite = sprites[0]; break;
            case 1: Sp.sprite = sprites[1]; break;
            case 2: Sp.sprite = sprites[2]; break;
            case 3: Sp.sprite = sprites[3]; break;
            case 4: Sp.sprite = sprites[4]; break;
            case 5: Sp.sprite = sprites[5]; break;
            case 6: Sp.sprite = sprites[6]; break;
            case 7: Sp.sprite = sprites[7]; break;
            case 8: Sp.sprite = sprites[8]; break;
            // Type 9 shows sprite 0, the same picture as static type 0, but moves vertically with
            // the grassL_MovingVertically settings.
            case 9: //上下移动
                Sp.sprite = sprites[0];
                speed = MonoSingleton<GameManager>.Instance.Advance.grassL_MovingVertically.speed;
                distance = MonoSingleton<GameManager>.Instance.Advance.grassL_MovingVertically.distance;
                startPos = transform.position;
                break;
            case 10://上下移动
                Sp.sprite = sprites[1];
                speed = MonoSingleton<GameManager>.Instance.Advance.grassM_MovingVertically.speed;
                distance = MonoSingleton<GameManager>.Instance.Advance.grassM_MovingVertically.distance;
                startPos = transform.position;
                break;
            case 11://左右移动
                Sp.sprite = sprites[0];
                speed = MonoSingleton<GameManager>.Instance.Advance.grassL_MovingHorizontally.speed;
                distance = MonoSingleton<GameManager>.Instance.Advance.grassL_MovingHorizontally.distance;
                startPos = transform.position;
                break;
            case 12://左右移动
                Sp.sprite = sprites[1];
                speed = MonoSingleton<GameManager>.Instance.Advance.grassM_MovingHorizontally.speed;
                distance = MonoSingleton<GameManager>.Instance.Advance.grassM_MovingHorizontally.distance;
                startPos = transform.position;
                break;
            case 13://上下移动
                Sp.sprite = sprites[3];
                speed = MonoSingleton<GameManager>.Instance.Advance.sandL_MovingVertically.speed;
                distance = MonoSingleton<GameManager>.Instance.Advance.sandL_MovingVertically.distance;
                startPos = transform.position;
                break;
            case 14://上下移动
                Sp.sprite = sprites[4];
                speed = MonoSingleton<GameManager>.Instance.Advance.sandM_MovingVertically.speed;
                distance = MonoSingleton<GameManager>.Instance.Advance.sandM_MovingVertically.distance;
                startPos = transform.position;
                break;
            case 15://左右移动
                Sp.sprite = sprites[3];
                speed = MonoSingleton<GameManager>.Instance.Advance.sandL_MovingHorizontally.speed;
                distance = MonoSingleton<GameManager>.Instance.Advance.sandL_MovingHorizontally.distance;
                startPos = transform.position;
                break;
            case 16://左右移动
                Sp.sprite = sprites[4];
                speed = MonoSingleton<GameManager>.Instance.Advance.sandM_MovingHorizontally.speed;
                distance = MonoSingleton<GameManager>.Instance.Advance.sandM_MovingHorizontally.distance;
                startPos = transform.position;
                break;
            case 17://上下移动
                Sp.sprite = sprites[6];
                speed = MonoSingleton<GameManager>.Instance.Advance.rockL_MovingVertically.speed;
                distance = MonoSingleton<GameManager>.Instance.Advance.rockL_MovingVertically.distance;
                startPos = transform.position;
                break;
            case 18://上下移动
                Sp.sprite = sprites[7];
                speed = MonoSingleton<GameManager>.Instance.Advance.rockM_MovingVertically.speed;
                distance = MonoSingleton<GameManager>.Instance.Advance.rockM_MovingVertically.distance;
                startPos = transform.position;
                break;
            case 19://左右移动
                Sp.sprite = sprites[6];
                speed = MonoSingleton<GameManager>.Instance.Advance.rockL_MovingHorizontally.speed;
                distance = MonoSingleton<GameManager>.Instance.Advance.rockL_MovingHorizontally.distance;
                startPos = transform.position;
                break;
            case 20://左右移动
                Sp.sprite = sprites[7];
                speed = MonoSingleton<GameManager>.Instance.Advance.rockM_MovingHorizontally.speed;
                distance = MonoSingleton<GameManager>.Instance.Advance.rockM_MovingHorizontally.distance;
                startPos = transform.position;
                break;
            case 21://上下移动
                Sp.sprite = sprites[2];
                speed = MonoSingleton<GameManager>.Instance.Advance.grassS_MovingVertically.speed;
                distance = MonoSingleton<GameManager>.Instance.Advance.grassS_MovingVertically.distance;
                startPos = transform.position;
                break;
            case 22://左右移动
                Sp.sprite = sprites[2];
                speed = MonoSingleton<GameManager>.Instance.Advance.grassS_MovingHorizontally.speed;
                distance = MonoSingleton<GameManager>.Instance.Advance.grassS_MovingHorizontally.distance;
                startPos = transform.position;
                break;
            case 23://上下移动
                Sp.sprite = sprites[5];
                speed = MonoSingleton<GameManager>.Instance.Advance.sandS_MovingVertically.speed;
                distance = MonoSingleton<GameManager>.Instance.Advance.sandS_MovingVertically.distance;
                startPos = transform.position;
                break;
            case 24://左右移动
                Sp.sprite = sprites[5];
                speed = MonoSingleton<GameManager>.Instance.Advance.sandS_MovingHorizontally.speed;
                distance = MonoSingleton<GameManager>.Instance.Advance.sandS_MovingHorizontally.distance;
                startPos = transform.position;
                break;
            case 25://上下移动
                Sp.sprite = sprites[8];
                speed = MonoSingleton<GameManager>.Instance.Advance.rockS_MovingVertically.speed;
                distance = MonoSingleton<GameManager>.Instance.Advance.rockS_MovingVertically.distance;
                startPos = transform.position;
                break;
            case 26://左右移动
                Sp.sprite = sprites[8];
                speed = MonoSingleton<GameManager>.Instance.Advance.rockS_MovingHorizontally.speed;
                distance = MonoSingleton<GameManager>.Instance.Advance.rockS_MovingHorizontally.distance;
                startPos = transform.position;
                break;
            // Types 27–29 reuse sand sprites 3–5 with no motion settings.
            case 27: Sp.sprite = sprites[3]; break;
            case 28: Sp.sprite = sprites[4]; break;
            case 29: Sp.sprite = sprites[5]; break;
            // Types 30–35 map to sprites 9–14 and stand still.
            case 30: Sp.sprite = sprites[9]; break;
            case 31: Sp.sprite = sprites[10]; break;
            case 32: Sp.sprite = sprites[11]; break;
            case 33: Sp.sprite = sprites[12]; break;
            case 34: Sp.sprite = sprites[13]; break;
            case 35: Sp.sprite = sprites[14]; break;
            case 36://上下移动
                Sp.sprite = sprites[9];
                speed = MonoSingleton<GameManager>.Instance.Advance.snowL_MovingVertically.speed;
                distance = MonoSingleton<GameManager>.Instance.Advance.snowL_MovingVertically.distance;
                startPos = transform.position;
                break;
            case 37://上下移动
                Sp.sprite = sprites[10];
                speed = MonoSingleton<GameManager>.Instance.Advance.snowM_MovingVertically.speed;
                distance = MonoSingleton<GameManager>.Instance.Advance.snowM_MovingVertically.distance;
                startPos = transform.position;
                break;
            case 38://上下移动
                Sp.sprite = sprites[11];
                speed = MonoSingleton<GameManager>.Instance.Advance.snowS_MovingVertically.speed;
                distance = MonoSingleton<GameManager>.Instance.Advance.snowS_MovingVertically.distance;
                startPos = transform.position;
                break;
            case 39://左右移动
                Sp.sprite = sprites[9];
                speed = MonoSingleton<GameManager>.Instance.Advance.snowL_MovingHorizontally.speed;
                distance = MonoSingleton<GameManager>.Instance.Advance.snowL_MovingHorizontally.distance;
                startPos = transform.position;
                break;
            case 40://左右移动
                Sp.sprite = sprites[10];
                speed = MonoSingleton<GameManager>.Instance.Advance.snowM_MovingHorizontally.speed;
                distance = MonoSingleton<GameManager>.Instance.Advance.snowM_MovingHorizontally.distance;
                startPos = transform.position;
                break;
            case 41://左右移动
                Sp.sprite = sprites[11];
                speed = MonoSingleton<GameManager>.Instance.Advance.snowS_MovingHorizontally.speed;
                distance = MonoSingleton<GameManager>.Instance.Advance.snowS_MovingHorizontally.distance;
                startPos = transform.position;
                break;
            case 42://上下移动
                Sp.sprite = sprites[12];
                speed = MonoSingleton<GameManager>.Instance.Advance.iceL_MovingVertically.speed;
                distance = MonoSingleton<GameManager>.Instance.Advance.iceL_MovingVertically.distance;
                startPos = transform.position;
                break;
            case 43://上下移动
                Sp.sprite = sprites[13];
                speed = MonoSingleton<GameManager>.Instance.Advance.iceM_MovingVertically.speed;
                distance = MonoSingleton<GameManager>.Instance.Advance.iceM_MovingVertically.distance;
                startPos = transform.position;
                break;
            case 44://上下移动
                Sp.sprite = sprites[14];
                speed = MonoSingleton<GameManager>.Instance.Advance.iceS_MovingVertically.speed;
                distance = MonoSingleton<GameManager>.Instance.Advance.iceS_MovingVertically.distance;
                startPos = transform.position;
                break;
            case 45://左右移动
                Sp.sprite = sprites[12];
                speed = MonoSingleton<GameManager>.Instance.Advance.iceL_MovingHorizontally.speed;
                distance = MonoSingleton<GameManager>.Instance.Advance.iceL_MovingHorizontally.distance;
                startPos = transform.position;
                break;
            case 46://左右移动
                Sp.sprite = sprites[13];
                speed = MonoSingleton<GameManager>.Instance.Advance.iceM_MovingHorizontally.speed;
                distance = MonoSingleton<GameManager>.Instance.Advance.iceM_MovingHorizontally.distance;
                startPos = transform.position;
                break;
            case 47://左右移动
                Sp.sprite = sprites[14];
                speed = MonoSingleton<GameManager>.Instance.Advance.iceS_MovingHorizontally.speed;
                distance = MonoSingleton<GameManager>.Instance.Advance.iceS_MovingHorizontally.distance;
                startPos = transform.position;
                break;
            // Any other type keeps its current sprite, speed and distance. FixedUpdate never moves
            // such a type, so the leftover speed and distance are ignored.
            default:
                break;
        }

        // Brings alpha back to 1 over 0.5 s, undoing the fade to 0 from a recycle.
        Sp.DOFade(1, tileDoFadeTime);
        // A collider is added only when the tile has none, as a pooled tile's is destroyed when it
        // is recycled; a second one would stay enabled, since GetComponent returns only the first.
        if (!GetComponent<BoxCollider2D>())
        {
            gameObject.AddComponent<BoxCollider2D>();
        }
        // The collider starts disabled; FixedUpdate decides each step whether to switch it on.
        gameObject.GetComponent<BoxCollider2D>().enabled = false;
        // Cleared so a reused tile carries no contact state from its last placement.
        isPlayerStay = false;
    }

    private void FixedUpdate()
    {
        //运动逻辑
        if (!MonoSingleton<GameManager>.Instance.IsNjumping)//N连跳时，方块静止不动
        {
            switch (tileType)
            {
                //上下移动
                case 9:
                case 10:
                case 13:
                case 14:
                case 17:
                case 18:
                case 21:
                case 23:
                case 25:
                case 36:
                case 37:
                case 38:
                case 42:
                case 43:
                case 44:
                    // Vertical ping-pong. With speed 2 and fixedDeltaTime 0.02 the tile moves 0.04
                    // per step. With distance 1 and a start at y 5, it sinks until it is more than
                    // 1 below 5 (about 3.96), then rises until it is more than 1 above 5, and
                    // repeats. Each limit can be overshot by up to one step.
                    if (direction == 0)
                    {
                        // Translate uses the tile's local axes by default, so this is straight
                        // down in world space only for an unrotated tile.
                        transform.Translate(new Vector2(0, -speed * Time.fixedDeltaTime));
                        if (startPos.y - transform.position.y > distance)
                        {
                            direction = 1;
                        }
                    }
                    else
                    {
                        transform.Translate(new Vector2(0, speed * Time.fixedDeltaTime));
                        if (startPos.y - transform.position.y < -distance)
                        {
                            direction = 0;
                        }
                    }
                    break;
                //左右移动
                case 11:
                case 12:
                case 15:
                case 16:
                case 19:
                case 20:
                case 22:
                case 24:
                case 26:
                case 39:
                case 40:
                case 41:
                case 45:
                case 46:
                case 47:
                    // The same ping-pong as the vertical case, along x, going left first while
                    // direction is 0.
                    if (direction == 0)
                    {
                        transform.Translate(new Vector2(-speed * Time.fixedDeltaTime, 0));
                        if (startPos.x - transform.position.x > distance)
                        {
                            direction = 1;
                        }
                    }
                    else
                    {
                        transform.Translate(new Vector2(speed * Time.fixedDeltaTime, 0));
                        if (startPos.x - transform.position.x < -distance)
                        {
                            direction = 0;
                        }
                    }
                    break;
                default:
                    break;
            }
        }



        //障碍物的启用(防止在障碍物下边小于碰撞体积时直接穿过)
        if (!MonoSingleton<GameManager>.Instance.IsNjumping_n)
        {
            // The same type ranges as the moving cases above.
            if ((tileType >= 9 && tileType <= 26) || (tileType >= 36 && tileType <= 47))  //如果是运动中的方块
            {
                if (!player.GetComponent<Player>().IsOnTile)    //玩家不在方块上时
                {

                    // Compares the player's bottom (position y plus collider offset minus half the
                    // bounds height) with this tile's top. Example: a tile at y 0 with height 0.5
                    // has its top at 0.25; a player at y 1 with height 1 has its bottom at 0.5,
                    // which is above, so the collider may switch on.
                    if ((player.transform.position.y + player.GetComponent<BoxCollider2D>().offset.y - player.GetComponent<BoxCollider2D>().bounds.size.y * 0.5f >=//玩家底部在方块上边加一定范围
                        transform.position.y + GetComponent<BoxCollider2D>().offset.y + GetComponent<BoxCollider2D>().bounds.size.y * 0.5f))
                    {
                        // The collider switches on only while the player is falling or has no
                        // vertical speed, so a rising jump passes up through the tile.
                        if (player.GetComponent<Rigidbody2D>().velocity.y <= 0)//玩家不在向上滑行时
                        {
                            GetComponent<BoxCollider2D>().enabled = true;
                        }
                        else
                        {
                            GetComponent<BoxCollider2D>().enabled = false;
                        }

                    }
                    else
                    {
                        // A player below the tile's top never meets the collider, whatever the
                        // vertical speed.
                        GetComponent<BoxCollider2D>().enabled = false;
                    }
                }
                else//玩家在方块上时
                {
                    if ((player.transform.position.y + player.GetComponent<BoxCollider2D>().offset.y - player.GetComponent<BoxCollider2D>().bounds.size.y * 0.5f >=//玩家底部在方块上边加一定范围
                        transform.position.y + GetComponent<BoxCollider2D>().offset.y + GetComponent<BoxCollider2D>().bounds.size.y * 0.5f))
                    {
                        // isPlayerStay is set by the collision callbacks, which need this collider
                        // enabled. A tile that was off when the player landed elsewhere therefore
                        // stays off until the player leaves that tile.
                        if (isPlayerStay)
                        {
                            GetComponent<BoxCollider2D>().enabled = true;
                        }
                        else
                        {
                            GetComponent<BoxCollider2D>().enabled = false;
                        }

                    }
                    else
                    {
                        GetComponent<BoxCollider2D>().enabled = false;
                    }
                }
            }
            else
            {
                // Static tiles use the above-and-not-rising rule whether or not the player is
                // already on a tile.
                if ((player.transform.position.y + player.GetComponent<BoxCollider2D>().offset.y - player.GetComponent<BoxCollider2D>().bounds.size.y * 0.5f >=//玩家底部在方块上边加一定范围
                        transform.position.y + GetComponent<BoxCollider2D>().offset.y + GetComponent<BoxCollider2D>().bounds.size.y * 0.5f))
                {
                    if (player.GetComponent<Rigidbody2D>().velocity.y <= 0)//玩家不在向上滑行时
                    {
                        GetComponent<BoxCollider2D>().enabled = true;
                    }
                    else
                    {
                        GetComponent<BoxCollider2D>().enabled = false;
                    }

                }
                else
                {
                    GetComponent<BoxCollider2D>().enabled = false;
                }
            }
        }
    }

    /// <summary>
    /// 判断玩家是否进入方块的碰撞体积(状态为true)
    /// </summary>
    /// <param name="collision"></param>
    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Matches by reference to the assigned player object, so other colliding bodies leave
        // isPlayerStay unchanged.
        if (collision.gameObject == player)
        {
            isPlayerStay = true;
        }
    }

    /// <summary>
    /// 判断玩家在与方块接触的时间(状态为true)
    /// </summary>
    /// <param name="collision"></param>
    private void OnCollisionStay2D(Collision2D collision)
    {
        if (collision.gameObject == player)
        {
            isPlayerStay = true;
        }
    }

    /// <summary>
    /// 判断玩家离开方块(状态为false)
    /// </summary>
    /// <param name="collision"></param>
    private void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject == player)
        {
            // Once contact ends, a moving tile under a standing player turns its collider off at
            // the next physics step.
            isPlayerStay = false;
        }
    }

    /// <summary>
    /// 方块回收
    /// </summary>
    public void RecycleTile()
    {
        // Unity cannot start a coroutine on an inactive GameObject, so this must be called while
        // the tile is still active.
        StartCoroutine(IERecycleTile());
    }

    /// <summary>
    /// 踩到流沙方块
    /// </summary>
    public void StepOnQuicksandTile()
    {
        // Only dims the tile; its collider and pool state are left as they are.
        StartCoroutine(IEStepOnQuicksandTile());
    }

    /// <summary>
    /// 回收流沙方块
    /// </summary>
    public void RecycleQuicksandTile()
    {
        StartCoroutine(IERecycleQuicksandTile());
    }

    /// <summary>
    /// 方块回收动画
    /// </summary>
    /// <returns></returns>
    private IEnumerator IERecycleTile()
    {
        Sp.DOFade(0, tileDoFadeTime);
        // Waits as long as the fade, so the pool receives the tile only once it is fully
        // transparent. WaitForSeconds uses scaled time, so a pause with timeScale 0 holds the tile
        // here.
        yield return new WaitForSeconds(tileDoFadeTime);
        // The pool takes the tile here; when it is re-enabled, OnEnable runs Init and fades it
        // back in.
        MonoSingleton<GameManager>.Instance.AddInActiveObjectToPool(gameObject, ObjectType.Tile);
    }

    /// <summary>
    /// 踩到流沙方块动画
    /// </summary>
    /// <returns></returns>
    private IEnumerator IEStepOnQuicksandTile()
    {
        // Fades to half alpha, so a stepped-on quicksand tile stays visible but marked.
        Sp.DOFade(0.5f, quicksandDoFadeTime1);
        yield return new WaitForSeconds(0);
    }

    /// <summary>
    /// 回收流沙方块动画
    /// </summary>
    /// <returns></returns>
    private IEnumerator IERecycleQuicksandTile()
    {
        // Uses the quicksand fade time instead of tileDoFadeTime and then pools the tile the same
        // way as IERecycleTile.
        Sp.DOFade(0, quicksandDoFadeTime2);
        yield return new WaitForSeconds(quicksandDoFadeTime2);
        MonoSingleton<GameManager>.Instance.AddInActiveObjectToPool(gameObject, ObjectType.Tile);
    }
}
