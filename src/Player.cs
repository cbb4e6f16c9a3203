/*
 * Drives the player character of a charge-and-release jumping game. While the game is RUNNING and
 * the character stands on a tile, holding the pointer builds jump power and a skill charge,
 * dragging sideways sets the jump angle, and releasing applies an impulse to the Rigidbody2D.
 * Collision callbacks keep IsOnTile and IsJumping in step with contact. They also tell GameManager
 * which tile is current so it can recycle the previous tile and create the next, and they pick a
 * per-surface jump multiplier from the tile's name. Border, enemy and lava contacts cost HP and
 * move the player to a revive point that is recomputed every frame, or end the game on the last
 * point; Revive restarts play afterwards. Much of the shared state lives in the GameManager
 * singleton, and these callbacks are what keep its CurrentTile, LastCollisionCollider and
 * LastTileType current.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Player : MonoBehaviour
{
    private SpriteRenderer sp;

    public Sprite normal;

    /// <summary>
    /// Effect object switched on when a press starts and off when the jump fires or the character
    /// leaves the tile mid-press.
    /// </summary>
    public GameObject particle;

    /// <summary>
    /// Direction indicator shown while pressing; its z rotation follows jumpingDirection and its
    /// alpha blinks.
    /// </summary>
    public GameObject jumpDir;

    private Rigidbody2D rb;

    private bool isOnTile;

    private bool isJumping;

    private bool isDead;

    /// <summary>
    /// Unit vector for the next jump, recomputed each frame of a held press; it keeps its last
    /// value after release, and Jump reads it.
    /// </summary>
    private Vector2 jumpingDirection;

    /// <summary>
    /// Time.time when the current press began; both the jump strength and the charge ratio are
    /// measured from it.
    /// </summary>
    private float stateTime;

    private float pressingTime;

    /// <summary>
    /// Skill charge in seconds, built up only while pressing and carried across presses; Revive is
    /// what sets it back to zero.
    /// </summary>
    private float skillingTime;

    private bool isPressing;

    private Vector2 startPressingPos;

    private Vector2 pressingPos;

    /// <summary>
    /// Set when a held pointer is outside the screen rectangle, which fires the jump as if the
    /// button were released.
    /// </summary>
    private bool isPressingOutofScreen;

    /// <summary>
    /// Where Hurt teleports the player; Update rewrites it on every running frame to one unit above
    /// the current tile or, for tile types 27 to 29, above the next tile.
    /// </summary>
    private Vector2 revivePos;

    /// <summary>
    /// Index into SkinManager.Instance.Skins that selects the idle, jump and dead sprites.
    /// </summary>
    private int skinIDSelected;

    /// <summary>
    /// Written by the collision callbacks and read every frame to allow charging and to choose
    /// animation frames.
    /// </summary>
    public bool IsOnTile
    {
        get
        {
            return this.isOnTile;
        }
        set
        {
            this.isOnTile = value;
        }
    }

    /// <summary>
    /// Set when leaving a tile and cleared on contact; together with IsOnTile it selects the jump
    /// sprite.
    /// </summary>
    public bool IsJumping
    {
        get
        {
            return this.isJumping;
        }
        set
        {
            this.isJumping = value;
        }
    }

    /// <summary>
    /// Set by Hurt on the last HP point or by lava, cleared by Revive; selects the dead sprite.
    /// </summary>
    public bool IsDead
    {
        get
        {
            return this.isDead;
        }
        set
        {
            this.isDead = value;
        }
    }

    public int SkinIDSelected { get => skinIDSelected; set => skinIDSelected = value; }
    public SpriteRenderer Sp { get => sp; set => sp = value; }
    public float SkillingTime { get => skillingTime; set => skillingTime = value; }
    public int InBlackHole { get => inBlackHole; set => inBlackHole = value; }

    /// <summary>
    /// True until the first Jump; while it is set, a landing records the tile as the starting one
    /// instead of recycling the previous tile.
    /// </summary>
    private bool isFirstTile = true;
    /// <summary>
    /// Per-surface multiplier applied to every jump impulse; OnTileSettings replaces it on landing,
    /// and it stays 1 until a recognised tile name is met.
    /// </summary>
    private float factor3 = 1f;
    private Color jumpDirHintColor = Color.white;
    private Color hintColor = Color.white;
    /// <summary>
    /// Horizontal mirror factor: 1 keeps drag and facing as they are, and -1 flips both. Revive
    /// picks the background track by these two values.
    /// </summary>
    private int inBlackHole = 1;

    // Start is called before the first frame update
    void Start()
    {

        this.Sp = GetComponent<SpriteRenderer>();

        this.rb = GetComponent<Rigidbody2D>();

        // Puts the mass centre at the transform's origin, so any rotation of the body pivots there
        // rather than at a point derived from the colliders.
        this.rb.centerOfMass = Vector2.zero;

    }

    // Update is called once per frame
    void Update()
    {
        // Input, border checks, revive-point updates and animation run only while the game is
        // RUNNING; in other states this logic stops, but the physics body keeps moving.
        if (MonoSingleton<GameManager>.Instance.gameState == GameState.RUNNING)
        {
            /* 按住进行蓄力 */
            if (IsOnTile && !MonoSingleton<GameManager>.Instance.IsNjumping)
            {
                // A press that starts over any UI element is ignored, so tapping a button does not
                // charge a jump; later frames check isPressing to know a valid press is under way.
                if (Input.GetMouseButtonDown(0) && !IsPointerOverGameObject())
                {
                    this.stateTime = Time.time;
                    this.particle.SetActive(true);
                    this.isPressing = true;
                    this.startPressingPos = Camera.main.ScreenToWorldPoint(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
                }

                if (Input.GetMouseButton(0) && !IsPointerOverGameObject())
                {
                    if (this.isPressing)
                    {
                        this.pressingPos = Camera.main.ScreenToWorldPoint(new Vector2(Input.mousePosition.x, Input.mousePosition.y));

                        // The strict comparisons treat a pointer exactly on the screen edge (x of
                        // 0 or Screen.width) as outside, which also forces the release below.
                        if (Input.mousePosition.x < Screen.width && Input.mousePosition.x > 0 && Input.mousePosition.y < Screen.height && Input.mousePosition.y > 0)
                        {
                            isPressingOutofScreen = false;
                        }
                        else
                        {
                            isPressingOutofScreen = true;
                        }

                        // The vertical part is fixed, so only the horizontal drag distance sets
                        // the angle, and the drag length never changes the impulse size. If the
                        // scaled drag equals JumpingFactor_2_Y, the vector is (0.71, 0.71), which
                        // is 45 degrees; no drag gives straight up (0, 1). An InBlackHole of -1
                        // mirrors the x part.
                        this.jumpingDirection = new Vector2((this.pressingPos.x - this.startPressingPos.x) * Consts.JumpingFactor_2 * InBlackHole, Consts.JumpingFactor_2_Y).normalized;
                    }
                }

                // Fires on release or when the pointer has left the screen, but only for a press
                // that began on a tile; releasing after a cancelled press does nothing.
                if ((Input.GetMouseButtonUp(0) && this.isPressing) || (this.isPressingOutofScreen && this.isPressing))
                {
                    // Hold time is capped. With a cap of 1 second, a 2.5-second hold jumps with
                    // the strength of 1 second, while a 0.3-second hold jumps with 0.3.
                    float time = Time.time - this.stateTime;
                    if (time > Consts.MaxJumpingPressTime)
                    {
                        time = Consts.MaxJumpingPressTime;
                    }
                    this.Jump(time);
                    this.particle.SetActive(false);
                    // Clearing both flags stops the same press from jumping again on the next
                    // frame while the pointer is still off-screen.
                    this.isPressing = false;
                    this.isPressingOutofScreen = false;
                }

                /* 跳跃方向指引 */
                if (this.isPressing)
                {
                    // Facing follows the drag direction times InBlackHole; a drag of exactly zero
                    // keeps the previous facing.
                    if (this.pressingPos.x - this.startPressingPos.x > 0)
                    {
                        this.transform.localScale = new Vector2(InBlackHole, 1);
                    }
                    else if (this.pressingPos.x - this.startPressingPos.x < 0)
                    {
                        this.transform.localScale = new Vector2(-1 * InBlackHole, 1);
                    }
                    this.jumpDir.SetActive(true);
                    if (this.jumpingDirection.x != 0)
                    {
                        // Atan of y over x returns -90 to 90 degrees, so a left-leaning direction
                        // such as (-0.71, 0.71) gives -45. The division is guarded because x is
                        // exactly 0 when there is no horizontal drag.
                        this.jumpDir.transform.rotation = Quaternion.Euler(0, 0, Mathf.Atan(this.jumpingDirection.y / this.jumpingDirection.x) * Mathf.Rad2Deg);
                    }
                    else
                    {
                        // For a straight-up direction, the indicator is set to 90 or -90 degrees
                        // by the sign of the current facing.
                        this.jumpDir.transform.rotation = Quaternion.Euler(0, 0, 90 * this.transform.localScale.x);
                    }


                    if (this.jumpDir.activeSelf)
                    {
                        // PingPong takes the alpha from 0 to 1 and back every 0.4 seconds of game
                        // time.
                        this.jumpDirHintColor.a = Mathf.PingPong(5 * Time.time, 1);
                        this.jumpDir.GetComponent<SpriteRenderer>().color = this.jumpDirHintColor;
                    }
                    this.pressingTime = Time.time - this.stateTime;
                    if (this.pressingTime >= Consts.MaxJumpingPressTime)
                    {
                        this.pressingTime = Consts.MaxJumpingPressTime;
                    }
                    // GameManager receives the charge as a 0 to 1 ratio; for example, a 0.5-second
                    // hold against a 1-second cap gives 0.5.
                    MonoSingleton<GameManager>.Instance.Spring = this.pressingTime / Consts.MaxJumpingPressTime;

                    // The skill charge grows by frame time only while a press is held. When it
                    // reaches the cap, it is pinned there and the skill button is enabled; Skill
                    // then receives the 0 to 1 fraction.
                    if (this.SkillingTime < Consts.MaxSkillingPressTime)
                    {
                        this.SkillingTime += Time.deltaTime;
                    }
                    else if (this.SkillingTime >= Consts.MaxSkillingPressTime)
                    {
                        this.SkillingTime = Consts.MaxSkillingPressTime;
                        MonoSingleton<GameManager>.Instance.ui_InGame.skillBtn.SetActive(true);
                    }

                    MonoSingleton<GameManager>.Instance.Skill = this.SkillingTime / Consts.MaxSkillingPressTime;
                }
                else
                {
                    // Hides the indicator whenever no press is active, including after a release
                    // or a cancelled press.
                    this.jumpDir.SetActive(false);
                }
            }

            /* 锁住首次开始的方向 */
            if (!MonoSingleton<GameManager>.Instance.DirLock)
            {
                // Facing is set once from the tile generation direction, and DirLock then stays
                // true, so later frames skip this block.
                if (MonoSingleton<GameManager>.Instance.TileGenerateDir.x > 0)
                {
                    this.transform.localScale = new Vector2(1, 1);
                }
                else
                {
                    this.transform.localScale = new Vector2(-1, 1);
                }

                MonoSingleton<GameManager>.Instance.DirLock = true;
            }

            /* 跳跃不能超出边界 */
            if (this.transform.position.x > MonoSingleton<GameManager>.Instance.RightBorder || this.transform.position.x < MonoSingleton<GameManager>.Instance.LeftBorder)
            {
                this.Hurt();
            }

            /* 获取复活位置 */
            if (MonoSingleton<GameManager>.Instance.CurrentTile.GetComponent<Tile>().tileType >= 27 && MonoSingleton<GameManager>.Instance.CurrentTile.GetComponent<Tile>().tileType <= 29)
            {
                revivePos = MonoSingleton<GameManager>.Instance.NextTile.transform.position + new Vector3(0, 1, 0);
            }
            else
            {
                revivePos = MonoSingleton<GameManager>.Instance.CurrentTile.transform.position + new Vector3(0, 1, 0);
            }


            /* 复活无敌时间 */
            if (MonoSingleton<GameManager>.Instance.reviveCounter > 0)
            {
                this.hintColor.a = Mathf.PingPong(10 * Time.time, 1);
                this.GetComponent<SpriteRenderer>().color = this.hintColor;
                MonoSingleton<GameManager>.Instance.reviveCounter -= Time.deltaTime;
            }
            else
            {
                this.GetComponent<SpriteRenderer>().color = Color.white;
            }

            /* 游戏状态切换动画 */
            
            if (IsOnTile && !IsJumping && !IsDead)
            {
                for (int i = 0; i < 2; i++)
                {
                    this.GetComponent<FrameAnimator>().Frames = new Sprite[2];

                    this.GetComponent<FrameAnimator>().Frames[0] = MonoSingleton<SkinManager>.Instance.Skins[this.SkinIDSelected].characterIdle0;
                    this.GetComponent<FrameAnimator>().Frames[1] = MonoSingleton<SkinManager>.Instance.Skins[this.SkinIDSelected].characterIdle1;
                }
            }
            else if (!IsOnTile && IsJumping && !IsDead)
            {
                this.GetComponent<FrameAnimator>().Frames = new Sprite[1];

                this.GetComponent<FrameAnimator>().Frames[0] = MonoSingleton<SkinManager>.Instance.Skins[this.SkinIDSelected].characterJump;
            }
            else if (IsDead)
            {
                this.GetComponent<FrameAnimator>().Frames = new Sprite[1];

                this.GetComponent<FrameAnimator>().Frames[0] = MonoSingleton<SkinManager>.Instance.Skins[this.SkinIDSelected].characterDead;
            }

        }
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Floor and Enemy triggers cost one HP through Hurt unless GameManager's IsNjumping is
        // set. Lava below skips Hurt entirely.
        if ((collision.tag == "Floor" || collision.tag == "Enemy") && !MonoSingleton<GameManager>.Instance.IsNjumping)
        {
            this.Hurt();
        }
        if (collision.tag == "Lava")
        {
            // Hp is zeroed directly rather than lowered through Hurt, so lava ends the game
            // whatever HP remains.
            MonoSingleton<GameManager>.Instance.Hp = 0;
            this.rb.velocity = new Vector2(0, 0);
            this.IsDead = true;
            MonoSingleton<AudioManager>.Instance.PlayUIAudio(Consts.UIDeath);
            MonoSingleton<GameManager>.Instance.EndGame();
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {

        // Landing on a tile sets the contact flags, adjusts the carried-over velocity by surface
        // and, for a tile not landed on before, updates GameManager's tile bookkeeping. The player
        // is then parented to the current tile.
        if (collision.transform.tag == "Tile")
        {
            this.IsOnTile = true;
            this.IsJumping = false;


            // Types 30 to 32 and 36 to 41 take this branch, and 33 to 35 and 42 to 47 the next
            // one. Both keep some sliding by carrying a scaled horizontal speed into the landing
            // and clearing the vertical part, while every other tile stops the body outright.
            if((collision.collider.GetComponent<Tile>().tileType>=30 && collision.collider.GetComponent<Tile>().tileType <= 32) || (collision.collider.GetComponent<Tile>().tileType >= 36 && collision.collider.GetComponent<Tile>().tileType <= 41))
            {
                // The scaled speed is clamped into the band from MinLandingVelocityX_Snow to
                // MaxLandingVelocityX_Snow. A landing with zero horizontal speed stays still
                // instead of being raised to the minimum.
                if(Mathf.Abs(Consts.JumpingFactor_4_Snow * rb.velocity.x) > Consts.MaxLandingVelocityX_Snow)
                {
                    // normalized.x is the x share of the whole velocity, not just its sign. A
                    // landing at (3, -4) gives 0.6, so the new speed is 0.6 times the maximum.
                    rb.velocity = new Vector2(rb.velocity.normalized.x * Consts.MaxLandingVelocityX_Snow, 0);
                }
                else if(Mathf.Abs(Consts.JumpingFactor_4_Snow * rb.velocity.x) < Consts.MinLandingVelocityX_Snow)
                {
                    if (Mathf.Abs(Consts.JumpingFactor_4_Snow * rb.velocity.x) != 0)
                    {
                        rb.velocity = new Vector2(rb.velocity.normalized.x * Consts.MinLandingVelocityX_Snow, 0);
                    }
                    else if (Mathf.Abs(Consts.JumpingFactor_4_Snow * rb.velocity.x) == 0)
                    {
                        rb.velocity = new Vector2(0, 0);
                    }
                }
                else
                {
                    // Inside the band, the scaled speed is used as it is; for example, a factor of
                    // 0.5 turns 4 into 2.
                    rb.velocity = new Vector2(Consts.JumpingFactor_4_Snow * rb.velocity.x, 0);
                }
            }
            else if ((collision.collider.GetComponent<Tile>().tileType >= 33 && collision.collider.GetComponent<Tile>().tileType <= 35) || (collision.collider.GetComponent<Tile>().tileType >= 42 && collision.collider.GetComponent<Tile>().tileType <= 47))
            {
                // Same clamping as the snow branch, using the ice factor and the ice limits.
                if (Mathf.Abs(Consts.JumpingFactor_4_Ice * rb.velocity.x) > Consts.MaxLandingVelocityX_Ice)
                {
                    rb.velocity = new Vector2(rb.velocity.normalized.x * Consts.MaxLandingVelocityX_Ice, 0);
                }
                else if (Mathf.Abs(Consts.JumpingFactor_4_Ice * rb.velocity.x) < Consts.MinLandingVelocityX_Ice)
                {
                    if (Mathf.Abs(Consts.JumpingFactor_4_Ice * rb.velocity.x) != 0)
                    {
                        rb.velocity = new Vector2(rb.velocity.normalized.x * Consts.MinLandingVelocityX_Ice, 0);
                    }
                    else if (Mathf.Abs(Consts.JumpingFactor_4_Ice * rb.velocity.x) == 0)
                    {
                        rb.velocity = new Vector2(0, 0);
                    }
                }
                else
                {
                    rb.velocity = new Vector2(Consts.JumpingFactor_4_Ice * rb.velocity.x, 0);
                }
            }
            else
            {
                rb.velocity = new Vector2(0, 0);
            }

            // Comparing with LastCollisionCollider makes the tile bookkeeping run once per new
            // tile. Re-landing on the same tile only resets velocity and parenting.
            if (collision.collider != MonoSingleton<GameManager>.Instance.LastCollisionCollider)
            {
                /* 判断是否为第一个砖块 */
                if (!isFirstTile)
                {
                    // LastTileType here is the type of the tile just left, written by
                    // OnCollisionExit2D. Types 27 to 29 are skipped because the exit handler has
                    // already passed them to RecycleQuicksandTile.
                    if (MonoSingleton<GameManager>.Instance.LastTileType >= 27 && MonoSingleton<GameManager>.Instance.LastTileType <= 29)
                    {

                    }
                    else
                    {
                        // The previous tile is recycled before LastCollisionCollider is
                        // overwritten, since that field is the only reference to it here.
                        MonoSingleton<GameManager>.Instance.LastCollisionCollider.GetComponent<Tile>().RecycleTile();
                    }
                    

                    MonoSingleton<GameManager>.Instance.LastCollisionCollider = collision.collider;
                    MonoSingleton<GameManager>.Instance.CurrentTile = collision.gameObject;

                    // CreateTile is called after CurrentTile has been updated, so it runs with the
                    // newly landed tile in place.
                    MonoSingleton<GameManager>.Instance.CreateTile();

                    this.OnTileSettings(collision);

                    // A type 27 to 29 tile gets StepOnQuicksandTile after the surface factor is
                    // chosen.
                    if (collision.collider.GetComponent<Tile>().tileType >= 27 && collision.collider.GetComponent<Tile>().tileType <= 29)
                    {
                        collision.collider.GetComponent<Tile>().StepOnQuicksandTile();
                    }
                }
                else
                {
                    MonoSingleton<GameManager>.Instance.LastCollisionCollider = collision.collider;
                    // No exit has happened yet for the starting tile, so LastTileType is seeded
                    // from the tile itself.
                    MonoSingleton<GameManager>.Instance.LastTileType = collision.collider.GetComponent<Tile>().tileType;
                    MonoSingleton<GameManager>.Instance.CurrentTile = collision.gameObject;

                    this.OnTileSettings(collision);

                    MonoSingleton<GameManager>.Instance.ui_Tips.SetLevelText("Level " + MonoSingleton<GameManager>.Instance.Level.ToString());

                    // The frame animator is enabled at the first landing, together with the level
                    // text and the starting height.
                    this.GetComponent<FrameAnimator>().enabled = true;

                    MonoSingleton<GameManager>.Instance.PlayerInitHeight = this.transform.position.y;
                }
                

            }

            // As a child of the current tile, the player moves along with it; OnCollisionExit2D
            // clears the parent again.
            this.transform.parent = MonoSingleton<GameManager>.Instance.CurrentTile.transform;
        }
        if (collision.transform.tag == "Platform")
        {
            // Touching a Platform-tagged collider costs HP in the same way as crossing a border.
            this.Hurt();
        }
    }

    private void OnCollisionStay2D(Collision2D collision)
    {
        // If the player touches two tiles and leaves one, the exit clears IsOnTile; this stay
        // callback from the remaining tile sets it back on the next physics step.
        if (collision.transform.tag == "Tile")
        {
            this.IsOnTile = true;
            this.IsJumping = false;
        }
    }

    private void OnCollisionExit2D(Collision2D collision)
    {

        if (collision.transform.tag == "Tile")
        {
            this.IsOnTile = false;
            this.IsJumping = true;

            this.transform.parent = null;

            // LastTileType is recorded on leaving, and the next landing reads it to decide whether
            // the previous tile still needs recycling.
            MonoSingleton<GameManager>.Instance.LastTileType = collision.collider.GetComponent<Tile>().tileType;

            /* 如果是流沙块，则离去后消失 */
            if (collision.collider.GetComponent<Tile>().tileType >= 27 && collision.collider.GetComponent<Tile>().tileType <= 29)
            {
                Debug.Log("流沙消失");
                collision.collider.GetComponent<Tile>().RecycleQuicksandTile();
            }

            // A charge still held when the player slides or is knocked off the tile is cancelled
            // without jumping, because the release check in Update runs only while IsOnTile is
            // true.
            if (this.isPressing)
            {
                this.particle.SetActive(false);
                this.jumpDir.SetActive(false);
                this.isPressing = false;
            }

        }
    }

    /// <summary>
    /// The impulse grows linearly with the capped press time, JumpingFactor_1 and factor3, along
    /// the unit jumpingDirection; a press of 0.5 with JumpingFactor_1 of 10 and factor3 of 1 gives
    /// an impulse of 5. Nothing happens once the game is over. The first jump clears isFirstTile,
    /// so later landings recycle tiles.
    /// </summary>
    public void Jump(float pressTime)
    {
        if (MonoSingleton<GameManager>.Instance.gameState == GameState.GAMEOVER)
        {
            return;
        }
        this.rb.AddForce(jumpingDirection * pressTime * Consts.JumpingFactor_1 * factor3, ForceMode2D.Impulse);
        MonoSingleton<AudioManager>.Instance.PlayUIAudio(Consts.UIJump);

        if (isFirstTile)
        {
            isFirstTile = false;
        }
    }

    /// <summary>
    /// Chooses factor3 from the collided tile GameObject's name, not from its tileType. Names 0 to
    /// 47 map to grass, sand, rock, snow or ice factors; any other name leaves factor3 at its
    /// previous value. Names 3 to 8 and 27 to 35 also show a tip, guarded by one GameManager flag
    /// per kind, so each tip appears once while its flag stays set.
    /// </summary>
    private void OnTileSettings(Collision2D collision)
    {
        switch (collision.transform.name)
        {
            // Names 0 to 2, 9 to 12 and 21 to 22 all use the grass factor and show no tip.
            case "0":
                factor3 = Consts.JumpingFactor_3_Grass;
                break;
            case "1":
                factor3 = Consts.JumpingFactor_3_Grass;
                break;
            case "2":
                factor3 = Consts.JumpingFactor_3_Grass;
                break;
            case "3":
                factor3 = Consts.JumpingFactor_3_Sand;
                // The flag is checked before it is set, so only the first of names 3 to 5 shows
                // the sand tip; names 13 to 16 and 23 to 24 use the sand factor silently.
                if (!MonoSingleton<GameManager>.Instance.tipsSandTile)
                {
                    MonoSingleton<GameManager>.Instance.ui_Tips.SetTipsText(Consts.TIPSSandTile);
                    MonoSingleton<GameManager>.Instance.tipsSandTile = true;
                }
                break;
            case "4":
                factor3 = Consts.JumpingFactor_3_Sand;
                if (!MonoSingleton<GameManager>.Instance.tipsSandTile)
                {
                    MonoSingleton<GameManager>.Instance.ui_Tips.SetTipsText(Consts.TIPSSandTile);
                    MonoSingleton<GameManager>.Instance.tipsSandTile = true;
                }
                break;
            case "5":
                factor3 = Consts.JumpingFactor_3_Sand;
                if (!MonoSingleton<GameManager>.Instance.tipsSandTile)
                {
                    MonoSingleton<GameManager>.Instance.ui_Tips.SetTipsText(Consts.TIPSSandTile);
                    MonoSingleton<GameManager>.Instance.tipsSandTile = true;
                }
                break;
            case "6":
                // Names 6 to 8 show the rock tip once, while 17 to 20 and 25 to 26 use the rock
                // factor silently.
                factor3 = Consts.JumpingFactor_3_Rock;
                if (!MonoSingleton<GameManager>.Instance.tipsRockTile)
                {
                    MonoSingleton<GameManager>.Instance.ui_Tips.SetTipsText(Consts.TIPSRockTile);
                    MonoSingleton<GameManager>.Instance.tipsRockTile = true;
                }
                break;
            case "7":
                factor3 = Consts.JumpingFactor_3_Rock;
                if (!MonoSingleton<GameManager>.Instance.tipsRockTile)
                {
                    MonoSingleton<GameManager>.Instance.ui_Tips.SetTipsText(Consts.TIPSRockTile);
                    MonoSingleton<GameManager>.Instance.tipsRockTile = true;
                }
                break;
            case "8":
                factor3 = Consts.JumpingFactor_3_Rock;
                if (!MonoSingleton<GameManager>.Instance.tipsRockTile)
                {
                    MonoSingleton<GameManager>.Instance.ui_Tips.SetTipsText(Consts.TIPSRockTile);
                    MonoSingleton<GameManager>.Instance.tipsRockTile = true;
                }
                break;
            case "9":
                factor3 = Consts.JumpingFactor_3_Grass;
                break;
            case "10":
                factor3 = Consts.JumpingFactor_3_Grass;
                break;
            case "11":
                factor3 = Consts.JumpingFactor_3_Grass;
                break;
            case "12":
                factor3 = Consts.JumpingFactor_3_Grass;
                break;
            case "13":
                factor3 = Consts.JumpingFactor_3_Sand;
                break;
            case "14":
                factor3 = Consts.JumpingFactor_3_Sand;
                break;
            case "15":
                factor3 = Consts.JumpingFactor_3_Sand;
                break;
            case "16":
                factor3 = Consts.JumpingFactor_3_Sand;
                break;
            case "17":
                factor3 = Consts.JumpingFactor_3_Rock;
                break;
            case "18":
                factor3 = Consts.JumpingFactor_3_Rock;
                break;
            case "19":
                factor3 = Consts.JumpingFactor_3_Rock;
                break;
            case "20":
                factor3 = Consts.JumpingFactor_3_Rock;
                break;
            case "21":
                factor3 = Consts.JumpingFactor_3_Grass;
                break;
            case "22":
                factor3 = Consts.JumpingFactor_3_Grass;
                break;
            case "23":
                factor3 = Consts.JumpingFactor_3_Sand;
                break;
            case "24":
                factor3 = Consts.JumpingFactor_3_Sand;
                break;
            case "25":
                factor3 = Consts.JumpingFactor_3_Rock;
                break;
            case "26":
                factor3 = Consts.JumpingFactor_3_Rock;
                break;
            case "27":
                // Names 27 to 29 use the sand factor but have their own tip flag, separate from
                // the one for names 3 to 5.
                factor3 = Consts.JumpingFactor_3_Sand;
                if (!MonoSingleton<GameManager>.Instance.tipsQuicksandTile)
                {
                    MonoSingleton<GameManager>.Instance.ui_Tips.SetTipsText(Consts.TIPSQuicksandTile);
                    MonoSingleton<GameManager>.Instance.tipsQuicksandTile = true;
                }
                break;
            case "28":
                factor3 = Consts.JumpingFactor_3_Sand;
                if (!MonoSingleton<GameManager>.Instance.tipsQuicksandTile)
                {
                    MonoSingleton<GameManager>.Instance.ui_Tips.SetTipsText(Consts.TIPSQuicksandTile);
                    MonoSingleton<GameManager>.Instance.tipsQuicksandTile = true;
                }
                break;
            case "29":
                factor3 = Consts.JumpingFactor_3_Sand;
                if (!MonoSingleton<GameManager>.Instance.tipsQuicksandTile)
                {
                    MonoSingleton<GameManager>.Instance.ui_Tips.SetTipsText(Consts.TIPSQuicksandTile);
                    MonoSingleton<GameManager>.Instance.tipsQuicksandTile = true;
                }
                break;
            case "30":
                factor3 = Consts.JumpingFactor_3_Snow;
                if (!MonoSingleton<GameManager>.Instance.tipsSnowTile)
                {
                    MonoSingleton<GameManager>.Instance.ui_Tips.SetTipsText(Consts.TIPSSnowTile);
                    MonoSingleton<GameManager>.Instance.tipsSnowTile = true;
                }
                break;
            case "31":
                factor3 = Consts.JumpingFactor_3_Snow;
                if (!MonoSingleton<GameManager>.Instance.tipsSnowTile)
                {
                    MonoSingleton<GameManager>.Instance.ui_Tips.SetTipsText(Consts.TIPSSnowTile);
                    MonoSingleton<GameManager>.Instance.tipsSnowTile = true;
                }
                break;
            case "32":
                factor3 = Consts.JumpingFactor_3_Snow;
                if (!MonoSingleton<GameManager>.Instance.tipsSnowTile)
                {
                    MonoSingleton<GameManager>.Instance.ui_Tips.SetTipsText(Consts.TIPSSnowTile);
                    MonoSingleton<GameManager>.Instance.tipsSnowTile = true;
                }
                break;
            case "33":
                factor3 = Consts.JumpingFactor_3_Ice;
                if (!MonoSingleton<GameManager>.Instance.tipsIceTile)
                {
                    MonoSingleton<GameManager>.Instance.ui_Tips.SetTipsText(Consts.TIPSIceTile);
                    MonoSingleton<GameManager>.Instance.tipsIceTile = true;
                }
                break;
            case "34":
                factor3 = Consts.JumpingFactor_3_Ice;
                if (!MonoSingleton<GameManager>.Instance.tipsIceTile)
                {
                    MonoSingleton<GameManager>.Instance.ui_Tips.SetTipsText(Consts.TIPSIceTile);
                    MonoSingleton<GameManager>.Instance.tipsIceTile = true;
                }
                break;
            case "35":
                factor3 = Consts.JumpingFactor_3_Ice;
                if (!MonoSingleton<GameManager>.Instance.tipsIceTile)
                {
                    MonoSingleton<GameManager>.Instance.ui_Tips.SetTipsText(Consts.TIPSIceTile);
                    MonoSingleton<GameManager>.Instance.tipsIceTile = true;
                }
                break;
            // Names 36 to 47 reuse the snow and ice factors without tips, matching the types that
            // share the sliding landing branches.
            case "36":
                factor3 = Consts.JumpingFactor_3_Snow;
                break;
            case "37":
                factor3 = Consts.JumpingFactor_3_Snow;
                break;
            case "38":
                factor3 = Consts.JumpingFactor_3_Snow;
                break;
            case "39":
                factor3 = Consts.JumpingFactor_3_Snow;
                break;
            case "40":
                factor3 = Consts.JumpingFactor_3_Snow;
                break;
            case "41":
                factor3 = Consts.JumpingFactor_3_Snow;
                break;
            case "42":
                factor3 = Consts.JumpingFactor_3_Ice;
                break;
            case "43":
                factor3 = Consts.JumpingFactor_3_Ice;
                break;
            case "44":
                factor3 = Consts.JumpingFactor_3_Ice;
                break;
            case "45":
                factor3 = Consts.JumpingFactor_3_Ice;
                break;
            case "46":
                factor3 = Consts.JumpingFactor_3_Ice;
                break;
            case "47":
                factor3 = Consts.JumpingFactor_3_Ice;
                break;
            default:
                break;
        }
    }

    public void Hurt()
    {
        // Hp above 1 loses one point, hides GameManager's floor object, stops motion and teleports
        // to revivePos. Otherwise Hp is lowered once more, the player is marked dead and EndGame
        // runs. Hp 2 becomes 1 with a teleport, and Hp 1 becomes 0 with EndGame.
        if (MonoSingleton<GameManager>.Instance.Hp > 1)
        {
            MonoSingleton<GameManager>.Instance.Hp--;
            MonoSingleton<AudioManager>.Instance.PlayUIAudio(Consts.UIDie);
            MonoSingleton<GameManager>.Instance.floor.SetActive(false);
            this.rb.velocity = new Vector2(0, 0);
            this.transform.position = revivePos;
        }
        else
        {
            MonoSingleton<GameManager>.Instance.Hp--;
            this.rb.velocity = new Vector2(0, 0);
            this.IsDead = true;
            MonoSingleton<AudioManager>.Instance.PlayUIAudio(Consts.UIDeath);
            MonoSingleton<GameManager>.Instance.EndGame();
        }
    }

    public void Revive()
    {
        // Restarts play in place: HP goes back to 3, the revive count rises and the player is
        // placed one unit above CurrentTile. That is not revivePos, so for types 27 to 29 it is
        // the current tile rather than the next one. The in-game panel and both score displays are
        // refreshed, and the skill charge is emptied.
        MonoSingleton<GameManager>.Instance.ReviveTimes++;
        MonoSingleton<GameManager>.Instance.Hp = 3;
        this.rb.velocity = new Vector2(0, 0);
        MonoSingleton<GameManager>.Instance.floor.SetActive(false);
        MonoSingleton<GameManager>.Instance.Die = true;
        this.transform.position = MonoSingleton<GameManager>.Instance.CurrentTile.transform.position + new Vector3(0, 1, 0);
        this.IsDead = false;
        MonoSingleton<AudioManager>.Instance.bgAudio.pitch = 1;

        MonoSingleton<UIManager>.Instance.OpenPanel((int)PanelType.InGame, true);
        MonoSingleton<GameManager>.Instance.ui_InGame.UpdateScore(MonoSingleton<GameManager>.Instance.Score);
        MonoSingleton<GameManager>.Instance.ui_Pause.UpdateScore(MonoSingleton<GameManager>.Instance.Score);

        this.SkillingTime = 0;

        // PlayGame runs before the music is chosen; an InBlackHole other than 1 or -1 starts no
        // track here.
        MonoSingleton<GameManager>.Instance.PlayGame();

        if(InBlackHole == 1)
        {
            MonoSingleton<AudioManager>.Instance.PlayBGMusic(Consts.BGInGame, true);
        }
        else if(InBlackHole == -1)
        {
            MonoSingleton<AudioManager>.Instance.PlayBGMusic(Consts.BGInGame_BlackHole, true);
        }
    }

    public void ResetPos()
    {
        // Places the player one unit above CurrentTile and applies GameManager's gravity scale;
        // unlike Revive, it leaves velocity, HP and the state flags unchanged.
        this.transform.position = MonoSingleton<GameManager>.Instance.CurrentTile.transform.position + new Vector3(0, 1, 0);
        this.GetComponent<Rigidbody2D>().gravityScale = MonoSingleton<GameManager>.Instance.PlayerGravityScale;
    }

    /* 判断触摸屏幕位置是否含有UI (事件穿透检测) */
    public static bool IsPointerOverGameObject()
    {
        //创建一个点击事件
        PointerEventData eventData = new PointerEventData(EventSystem.current);
        // Builds a pointer event at the current mouse position and raycasts it through every
        // raycaster known to the current EventSystem. EventSystem.current is used without a check,
        // so an active EventSystem is required.
        eventData.pressPosition = Input.mousePosition;
        eventData.position = Input.mousePosition;

        //向点击处发射射线
        List<RaycastResult> list = new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventData, list);

        // Any hit at all counts as being over UI; the hits themselves are not examined, and an
        // empty list means the press is free to charge a jump.
        return list.Count > 0;
    }
}
