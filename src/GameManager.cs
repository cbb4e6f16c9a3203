/*
 * Runs one climbing session. It places platforms, coins, items, enemies and black holes above the
 * player, reusing objects from queues filled once at start. It turns the player's climbed height
 * into score and difficulty levels, carries out item effects, and saves settings, coins and a
 * ten-place leaderboard in PlayerPrefs. Start measures the screen borders, fills the pools and
 * places two platforms; after that, each CreateTile call may raise the level, picks a weighted
 * platform type and position, then rolls for extras around the new platform. Item-effect
 * coroutines share counters, so overlapping uses restore the earlier state only when the last one
 * ends.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameManager : MonoSingleton<GameManager>
{
    /// <summary>
    /// These five prefabs are cloned only by the pool generators, which run once from Start; during
    /// play the same clones are handed out and returned.
    /// </summary>
    public GameObject tilePrefab;
    public GameObject itemPrefab;
    public GameObject coinPrefab;
    public GameObject enemyPrefab;
    public GameObject blackHolePrefab;

    /// <summary>
    /// CreateTile places nothing and EndGame does nothing once this is GAMEOVER. PlayGame is the
    /// method in this class that sets it to RUNNING.
    /// </summary>
    public GameState gameState;

    public GameObject floor;

    /// <summary>
    /// Holds the 48 platform weights, the platform step range, and the coin, item, enemy and black
    /// hole chances. SetDifficulty and the item coroutines overwrite these values during play, so
    /// after the first levels they no longer match what was configured.
    /// </summary>
    public GameSettings Advance;

    //生成物体对象池物体的父对象
    public Transform parent;
    /// <summary>
    /// Besides Player, this object must carry a Rigidbody2D, a BoxCollider2D and a SpriteRenderer.
    /// Start, IENJump and SelectSkin all read these components.
    /// </summary>
    public GameObject player;

    /// <summary>
    /// The setters of Coin, Score, Height, Spring, Skill and Hp call into these panels. All of them
    /// must be assigned before any of those properties is written, including the first CreateTile
    /// calls made from Start.
    /// </summary>
    public UI_InGame ui_InGame;
    public UI_Pause ui_Pause;
    public UI_Tips ui_Tips;
    public UI_Scores ui_Scores;
    public UI_Settings ui_Setttings;

    //游戏积分
    int coin;
    // Coins of this run already added to the saved total, so a game over after a revive adds
    // only the coins collected since.
    int savedCoin;
    int score;
    //玩家当前高度
    float height;
    //玩家高度对应的分数
    float heightScore;
    /// <summary>
    /// Height at which the current difficulty level began. SetDifficulty raises the level once
    /// Height is at least 100 above this value.
    /// </summary>
    float tempH;
    //玩家初始高度
    float playerInitHeight;
    /// <summary>
    /// Whole units of height already turned into score. Update starts its loop from this value so
    /// that each unit scores only once.
    /// </summary>
    int tempHeight;
    //玩家复活次数
    int hp = 3;
    //游戏难度等级
    int level = 1;
    //复活时间
    public float reviveCounter;
    int reviveTimes;
    //是否死亡
    bool die;
    //是否在黑洞
    bool inBlackHole;
    //弹簧技能进度条，起始值为1
    float spring;
    //技能进度条，起始值为1
    float skill;
    //技能类型，Luke、Percy、Jack、Cheny
    int skillType;
    //玩家重力大小
    float playerGravityScale;
    //获得金币的生成倍率
    int generationRatio_coin = 1;
    // Double-coins effects still running; the ratio goes back to 1 when the last one ends.
    int doubleCoinsCount;
    // Luck boosts still running, and the item chance from before the first of them.
    int lukUpCount;
    float itemProbabilityBeforeLukUp;
    //技能使用时玩家是否正在连跳
    bool isNjumping;


    //两边边界
    float leftBorder,rightBorder;
    //挖坑系数之和
    float totalSum;
    //当前平台 y 坐标
    float currentY;
    //当前平台 x 坐标
    float currentX;
    /// <summary>
    /// Position of the platform GenerateTile placed last. The coin and item spawners place their
    /// objects relative to it, so within CreateTile they must run after GenerateTile.
    /// </summary>
    Vector2 currentTilePos;

    /// <summary>
    /// Platform already in the scene when the run begins. Start makes it CurrentTile and takes its
    /// collider as the first LastCollisionCollider.
    /// </summary>
    public GameObject tile;
    GameObject currentTile;
    /// <summary>
    /// GenerateTile sets this to each platform it places. Every skill jump in IENJump is aimed at
    /// it.
    /// </summary>
    GameObject nextTile;
    Collider2D lastCollisionCollider;

    //地块前后两块的坑类型不能一样
    int lastTileType;
    // 地块生成方向
    Vector2 tileGenerateDir = new Vector2(1,1);
    //代表是不能改变方向还是可以改变
    bool dirLock;

    #region 游戏引导
    //玩家看到的提示表
    [HideInInspector]
    public bool tipsSandTile;
    [HideInInspector]
    public bool tipsRockTile;
    [HideInInspector]
    public bool tipsQuicksandTile;
    [HideInInspector]
    public bool tipsSnowTile;
    [HideInInspector]
    public bool tipsIceTile;
    [HideInInspector]
    public bool tipsHealDrug;
    [HideInInspector]
    public bool tipsNJump_3;
    [HideInInspector]
    public bool tipsNJump_5;
    [HideInInspector]
    public bool tipsNJump_10;
    [HideInInspector]
    public bool tipsEnemy;
    [HideInInspector]
    public bool tipsBlackHole;
    #endregion
    
    /// <summary>
    /// GetItem rebuilds this list from the UI on every call, so it matches the item slots only
    /// while that call runs.
    /// </summary>
    [HideInInspector]
    public List<GameObject> items;
 
    /// <summary>
    /// Index 0 is shown in the normal world and index 1 inside the black hole, so at least two
    /// sprites are needed.
    /// </summary>
    public Sprite[] BGs;
    public GameObject background;

    ///************ N Jumping相关变量*************/
    float Velocity0_X;
    float Velocity0_Y;            
    Vector3 startJumpingPos;      
    Vector3 endJumpingPos;    
    /// <summary>
    /// Downward acceleration for the skill arc. IENJump computes it again for each jump so that the
    /// arc reaches its top just as NJumpingTime runs out.
    /// </summary>
    public float g;                                
    Vector3 Velocity;              
    /// <summary>
    /// Seconds elapsed in the current skill jump. IENJump sets it to 0 and FixedUpdate adds to it.
    /// </summary>
    float dTime;                   
    /// <summary>
    /// Length, in seconds, of the rising part of each skill jump.
    /// </summary>
    float NJumpingTime = 0.35f;    
    /// <summary>
    /// True only during the rising part of a single skill jump, while FixedUpdate moves the player
    /// directly. IsNjumping stays true across the whole series of jumps.
    /// </summary>
    bool isNjumping_n; 
    //是否打开音乐
    bool isMusicOn = true;
    //是否打开音效
    bool isSoundEffectsOn = true;

    /// <summary>
    /// Start fills these queues and AddInActiveObjectToPool refills them. GetInactiveObject takes
    /// from the front, so objects come back into use in the order they were returned.
    /// </summary>
    public Queue<GameObject> tilePool = new Queue<GameObject>();
    public Queue<GameObject> itemPool = new Queue<GameObject>();
    public Queue<GameObject> coinPool = new Queue<GameObject>();
    public Queue<GameObject> enemyPool = new Queue<GameObject>();
    public Queue<GameObject> blackHolePool = new Queue<GameObject>();


    /// <summary>
    /// Writing this property also refreshes the coin counters on both the in-game and pause panels.
    /// Writing the coin field directly, as EndGame reads it, does not.
    /// </summary>
    public int Coin
    {
        get { return coin; }
        set { 
            coin = value;
            ui_InGame.UpdateCoin(value);
            ui_Pause.UpdateCoin(value);
        }
    }
    public int Score
    {
        get { return score; }
        set
        {
            score = value;
            ui_InGame.UpdateScore(value);
            ui_Pause.UpdateScore(value);
        }
    }
    /// <summary>
    /// Update writes this every frame. Only the in-game panel shows it, unlike Score and Coin.
    /// </summary>
    public float Height
    {
        get { return height; }
        set
        {
            height = value;
            ui_InGame.UpdateHeight(value);
        }
    }
    /// <summary>
    /// Baseline for Height: Update measures the player's y position relative to this value.
    /// </summary>
    public float PlayerInitHeight
    {
        get { return playerInitHeight; }
        set
        {
            playerInitHeight = value;
        }
    }
    /// <summary>
    /// Start reads this from the player's Rigidbody2D before any skill jump runs. IENJump sets the
    /// body's gravity to 0 during each rise and then restores this value.
    /// </summary>
    public float PlayerGravityScale
    {
        get { return playerGravityScale; }
        set
        {
            playerGravityScale = value;
        }
    }
    /// <summary>
    /// Starts at 1. In this class only SetDifficulty changes it, and only upward.
    /// </summary>
    public int Level {
        get { return level; }
        set
        {
            level = value;
        }
    }
    /// <summary>
    /// Writing this property also moves the spring bar on the in-game panel. The Skill property
    /// does the same for the skill bar.
    /// </summary>
    public float Spring {
        get { return spring; }
        set
        {
            spring = value;
            ui_InGame.UpdateSpringFG(value);
        }
    }
    public float Skill
    {
        get { return skill; }
        set
        { 
            skill = value;
            ui_InGame.UpdateSkillFG(value);
        }
    }
    /// <summary>
    /// Set by SelectSkin from the character name: 0 is Luke, 1 Percy, 2 Jack and 3 Cheny.
    /// </summary>
    public int SkillType
    {
        get { return skillType; }
        set { skillType = value; }
    }

    /// <summary>
    /// A loss that leaves at least 1 point sets Die, which restarts the revive countdown. A gain,
    /// such as from Heal, never sets it. A drop to 0 or below does not set Die here either.
    /// </summary>
    public int Hp
    {
        get { return hp; }
        set
        {
            int oldHp = hp;
            hp = value;
            ui_InGame.UpdateHP(value);
            ui_Pause.UpdateHP(value);
            //第一次从上价值减少，触发玩家死亡
            if (value > 0 && hp < oldHp)
            {
                Die = true;
            }       
        }
    }
    public int ReviveTimes { 
        get { return reviveTimes; }
        set
        {
            reviveTimes = value;
        }
    }

    /// <summary>
    /// Only the x component is read in this class. GenerateTile shifts platforms sideways by its
    /// sign, and NJump faces the player by it.
    /// </summary>
    public Vector2 TileGenerateDir
    {
        get { return tileGenerateDir; }
        set { tileGenerateDir = value; }
    }
    /// <summary>
    /// RandomDirection clears this each time it picks a side; nothing in this class sets it to
    /// true.
    /// </summary>
    public bool DirLock{
        get { return dirLock; }
        set { dirLock = value; }
    }
    public GameObject CurrentTile{
        get { return currentTile; }
        set { currentTile = value; }
    }
    public GameObject NextTile
    {
        get { return nextTile; }
        set { nextTile = value; }
    }
    public Collider2D LastCollisionCollider
    {
        get { return lastCollisionCollider; }
        set { lastCollisionCollider = value; }
    }
    public int LastTileType
    {
        get { return lastTileType; }
        set { lastTileType = value; }
    }
    /// <summary>
    /// Start fills in both borders from the camera view. GenerateTile keeps each sideways step at
    /// least 2 units inside them.
    /// </summary>
    public float LeftBorder
    {
        get { return leftBorder; }
        set { leftBorder = value; }
    }
    public float RightBorder
    {
        get { return rightBorder; }
        set { rightBorder = value; }
    }
    //是否死亡
    public bool Die
    {
        get { return die; }
        set
        {
            // Every assignment of true resets reviveCounter to 2, even when Die was already true.
            die = value;
            if (value == true)
            {
                reviveCounter = 2f;
            }
        }
    }
    //是否在黑洞
    public bool InBlackHole
    {
        get { return inBlackHole; }
        set
        {
            // IEOpenBlackHole sets this to true on each use. Which world the player is in follows
            // Player.InBlackHole, which toggles between 1 and -1.
            inBlackHole = value;
        }
    }
    //玩家是否正在技能连跳
    public bool IsNjumping
    {
        get { return isNjumping; }
        set { isNjumping = value; }
    }
    public bool IsNjumping_n
    {
        get { return isNjumping_n; }
        set { isNjumping_n = value; }
    }
    /// <summary>
    /// InitSettings loads this flag and SaveSettings writes it back. It stays true when no saved
    /// value exists; IsSoundEffectsOn works the same way.
    /// </summary>
    public bool IsMusicOn
    {
        get { return isMusicOn; }
        set { isMusicOn = value; }
    }
    public bool IsSoundEffectsOn
    {
        get { return isSoundEffectsOn; }
        set { isSoundEffectsOn = value; }
    }
    // Start is called before the first frame update
    void Start()
    {
        
        //计算屏幕边界
        Vector3 screenBorder = Camera.main.ViewportToWorldPoint(new Vector3(1, 1, Mathf.Abs(-Camera.main.transform.position.z)));


        // Viewport point (1,1) at the camera's distance is the top-right corner of the view in
        // world space. Mirroring its x for the left border makes the two borders symmetric about x
        // = 0.
        LeftBorder = -screenBorder.x;
        RightBorder = screenBorder.x;

        // Starting at the initial platform height makes the first GenerateTile call take its
        // small-offset branch.
        currentY = Consts.InitialTileHeight;
        CurrentTile = tile;
        LastCollisionCollider = CurrentTile.GetComponent<Collider2D>();
        // Read here, before any skill jump can set the body's gravity to 0.
        PlayerGravityScale = player.GetComponent<Rigidbody2D>().gravityScale;

        // GenerateTile also recomputes this total, so this first call only sets totalSum before
        // generation starts.
        GetAllWeight();
        // The pools must be filled before the loop below, because CreateTile takes its objects
        // from them.
        GenerateTilePool();
        GenerateItemPool();
        GenerateCoinPool();
        GenerateEnemyPool();
        GenerateBlackHolePool();

        // Places two platforms ahead. The first sits 0.01 above the initial height; the second is
        // a random step above that.
        for (int i = 0; i < 2; i++)
        {
            CreateTile();
        }

        // Sets the sprite, SkinIDSelected and SkillType from the saved choice before play starts.
        SelectSkin();

        //初始化设置
        InitSettings();
    }

    // Update is called once per frame
    void Update()
    {
        // Rounds to two decimals. For example, a player at y 5.237 with an initial height of 1
        // gives 423.7, which rounds to 424, so Height is 4.24.
        Height = Mathf.Round((player.transform.position.y - PlayerInitHeight) * 100) / 100;
        // Fires once the player is at least one full unit above heightScore. For example, with
        // tempHeight 0 and Height 3.4, the loop runs 3 times, heightScore and Score both gain 3,
        // and tempHeight becomes 3. Height 3.6 then fails the test, while 4.0 adds one more.
        // Falling and climbing back adds nothing until the player passes the best unit reached.
        if (((heightScore) <= Height - 1))
        {
            for (int i = tempHeight; i < Mathf.Floor(Height); i++)
            {
                heightScore += 1;
                Score += 1;
            }
            tempHeight = (int)Mathf.Floor(Height);
        }
    }
    private void FixedUpdate()
    {

        if (isNjumping_n)
        {
            // A ballistic step: x speed stays constant and y speed is V0y minus g times elapsed
            // time. dTime is advanced before it is used, and the position is moved by speed times
            // the physics step.
            Velocity = new Vector3(Velocity0_X, Velocity0_Y - g * (dTime += Time.fixedDeltaTime), 0);
            player.transform.position += Velocity * Time.fixedDeltaTime;
        }
    }
    //开始游戏
    public void PlayGame()
    {
        // The player object is enabled only here, so no jump or collision happens before this
        // call.
        player.SetActive(true);
        gameState = GameState.RUNNING;
    }

    #region 初始化设置
    private void InitSettings() {
        //获取数据进行初始化
        if (PlayerPrefs.HasKey("IsMusicOn"))
        {
            // When the key exists, a stored 1 means on and any other value means off.
            if (PlayerPrefs.GetInt("IsMusicOn", 1) == 1)
            {
                IsMusicOn = true;
            }
            else
            {
                IsMusicOn = false;
            }
        }
        else
        {
            // A missing key is written as 1 and the field keeps its default of true.
            PlayerPrefs.SetInt("IsMusicOn", 1);
        }
        if (PlayerPrefs.HasKey("IsSoundEffectsOn"))
        {
            if (PlayerPrefs.GetInt("IsSoundEffectsOn", 1) == 1)
            {
                IsSoundEffectsOn = true;
            }
            else
            {
                IsSoundEffectsOn = false;
            }
        }
        else
        {
            PlayerPrefs.SetInt("IsSoundEffectsOn", 1);
        }
        // Runs after both flags are loaded so that the settings panel can show them.
        ui_Setttings.Init();
    }
    //设置游戏设置值
    public void SaveSettings()
    {
        // Saves each flag as 1 or 0, the same encoding InitSettings reads.
        if (IsMusicOn)
        {
            PlayerPrefs.SetInt("IsMusicOn", 1);
        }
        else
        {
            PlayerPrefs.SetInt("IsMusicOn", 0);
        }
        if (IsSoundEffectsOn)
        {
            PlayerPrefs.SetInt("IsSoundEffectsOn", 1);
        }
        else
        {
            PlayerPrefs.SetInt("IsSoundEffectsOn", 0);
        }
    }
    #endregion

    #region 生成各物体对象池
    //生成平台对象池
    private void GenerateTilePool() {
        // Each pool gets its fixed size from Consts. Objects start inactive and are named by their
        // index; that name is overwritten when they are taken for use.
        for (int i = 0; i < Consts.InitialSize_Tile; i++)
        {
            GameObject temp = Instantiate(tilePrefab, transform);
            temp.SetActive(false);
            temp.name = i.ToString();
            tilePool.Enqueue(temp);
        }
    }
    //生成道具对象池
    private void GenerateItemPool()
    {
        for (int i = 0; i < Consts.InitialSize_Item; i++)
        {
            // Items and coins are placed under parent, while tiles, enemies and black holes go
            // under this object.
            GameObject temp = Instantiate(itemPrefab, parent);
            temp.SetActive(false);
            temp.name = i.ToString();
            itemPool.Enqueue(temp);
        }
    }
    //生成金币对象池
    private void GenerateCoinPool()
    {
        for (int i = 0; i < Consts.InitialSize_Coin; i++)
        {
            GameObject temp = Instantiate(coinPrefab,parent);
            temp.SetActive(false);
            temp.name = i.ToString();
            coinPool.Enqueue(temp);
        }
    }
    //生成敌人对象池
    private void GenerateEnemyPool()
    {
        for (int i = 0; i < Consts.InitialSize_Enemy; i++)
        {
            GameObject temp = Instantiate(enemyPrefab, transform);
            temp.SetActive(false);
            temp.name = i.ToString();
            enemyPool.Enqueue(temp);
        }
    }
    //生成黑洞对象池
    private void GenerateBlackHolePool()
    {
        for (int i = 0; i < Consts.InitialSize_BlackHole; i++)
        {
            GameObject temp = Instantiate(blackHolePrefab, transform);
            temp.SetActive(false);
            temp.name = i.ToString();
            blackHolePool.Enqueue(temp);
        }
    }
    #endregion


    #region 生成地形
    //生成地块
    private void GenerateTile()
    {
        // The tile is taken from the pool before any state changes. Queue.Dequeue throws on an
        // empty queue, so placing a platform requires at least one returned tile.
        GameObject tile = GetInactiveObject(ObjectType.Tile);


        //获取各项权重之和
        GetAllWeight();
        float randomX;
        // Float Random.Range can return either end, so randomX lies in [0, totalSum]. Recomputing
        // the total just before keeps it in step with weights that SetDifficulty may have just
        // changed.
        randomX = Random.Range(0, totalSum);
        // In this class the chosen index is used only to name the tile.
        int randomNumber = SetTileByRandomNumber(randomX);

        //设置每块地块的信息
        if (currentY != Consts.InitialTileHeight)
        {
            //随机生成ｙ轴增加量
            float randY = Random.Range(Advance.grassL.minHeight, Advance.grassL.maxHeight);
            // The step height comes from grassL's range for every platform type. The integer
            // Random.Range excludes its upper bound, so randX is -2, -1, 0 or 1.
            int randX = Random.Range(-2, 2);
            //每次生成增加的高度
            currentY += randY;
            // Retries random sides until a sideways step of randY stays at least 2 units inside
            // both borders. For example, with currentX 3, rightBorder 5 and randY 1, going right
            // gives 4, which is more than 3 and rejected; going left gives 2, which is accepted.
            RandomDirection();
            while (currentX + randY * TileGenerateDir.x < leftBorder + 2 || currentX + randY * TileGenerateDir.x > rightBorder - 2 )
            {
                RandomDirection();
            }
            // The actual sideways move also adds randX. For example, randY 1.5, randX 1 and a left
            // direction move the platform by -2.5.
            currentX += (randY + randX) * TileGenerateDir.x;
        }
        else
        {
            // This branch runs only while currentY still equals the starting height, that is, for
            // the first platform. After the 0.01 nudge, every later platform takes the random
            // branch.
            currentY += 0.01f;
        }
        currentTilePos = new Vector2(currentX, currentY);
        tile.transform.position = currentTilePos;
        SetTileName(tile, randomNumber);
        tile.SetActive(true);
        // This platform becomes the target of the next skill jump.
        nextTile = tile;

    }

    //随机生成左右方向
    private void RandomDirection() {
        // Random.Range(0, 2) returns 0 or 1, giving each side an even chance. The y component is
        // always 0.
        int dirRan = Random.Range(0, 2);
        if (dirRan == 0)
        {
            TileGenerateDir = new Vector2(1, 0);
        }
        else
        {
            TileGenerateDir = new Vector2(-1, 0);
        }
        dirLock = false;
    }

    //设置出地块的名字，方便查看，没别的用
    private void SetTileName(GameObject go, int randNumber)
    {
        // Writes the index as its decimal text for 0 to 47. Any other value, including -1, leaves
        // the name as it was.
        switch (randNumber)
        {
            case 0:
                go.name = "0";
                break;
            case 1:
                go.name = "1";
                break;
            case 2:
                go.name = "2";
                break;
            case 3:
                go.name = "3";
                break;
            case 4:
                go.name = "4";
                break;
            case 5:
                go.name = "5";
                break;
            case 6:
                go.name = "6";
                break;
            case 7:
                go.name = "7";
                break;
            case 8:
                go.name = "8";
                break;
            case 9:
                go.name = "9";
                break;
            case 10:
                go.name = "10";
                break;
            case 11:
                go.name = "11";
                break;
            case 12:
                go.name = "12";
                break;
            case 13:
                go.name = "13";
                break;
            case 14:
                go.name = "14";
                break;
            case 15:
                go.name = "15";
                break;
            case 16:
                go.name = "16";
                break;
            case 17:
                go.name = "17";
                break;
            case 18:
                go.name = "18";
                break;
            case 19:
                go.name = "19";
                break;
            case 20:
                go.name = "20";
                break;
            case 21:
                go.name = "21";
                break;
            case 22:
                go.name = "22";
                break;
            case 23:
                go.name = "23";
                break;
            case 24:
                go.name = "24";
                break;
            case 25:
                go.name = "25";
                break;
            case 26:
                go.name = "26";
                break;
            case 27:
                go.name = "27";
                break;
            case 28:
                go.name = "28";
                break;
            case 29:
                go.name = "29";
                break;
            case 30:
                go.name = "30";
                break;
            case 31:
                go.name = "31";
                break;
            case 32:
                go.name = "32";
                break;
            case 33:
                go.name = "33";
                break;
            case 34:
                go.name = "34";
                break;
            case 35:
                go.name = "35";
                break;
            case 36:
                go.name = "36";
                break;
            case 37:
                go.name = "37";
                break;
            case 38:
                go.name = "38";
                break;
            case 39:
                go.name = "39";
                break;
            case 40:
                go.name = "40";
                break;
            case 41:
                go.name = "41";
                break;
            case 42:
                go.name = "42";
                break;
            case 43:
                go.name = "43";
                break;
            case 44:
                go.name = "44";
                break;
            case 45:
                go.name = "45";
                break;
            case 46:
                go.name = "46";
                break;
            case 47:
                go.name = "47";
                break;
        }
    }

    //根据随机数目返回地块种类
    private int SetTileByRandomNumber(float number)
    {
        // Builds running totals over the 48 weights in the same order GetAllWeight adds them, so
        // range48 equals totalSum. Reordering either list changes which platform a weight
        // controls.
        float range1 = Advance.grassL.weight;
        float range2 = range1 + Advance.grassM.weight;
        float range3 = range2 + Advance.grassS.weight;
        float range4 = range3 + Advance.sandL.weight;
        float range5 = range4 + Advance.sandM.weight;
        float range6 = range5 + Advance.sandS.weight;
        float range7 = range6 + Advance.rockL.weight;
        float range8 = range7 + Advance.rockM.weight;
        float range9 = range8 + Advance.rockS.weight;
        float range10 = range9 + Advance.grassL_MovingVertically.weight;
        float range11 = range10 + Advance.grassM_MovingVertically.weight;
        float range12 = range11 + Advance.grassL_MovingHorizontally.weight;
        float range13 = range12 + Advance.grassM_MovingHorizontally.weight;
        float range14 = range13 + Advance.sandL_MovingVertically.weight;
        float range15 = range14 + Advance.sandM_MovingVertically.weight;
        float range16 = range15 + Advance.sandL_MovingHorizontally.weight;
        float range17 = range16 + Advance.sandM_MovingHorizontally.weight;
        float range18 = range17 + Advance.rockL_MovingVertically.weight;
        float range19 = range18 + Advance.rockM_MovingVertically.weight;
        float range20 = range19 + Advance.rockL_MovingHorizontally.weight;
        float range21 = range20 + Advance.rockM_MovingHorizontally.weight;
        float range22 = range21 + Advance.grassS_MovingVertically.weight;
        float range23 = range22 + Advance.grassS_MovingHorizontally.weight;
        float range24 = range23 + Advance.sandS_MovingVertically.weight;
        float range25 = range24 + Advance.sandS_MovingHorizontally.weight;
        float range26 = range25 + Advance.rockS_MovingVertically.weight;
        float range27 = range26 + Advance.rockS_MovingHorizontally.weight;
        float range28 = range27 + Advance.quicksandL.weight;
        float range29 = range28 + Advance.quicksandM.weight;
        float range30 = range29 + Advance.quicksandS.weight;
        float range31 = range30 + Advance.snowL.weight;
        float range32 = range31 + Advance.snowM.weight;
        float range33 = range32 + Advance.snowS.weight;
        float range34 = range33 + Advance.iceL.weight;
        float range35 = range34 + Advance.iceM.weight;
        float range36 = range35 + Advance.iceS.weight;
        float range37 = range36 + Advance.snowL_MovingVertically.weight;
        float range38 = range37 + Advance.snowM_MovingVertically.weight;
        float range39 = range38 + Advance.snowS_MovingVertically.weight;
        float range40 = range39 + Advance.snowL_MovingHorizontally.weight;
        float range41 = range40 + Advance.snowM_MovingHorizontally.weight;
        float range42 = range41 + Advance.snowS_MovingHorizontally.weight;
        float range43 = range42 + Advance.iceL_MovingVertically.weight;
        float range44 = range43 + Advance.iceM_MovingVertically.weight;
        float range45 = range44 + Advance.iceS_MovingVertically.weight;
        float range46 = range45 + Advance.iceL_MovingHorizontally.weight;
        float range47 = range46 + Advance.iceM_MovingHorizontally.weight;
        float range48 = range47 + Advance.iceS_MovingHorizontally.weight;

        // Returns the first index whose running total is at least number. For example, if only
        // sandL 10, sandM 20 and sandS 5 are nonzero, range3 is 0, range4 is 10, range5 is 30 and
        // range6 is 35, so number 12 returns 4. A number of exactly 0 returns 0 even when grassL's
        // weight is 0, because 0 <= range1.
        if (number <= range1)
        {
            return 0;
        }
        if (number <= range2)
        {
            return 1;
        }
        if (number <= range3)
        {
            return 2;
        }
        if (number <= range4)
        {
            return 3;
        }
        if (number <= range5)
        {
            return 4;
        }
        if (number <= range6)
        {
            return 5;
        }
        if (number <= range7)
        {
            return 6;
        }
        if (number <= range8)
        {
            return 7;
        }
        if (number <= range9)
        {
            return 8;
        }
        if (number <= range10)
        {
            return 9;
        }
        if (number <= range11)
        {
            return 10;
        }
        if (number <= range12)
        {
            return 11;
        }
        if (number <= range13)
        {
            return 12;
        }
        if (number <= range14)
        {
            return 13;
        }
        if (number <= range15)
        {
            return 14;
        }
        if (number <= range16)
        {
            return 15;
        }
        if (number <= range17)
        {
            return 16;
        }
        if (number <= range18)
        {
            return 17;
        }
        if (number <= range19)
        {
            return 18;
        }
        if (number <= range20)
        {
            return 19;
        }
        if (number <= range21)
        {
            return 20;
        }
        if (number <= range22)
        {
            return 21;
        }
        if (number <= range23)
        {
            return 22;
        }
        if (number <= range24)
        {
            return 23;
        }
        if (number <= range25)
        {
            return 24;
        }
        if (number <= range26)
        {
            return 25;
        }
        if (number <= range27)
        {
            return 26;
        }
        if (number <= range28)
        {
            return 27;
        }
        if (number <= range29)
        {
            return 28;
        }
        if (number <= range30)
        {
            return 29;
        }
        if (number <= range31)
        {
            return 30;
        }
        if (number <= range32)
        {
            return 31;
        }
        if (number <= range33)
        {
            return 32;
        }
        if (number <= range34)
        {
            return 33;
        }
        if (number <= range35)
        {
            return 34;
        }
        if (number <= range36)
        {
            return 35;
        }
        if (number <= range37)
        {
            return 36;
        }
        if (number <= range38)
        {
            return 37;
        }
        if (number <= range39)
        {
            return 38;
        }
        if (number <= range40)
        {
            return 39;
        }
        if (number <= range41)
        {
            return 40;
        }
        if (number <= range42)
        {
            return 41;
        }
        if (number <= range43)
        {
            return 42;
        }
        if (number <= range44)
        {
            return 43;
        }
        if (number <= range45)
        {
            return 44;
        }
        if (number <= range46)
        {
            return 45;
        }
        if (number <= range47)
        {
            return 46;
        }
        if (number <= range48)
        {
            return 47;
        }
        // Reached only when number is larger than the total of all 48 weights.
        return -1;
    }
    //生成金币
    private void GenerateCoin()
    {
        // A draw in [0, 1] compared with a strict less-than: a chance of 0 never places a coin.
        float randomNumber = Random.Range(0f, 1f);
        //实例化硬币
        if (randomNumber < Advance.coinProbability)
        {
            // With the double-coins effect running, two coins are placed 0.5 to either side of the
            // platform's centre and 1 unit above it. Otherwise one coin is placed straight above.
            if (generationRatio_coin == 2)
            {
                GameObject coin = GetInactiveObject(ObjectType.Coin);
                coin.name = "Coin";
                coin.transform.position = currentTilePos + new Vector2(-0.5f, 1);
                coin.SetActive(true);
                GameObject coin1 = GetInactiveObject(ObjectType.Coin);
                coin1.name = "Coin";
                coin1.transform.position = currentTilePos + new Vector2(0.5f, 1);
                coin1.SetActive(true);
            }
            else
            {
                GameObject coin = GetInactiveObject(ObjectType.Coin);
                coin.name = "Coin";
                coin.transform.position = currentTilePos + new Vector2(0, 1);
                coin.SetActive(true);
            }
        }
    }

    //生成道具（技能/药）
    private void GenerateItem()
    {
        float randomNumber = Random.Range(0f, 1f);
        //实例化道具
        if (randomNumber < Advance.itemProbability)
        {
            GameObject item = GetInactiveObject(ObjectType.Item);
            // Random.Range(0, 5) yields 0 to 4, and that digit becomes the item's name.
            item.name = Random.Range(0, 5).ToString();
            // Items are placed 2 units above the new platform's centre, higher than coins.
            item.transform.position = currentTilePos + new Vector2(0, 2);
            item.SetActive(true);
        }
    }

    //生成敌人
    private void GenerateEnemy()
    {
        float randomNumber = Random.Range(0f, 1f);
        //实例化敌人
        if (randomNumber < Advance.enemyProbability)
        {
            // Unlike coins, enemies ignore the platform's x: they get a random x between -4 and 4
            // and sit 2.5 above the new platform.
            Vector2 enemyPos = new Vector2(Random.Range(-4f, 4f), currentY + 2.5f);
            GameObject enemy = GetInactiveObject(ObjectType.Enemy);
            // Random.Range(0, 3) yields 0, 1 or 2, written as the enemy's name.
            enemy.name = Random.Range(0, 3).ToString();
            enemy.transform.position = enemyPos;
            enemy.SetActive(true);
            //给玩家增加游戏引导
            if(!tipsEnemy){
                // The enemy tip is shown only the first time an enemy is placed, because the flag
                // stays set afterwards.
                ui_Tips.SetTipsText(Consts.TIPSEnemy);
                tipsEnemy = true;
            }
        }
    }
    //生成黑洞
    private void GenerateBlackHole()
    {
        float randomNumber = Random.Range(0f, 1f);
        if (randomNumber < Advance.blackHoleProbability)
        {
            // Black holes are placed 25 units above the new platform at a random x between -4 and
            // 4.
            Vector2 pos = new Vector2(Random.Range(-4f, 4f), currentY + 25);
            GameObject go = GetInactiveObject(ObjectType.BlackHole);
            go.name = "BlackHole";
            go.transform.position = pos;
            go.SetActive(true);
        }
    }

    //创建整合地形
    public void CreateTile() {
        // Nothing is placed once the game is over, even if other code still calls this.
        if (gameState != GameState.GAMEOVER)
        {
            // The level is based on the player's current Height, not the new platform's height. It
            // is updated before GenerateTile so the new platform already uses the level's weights.
            SetDifficulty(Height);
            //生成地块
            GenerateTile();
            // Each extra has its own height threshold and chance. One platform can receive a coin,
            // an item, an enemy and a black hole together.
            if (Height >= Consts.InitialCoinHeight)
            {
                //生成金币
                GenerateCoin();
            }
            if (Height >= Consts.InitialItemHeight)
            {
                //生成技能
                GenerateItem();
            }
            if (Height >= Consts.InitialEnemyHeight)
            {
                //生成敌人
                GenerateEnemy();
            }
            if (Height >= Consts.InitialBlackHoleHeight)
            {
                //生成黑洞
                GenerateBlackHole();
            }
        }
    }

    #endregion

    #region 游戏难度
    //每100米增加一个难度等级，到13级的时候停止增加
    private void SetDifficulty(float height)
    {
        // Raises the level by one per call at most. For example, with tempH 0, a Height of 100.3
        // makes Level 2 and sets tempH to 100.3, so the next level comes at 200.3 or above.
        if (((height - tempH) / 100) >= 1 && Level < Consts.MaxLevel)
        {
            Level += 1;
            // (height / 100) * 100 gives height back, so the next level counts from the height at
            // which this one began.
            tempH = (height / 100) * 100;
            ui_Tips.SetLevelText("Level " + Level.ToString());
        }



        // The blocks below run on every call, not only when the level changes, so each CreateTile
        // writes the current level's weights again. Level 1 keeps the configured weights, and
        // levels above 12 keep what levels 11 and 12 left.
        if (level == 2)
        {
            //草平台比重为0
            Advance.grassL.weight = 0;
            Advance.grassM.weight = 0;
            Advance.grassS.weight = 0;

            //沙平台比重非０
            Advance.sandL.weight = 10;
            // Only grass is cleared at this level, so any other nonzero configured weight still
            // competes with sand. Sand large, medium and small get 10, 20 and 5, so on their own a
            // medium platform comes up 20 times in 35.
            Advance.sandM.weight = 20;
            Advance.sandS.weight = 5;

        }
        // Clears grass and sand and gives rock the same 10, 20 and 5 split by size.
        if (level == 3)
        {
            //草平台比重为0
            Advance.grassL.weight = 0;
            Advance.grassM.weight = 0;
            Advance.grassS.weight = 0;
            Advance.sandL.weight = 0;
            Advance.sandM.weight = 0;
            Advance.sandS.weight = 0;

            //石平台比重非０
            Advance.rockL.weight = 10;
            Advance.rockM.weight = 20;
            Advance.rockS.weight = 5;
        }
        // Clears the static families and gives moving grass, both vertical and horizontal, the
        // same 10, 20 and 5 split by size. That is six weights, 70 in total.
        if (level == 4)
        {
            Advance.grassL.weight = 0;
            Advance.grassM.weight = 0;
            Advance.grassS.weight = 0;
            Advance.sandL.weight = 0;
            Advance.sandM.weight = 0;
            Advance.sandS.weight = 0;
            Advance.rockL.weight = 0;
            Advance.rockM.weight = 0;
            Advance.rockS.weight = 0;

            //移动草平台比重非０
            Advance.grassL_MovingVertically.weight = 10;
            Advance.grassM_MovingVertically.weight = 20;
            Advance.grassS_MovingVertically.weight = 5;
            Advance.grassL_MovingHorizontally.weight = 10;
            Advance.grassM_MovingHorizontally.weight = 20;
            Advance.grassS_MovingHorizontally.weight = 5;
        }
        // Clears everything set by the earlier levels and switches to moving sand in both
        // directions.
        if (level == 5)
        {
            Advance.grassL.weight = 0;
            Advance.grassM.weight = 0;
            Advance.grassS.weight = 0;
            Advance.sandL.weight = 0;
            Advance.sandM.weight = 0;
            Advance.sandS.weight = 0;
            Advance.rockL.weight = 0;
            Advance.rockM.weight = 0;
            Advance.rockS.weight = 0;
            Advance.grassL_MovingVertically.weight = 0;
            Advance.grassM_MovingVertically.weight = 0;
            Advance.grassS_MovingVertically.weight = 0;
            Advance.grassL_MovingHorizontally.weight = 0;
            Advance.grassM_MovingHorizontally.weight = 0;
            Advance.grassS_MovingHorizontally.weight = 0;

            //移动沙平台比重非０
            Advance.sandL_MovingVertically.weight = 10;
            Advance.sandM_MovingVertically.weight = 20;
            Advance.sandS_MovingVertically.weight = 5;
            Advance.sandL_MovingHorizontally.weight = 10;
            Advance.sandM_MovingHorizontally.weight = 20;
            Advance.sandS_MovingHorizontally.weight = 5;

        }
        // Clears grass, sand and rock in both still and moving forms, and gives moving rock the
        // weights.
        if (level == 6)
        {
            Advance.grassL.weight = 0;
            Advance.grassM.weight = 0;
            Advance.grassS.weight = 0;
            Advance.sandL.weight = 0;
            Advance.sandM.weight = 0;
            Advance.sandS.weight = 0;
            Advance.rockL.weight = 0;
            Advance.rockM.weight = 0;
            Advance.rockS.weight = 0;
            Advance.grassL_MovingVertically.weight = 0;
            Advance.grassM_MovingVertically.weight = 0;
            Advance.grassS_MovingVertically.weight = 0;
            Advance.grassL_MovingHorizontally.weight = 0;
            Advance.grassM_MovingHorizontally.weight = 0;
            Advance.grassS_MovingHorizontally.weight = 0;
            Advance.sandL_MovingVertically.weight = 0;
            Advance.sandM_MovingVertically.weight = 0;
            Advance.sandS_MovingVertically.weight = 0;
            Advance.sandL_MovingHorizontally.weight = 0;
            Advance.sandM_MovingHorizontally.weight = 0;
            Advance.sandS_MovingHorizontally.weight = 0;

            //石平台随机移动
            Advance.rockL_MovingVertically.weight = 10;
            Advance.rockM_MovingVertically.weight = 20;
            Advance.rockS_MovingVertically.weight = 5;
            Advance.rockL_MovingHorizontally.weight = 10;
            Advance.rockM_MovingHorizontally.weight = 20;
            Advance.rockS_MovingHorizontally.weight = 5;

        }
        // Clears every family set so far and gives quicksand the weights.
        if (level == 7)
        {
            Advance.grassL.weight = 0;
            Advance.grassM.weight = 0;
            Advance.grassS.weight = 0;
            Advance.sandL.weight = 0;
            Advance.sandM.weight = 0;
            Advance.sandS.weight = 0;
            Advance.rockL.weight = 0;
            Advance.rockM.weight = 0;
            Advance.rockS.weight = 0;
            Advance.grassL_MovingVertically.weight = 0;
            Advance.grassM_MovingVertically.weight = 0;
            Advance.grassS_MovingVertically.weight = 0;
            Advance.grassL_MovingHorizontally.weight = 0;
            Advance.grassM_MovingHorizontally.weight = 0;
            Advance.grassS_MovingHorizontally.weight = 0;
            Advance.sandL_MovingVertically.weight = 0;
            Advance.sandM_MovingVertically.weight = 0;
            Advance.sandS_MovingVertically.weight = 0;
            Advance.sandL_MovingHorizontally.weight = 0;
            Advance.sandM_MovingHorizontally.weight = 0;
            Advance.sandS_MovingHorizontally.weight = 0;
            Advance.rockL_MovingVertically.weight = 0;
            Advance.rockM_MovingVertically.weight = 0;
            Advance.rockS_MovingVertically.weight = 0;
            Advance.rockL_MovingHorizontally.weight = 0;
            Advance.rockM_MovingHorizontally.weight = 0;
            Advance.rockS_MovingHorizontally.weight = 0;

            //流沙平台
            Advance.quicksandL.weight = 10;
            Advance.quicksandM.weight = 20;
            Advance.quicksandS.weight = 5;
        }
        // Adds quicksand to the cleared families and gives still snow the weights.
        if (level == 8)
        {
            Advance.grassL.weight = 0;
            Advance.grassM.weight = 0;
            Advance.grassS.weight = 0;
            Advance.sandL.weight = 0;
            Advance.sandM.weight = 0;
            Advance.sandS.weight = 0;
            Advance.rockL.weight = 0;
            Advance.rockM.weight = 0;
            Advance.rockS.weight = 0;
            Advance.grassL_MovingVertically.weight = 0;
            Advance.grassM_MovingVertically.weight = 0;
            Advance.grassS_MovingVertically.weight = 0;
            Advance.grassL_MovingHorizontally.weight = 0;
            Advance.grassM_MovingHorizontally.weight = 0;
            Advance.grassS_MovingHorizontally.weight = 0;
            Advance.sandL_MovingVertically.weight = 0;
            Advance.sandM_MovingVertically.weight = 0;
            Advance.sandS_MovingVertically.weight = 0;
            Advance.sandL_MovingHorizontally.weight = 0;
            Advance.sandM_MovingHorizontally.weight = 0;
            Advance.sandS_MovingHorizontally.weight = 0;
            Advance.rockL_MovingVertically.weight = 0;
            Advance.rockM_MovingVertically.weight = 0;
            Advance.rockS_MovingVertically.weight = 0;
            Advance.rockL_MovingHorizontally.weight = 0;
            Advance.rockM_MovingHorizontally.weight = 0;
            Advance.rockS_MovingHorizontally.weight = 0;
            Advance.quicksandL.weight = 0;
            Advance.quicksandM.weight = 0;
            Advance.quicksandS.weight = 0;

            //雪平台
            Advance.snowL.weight = 10;
            Advance.snowM.weight = 20;
            Advance.snowS.weight = 5;
        }
        // Adds still snow to the cleared families and gives still ice the weights.
        if (level == 9)
        {
            Advance.grassL.weight = 0;
            Advance.grassM.weight = 0;
            Advance.grassS.weight = 0;
            Advance.sandL.weight = 0;
            Advance.sandM.weight = 0;
            Advance.sandS.weight = 0;
            Advance.rockL.weight = 0;
            Advance.rockM.weight = 0;
            Advance.rockS.weight = 0;
            Advance.grassL_MovingVertically.weight = 0;
            Advance.grassM_MovingVertically.weight = 0;
            Advance.grassS_MovingVertically.weight = 0;
            Advance.grassL_MovingHorizontally.weight = 0;
            Advance.grassM_MovingHorizontally.weight = 0;
            Advance.grassS_MovingHorizontally.weight = 0;
            Advance.sandL_MovingVertically.weight = 0;
            Advance.sandM_MovingVertically.weight = 0;
            Advance.sandS_MovingVertically.weight = 0;
            Advance.sandL_MovingHorizontally.weight = 0;
            Advance.sandM_MovingHorizontally.weight = 0;
            Advance.sandS_MovingHorizontally.weight = 0;
            Advance.rockL_MovingVertically.weight = 0;
            Advance.rockM_MovingVertically.weight = 0;
            Advance.rockS_MovingVertically.weight = 0;
            Advance.rockL_MovingHorizontally.weight = 0;
            Advance.rockM_MovingHorizontally.weight = 0;
            Advance.rockS_MovingHorizontally.weight = 0;
            Advance.quicksandL.weight = 0;
            Advance.quicksandM.weight = 0;
            Advance.quicksandS.weight = 0;
            Advance.snowL.weight = 0;
            Advance.snowM.weight = 0;
            Advance.snowS.weight = 0;

            //冰平台
            Advance.iceL.weight = 10;
            Advance.iceM.weight = 20;
            Advance.iceS.weight = 5;
        }
        // Clears every still family and every moving grass, sand and rock weight. Moving snow and
        // moving ice then share the weights: twelve entries totalling 140, so each of the four
        // moving groups is picked a quarter of the time.
        if (level == 10)
        {
            Advance.grassL.weight = 0;
            Advance.grassM.weight = 0;
            Advance.grassS.weight = 0;
            Advance.sandL.weight = 0;
            Advance.sandM.weight = 0;
            Advance.sandS.weight = 0;
            Advance.rockL.weight = 0;
            Advance.rockM.weight = 0;
            Advance.rockS.weight = 0;
            Advance.grassL_MovingVertically.weight = 0;
            Advance.grassM_MovingVertically.weight = 0;
            Advance.grassS_MovingVertically.weight = 0;
            Advance.grassL_MovingHorizontally.weight = 0;
            Advance.grassM_MovingHorizontally.weight = 0;
            Advance.grassS_MovingHorizontally.weight = 0;
            Advance.sandL_MovingVertically.weight = 0;
            Advance.sandM_MovingVertically.weight = 0;
            Advance.sandS_MovingVertically.weight = 0;
            Advance.sandL_MovingHorizontally.weight = 0;
            Advance.sandM_MovingHorizontally.weight = 0;
            Advance.sandS_MovingHorizontally.weight = 0;
            Advance.rockL_MovingVertically.weight = 0;
            Advance.rockM_MovingVertically.weight = 0;
            Advance.rockS_MovingVertically.weight = 0;
            Advance.rockL_MovingHorizontally.weight = 0;
            Advance.rockM_MovingHorizontally.weight = 0;
            Advance.rockS_MovingHorizontally.weight = 0;
            Advance.quicksandL.weight = 0;
            Advance.quicksandM.weight = 0;
            Advance.quicksandS.weight = 0;
            Advance.snowL.weight = 0;
            Advance.snowM.weight = 0;
            Advance.snowS.weight = 0;
            Advance.iceL.weight = 0;
            Advance.iceM.weight = 0;
            Advance.iceS.weight = 0;

            //移动雪平台
            Advance.snowL_MovingVertically.weight = 10;
            Advance.snowM_MovingVertically.weight = 20;
            Advance.snowS_MovingVertically.weight = 5;
            Advance.snowL_MovingHorizontally.weight = 10;
            Advance.snowM_MovingHorizontally.weight = 20;
            Advance.snowS_MovingHorizontally.weight = 5;

            //移动冰平台
            Advance.iceL_MovingVertically.weight = 10;
            Advance.iceM_MovingVertically.weight = 20;
            Advance.iceS_MovingVertically.weight = 5;
            Advance.iceL_MovingHorizontally.weight = 10;
            Advance.iceM_MovingHorizontally.weight = 20;
            Advance.iceS_MovingHorizontally.weight = 5;
        }
        // Sets all 48 weights to 10, 20 or 5 by size, 16 groups of 35 for a total of 560, so every
        // platform group is equally likely.
        if (level == 11)
        {
            //10级之后所有地块随机生成
            Advance.grassL.weight = 10;
            Advance.grassM.weight = 20;
            Advance.grassS.weight = 5;

            Advance.sandL.weight = 10;
            Advance.sandM.weight = 20;
            Advance.sandS.weight = 5;

            Advance.rockL.weight = 10;
            Advance.rockM.weight = 20;
            Advance.rockS.weight = 5;

            Advance.grassL_MovingVertically.weight = 10;
            Advance.grassM_MovingVertically.weight = 20;
            Advance.grassS_MovingVertically.weight = 5;
            Advance.grassL_MovingHorizontally.weight = 10;
            Advance.grassM_MovingHorizontally.weight = 20;
            Advance.grassS_MovingHorizontally.weight = 5;

            Advance.sandL_MovingVertically.weight = 10;
            Advance.sandM_MovingVertically.weight = 20;
            Advance.sandS_MovingVertically.weight = 5;
            Advance.sandL_MovingHorizontally.weight = 10;
            Advance.sandM_MovingHorizontally.weight = 20;
            Advance.sandS_MovingHorizontally.weight = 5;

            Advance.rockL_MovingVertically.weight = 10;
            Advance.rockM_MovingVertically.weight = 20;
            Advance.rockS_MovingVertically.weight = 5;
            Advance.rockL_MovingHorizontally.weight = 10;
            Advance.rockM_MovingHorizontally.weight = 20;
            Advance.rockS_MovingHorizontally.weight = 5;

            Advance.quicksandL.weight = 10;
            Advance.quicksandM.weight = 20;
            Advance.quicksandS.weight = 5;

            Advance.snowL.weight = 10;
            Advance.snowM.weight = 20;
            Advance.snowS.weight = 5;

            Advance.iceL.weight = 10;
            Advance.iceM.weight = 20;
            Advance.iceS.weight = 5;

            Advance.snowL_MovingVertically.weight = 10;
            Advance.snowM_MovingVertically.weight = 20;
            Advance.snowS_MovingVertically.weight = 5;
            Advance.snowL_MovingHorizontally.weight = 10;
            Advance.snowM_MovingHorizontally.weight = 20;
            Advance.snowS_MovingHorizontally.weight = 5;

            Advance.iceL_MovingVertically.weight = 10;
            Advance.iceM_MovingVertically.weight = 20;
            Advance.iceS_MovingVertically.weight = 5;
            Advance.iceL_MovingHorizontally.weight = 10;
            Advance.iceM_MovingHorizontally.weight = 20;
            Advance.iceS_MovingHorizontally.weight = 5;

        }
        // Keeps level 11's weights and only raises the enemy chance.
        if(level == 12){
            Advance.enemyProbability = 0.12f;
        }

    }
    #endregion


    #region 获取游戏道具
    //玩家获取道具
    public void GetItem(int itemType)
    {
        //获取道具图标
        items.Clear();
        // GetComponentsInChildren<Transform> returns only active objects and includes the Items
        // object itself. The tag test keeps just the item slots.
        foreach (Transform child in ui_InGame.transform.Find("Items").GetComponentsInChildren<Transform>())
        {
            if (child.tag == "UI_Item")
            {
                items.Add(child.gameObject);
            }
        }

        // With no slots yet, a slot is created from the ResPrefabs/Item resource with a count of
        // 1.
        if (items.Count == 0)
        {
            GameObject item = (GameObject)Instantiate(Resources.Load("ResPrefabs/Item"), transform.position, transform.rotation);
            // SetParent keeps the world position the clone was created at, which is this object's
            // position.
            item.transform.SetParent(ui_InGame.transform.Find("Items"));
            item.GetComponent<UI_Item>().ItemType = itemType;
            item.GetComponent<UI_Item>().Num = 1;
        }
        //拥有道具,增加道具数量
        else
        {
            bool isInItems = false;
            // A slot that already holds this item type only has its count raised, and the search
            // stops at the first match.
            for (int i = 0; i < items.Count; i++)
            {           
                if (itemType == items[i].GetComponent<UI_Item>().ItemType)
                {
                    items[i].GetComponent<UI_Item>().Num += 1;
                    isInItems = true;
                    break;
                }
            }
            // A new type gets a slot only while fewer than five slots exist. With five different
            // types held, picking up a sixth type changes nothing.
            if (!isInItems && items.Count < 5)
            {
                GameObject item = (GameObject)Instantiate(Resources.Load("ResPrefabs/Item"), transform.position, transform.rotation);
                item.transform.SetParent(ui_InGame.transform.Find("Items"));
                item.GetComponent<UI_Item>().ItemType = itemType;
                item.GetComponent<UI_Item>().Num = 1;
            }
        }
        
    }
    #endregion

        #region 游戏内道具（恢复，ＮＪｕｍｐ，ＬｕｋＵｐ，DoubleCoins，OpenBlackHole）

    //玩家使用恢复生命药
    public void Heal(int hp)
    {
        // Caps health at 3. For example, Hp 2 healed by 2 becomes 3, while Hp 1 healed by 1
        // becomes 2. Since Hp only rises here, the setter never sets Die.
        if (Hp + hp >= 3)
        {
            Hp = 3;
        }
        else
        {
            Hp += hp;
        }
        MonoSingleton<AudioManager>.Instance.PlayUIAudio(Consts.UIItemUse_Heal);
    }

    //玩家使用跳数技能
    public void NJump(int n)
    {
        // Faces the player along the current platform direction once, before the whole series of
        // jumps.
        if (TileGenerateDir.x > 0)
        {
            player.transform.localScale = new Vector2(1, 1);
        }
        else
        {
            player.transform.localScale = new Vector2(-1, 1);
        }
        // The coroutine runs the n jumps one after another; this method returns at once.
        StartCoroutine(IENJump(n));
    }
    IEnumerator IENJump(int n)
    {
        // Stays true until every jump and its final fall have finished.
        IsNjumping = true;
        for (int i = 0; i < n; i++)
        {
            // Restarts the arc's clock, which FixedUpdate reads.
            dTime = 0;
            // Gravity is turned off so that only FixedUpdate's manual movement shapes the rise.
            player.GetComponent<Rigidbody2D>().gravityScale = 0f;
            //计算初速度
            startJumpingPos = player.transform.position;
            // The target is the top centre of NextTile, raised by half the player's collider
            // height and adjusted by the collider's y offset. NextTile is read again on every
            // pass, so each jump aims at the platform GenerateTile placed last.
            endJumpingPos = NextTile.transform.position + new Vector3(0, NextTile.GetComponent<BoxCollider2D>().bounds.size.y *0.5f + player.GetComponent<BoxCollider2D>().bounds.size.y * 0.5f - player.GetComponent<BoxCollider2D>().offset.y, 0);
            // Horizontal speed that covers the gap in exactly NJumpingTime.
            Velocity0_X = (endJumpingPos.x - startJumpingPos.x) / NJumpingTime;
            // Aims 0.5 above the landing point so the player drops onto the platform instead of
            // reaching it at its surface.
            float deltaY = endJumpingPos.y - startJumpingPos.y + 0.5f;
            // With g = 2d/T² and a starting upward speed of gT, the rise covers exactly d in time
            // T and ends with zero vertical speed. For example, a rise of 2 gives d = 2.5; with T
            // = 0.35, g is about 40.8 and the starting speed about 14.3.
            g = 2 * deltaY / (NJumpingTime * NJumpingTime);
            Velocity0_Y = g * NJumpingTime;
            //指示下面的FixedUpdate玩家进行技能中
            IsNjumping_n = true;
            //播放技能音效
            MonoSingleton<AudioManager>.Instance.PlayUIAudio(Consts.UINJump);
            //在执行技能的时间结束后，关闭指示
            yield return new WaitForSeconds(NJumpingTime);
            // Ends the manual movement and restores the body's physics gravity.
            IsNjumping_n = false;
            player.GetComponent<Rigidbody2D>().gravityScale = PlayerGravityScale;
            // Time to fall 0.5 under the arc's own g, which is about 0.16 s in the example above.
            // The next jump starts after this pause.
            float t = Mathf.Sqrt((2 * 0.5f) / g);
            yield return new WaitForSeconds(t);
        }
        IsNjumping = false;
        // Runs on the tips panel's own component, so closing the skill display does not depend on
        // this coroutine continuing.
        ui_Tips.StartCoroutine(ui_Tips.CloseSkill());
    }


    //幸运提升技能
    IEnumerator IELukUp(float time)
    {
        // The chance from before the first of overlapping boosts is restored when the last one
        // ends, 20 seconds after it started.
        if (lukUpCount == 0)
        {
            itemProbabilityBeforeLukUp = Advance.itemProbability;
        }
        lukUpCount++;
        // Every boost sets the same chance; repeated boosts extend the effect but do not raise the
        // chance further.
        Advance.itemProbability = Consts.ItemProbability_Skill;
        yield return new WaitForSeconds(Consts.SkillTime_LukUp);
        lukUpCount--;
        if (lukUpCount == 0)
        {
            Advance.itemProbability = itemProbabilityBeforeLukUp;
        }
        // Each boost closes the skill display when it ends, even while another boost is still
        // running.
        ui_Tips.StartCoroutine(ui_Tips.CloseSkill());
    }
    public void LukUp(float time)
    {
        MonoSingleton<AudioManager>.Instance.PlayUIAudio(Consts.UISkillUse_LukUp);
        // Plays the sound at once; the chance changes inside the coroutine.
        StartCoroutine(IELukUp(time));
    }

    //开启黑洞
    IEnumerator IEOpenBlackHole()
    {
        // The switch happens while the screen is covered: the first wait lasts one fade, then the
        // world toggles and the fade-out starts.
        MonoSingleton<UI_ScreenGradient>.Instance.StartScreenGradient();
        yield return new WaitForSeconds(Consts.ScreenDoFadeTime);
        // The same call moves the player into or out of the black hole world, yet this flag is set
        // true either way.
        InBlackHole = true;
        // Multiplying by -1 toggles between 1 and -1, so each use flips the world.
        player.GetComponent<Player>().InBlackHole *= -1;
        MonoSingleton<UI_ScreenGradient>.Instance.EndScreenGradient();
        if (player.GetComponent<Player>().InBlackHole == 1)
        {
            // A value of 1 means the normal world: default coin chance, background 0 and the
            // normal music.
            Advance.coinProbability = Consts.CoinProbability_Default;
            SpriteRenderer spriteRenderer = background.GetComponent<SpriteRenderer>();
            spriteRenderer.sprite = BGs[0];
            MonoSingleton<AudioManager>.Instance.PlayBGMusic(Consts.BGInGame, true);
        }
        else if (player.GetComponent<Player>().InBlackHole == -1)
        {
            // A value of -1 means the black hole world: its own coin chance, background 1 and its
            // own music, plus a one-time tip.
            Advance.coinProbability = Consts.CoinProbability_BlackHole;
            SpriteRenderer spriteRenderer = background.GetComponent<SpriteRenderer>();
            spriteRenderer.sprite = BGs[1];
            MonoSingleton<AudioManager>.Instance.PlayBGMusic(Consts.BGInGame_BlackHole, true);
            if (!tipsBlackHole)
            {
                ui_Tips.SetTipsText(Consts.TIPSBlackHole);
                tipsBlackHole = true;
            }
        }
        // Waits one more fade plus 3 s before closing the skill display.
        yield return new WaitForSeconds(Consts.ScreenDoFadeTime);
        yield return new WaitForSeconds(3f);
        ui_Tips.StartCoroutine(ui_Tips.CloseSkill());
    }
    public void OpenBlackHole()
    {
        MonoSingleton<AudioManager>.Instance.PlayUIAudio(Consts.UIBlackHole);
        // The sound plays at once, while the world switch waits for the fade.
        StartCoroutine(IEOpenBlackHole());
    }

    //双倍金币
    IEnumerator IEDoubleCoins()
    {
        // GenerateCoin reads this value on each platform, so double coins last 20 seconds of
        // platform generation, counted from the last time they were activated.
        doubleCoinsCount++;
        // The ratio stays 2 while at least one double-coins coroutine is still waiting.
        generationRatio_coin = 2;
        yield return new WaitForSeconds(Consts.SkillTime_DoubleCoins);
        doubleCoinsCount--;
        // Only the last effect to end puts the ratio back to 1.
        if (doubleCoinsCount == 0)
        {
            generationRatio_coin = 1;
        }
        ui_Tips.StartCoroutine(ui_Tips.CloseSkill());
    }
    public void DoubleCoins()
    {
        MonoSingleton<AudioManager>.Instance.PlayUIAudio(Consts.UISkillUse_DoubleCoins);
        StartCoroutine(IEDoubleCoins());
    }
    #endregion
    //	#################################################Helper functions for our pooling system so you don't have to worry about it######################################//

    //用于获取待使用对象池对象
    public GameObject GetInactiveObject(ObjectType type)
    {
        // Takes the oldest returned object of that type. Queue.Dequeue throws on an empty queue,
        // so callers rely on enough objects having been returned; an unknown type gives null.
        switch (type)
        {
            case ObjectType.Tile:
                return tilePool.Dequeue();
            case ObjectType.Item:
                return itemPool.Dequeue();
            case ObjectType.Coin:
                return coinPool.Dequeue();
            case ObjectType.Enemy:
                return enemyPool.Dequeue();
            case ObjectType.BlackHole:
                return blackHolePool.Dequeue();
            default:
                return null;
        }
    }
    //添加对象池对象
    public void AddInActiveObjectToPool(GameObject go, ObjectType type)
    {
        // A BoxCollider2D found here is destroyed, and Destroy takes effect at the end of the
        // frame. Objects handed out again by GetInactiveObject therefore no longer carry the
        // collider they had.
        if (go.GetComponent<BoxCollider2D>())
        {
            Destroy(go.GetComponent<BoxCollider2D>());
        }
        // Deactivated before it is queued, so anything taken from a pool starts inactive and the
        // spawners activate it after placing it.
        go.SetActive(false);
        switch (type)
        {
            case ObjectType.Tile:
                tilePool.Enqueue(go);
                break;
            case ObjectType.Item:
                itemPool.Enqueue(go);
                break;
            case ObjectType.Coin:
                coinPool.Enqueue(go);
                break;
            case ObjectType.Enemy:
                enemyPool.Enqueue(go);
                break;
            case ObjectType.BlackHole:
                blackHolePool.Enqueue(go);
                break;
            default:
                break;
        }
    }
    //更新全部权重之和
    private void GetAllWeight()
    {
        // Adds the 48 weights in the same order as SetTileByRandomNumber's running totals. A
        // weight added to one list must be added to the other so the draw range and the totals
        // agree.
        float temp = 0;
        temp += Advance.grassL.weight;
        temp += Advance.grassM.weight;
        temp += Advance.grassS.weight;
        temp += Advance.sandL.weight;
        temp += Advance.sandM.weight;
        temp += Advance.sandS.weight;
        temp += Advance.rockL.weight;
        temp += Advance.rockM.weight;
        temp += Advance.rockS.weight;
        temp += Advance.grassL_MovingVertically.weight;
        temp += Advance.grassM_MovingVertically.weight;
        temp += Advance.grassL_MovingHorizontally.weight;
        temp += Advance.grassM_MovingHorizontally.weight;
        temp += Advance.sandL_MovingVertically.weight;
        temp += Advance.sandM_MovingVertically.weight;
        temp += Advance.sandL_MovingHorizontally.weight;
        temp += Advance.sandM_MovingHorizontally.weight;
        temp += Advance.rockL_MovingVertically.weight;
        temp += Advance.rockM_MovingVertically.weight;
        temp += Advance.rockL_MovingHorizontally.weight;
        temp += Advance.rockM_MovingHorizontally.weight;
        temp += Advance.grassS_MovingVertically.weight;
        temp += Advance.grassS_MovingHorizontally.weight;
        temp += Advance.sandS_MovingVertically.weight;
        temp += Advance.sandS_MovingHorizontally.weight;
        temp += Advance.rockS_MovingVertically.weight;
        temp += Advance.rockS_MovingHorizontally.weight;
        temp += Advance.quicksandL.weight;
        temp += Advance.quicksandM.weight;
        temp += Advance.quicksandS.weight;
        temp += Advance.snowL.weight;
        temp += Advance.snowM.weight;
        temp += Advance.snowS.weight;
        temp += Advance.iceL.weight;
        temp += Advance.iceM.weight;
        temp += Advance.iceS.weight;
        temp += Advance.snowL_MovingVertically.weight;
        temp += Advance.snowM_MovingVertically.weight;
        temp += Advance.snowS_MovingVertically.weight;
        temp += Advance.snowL_MovingHorizontally.weight;
        temp += Advance.snowM_MovingHorizontally.weight;
        temp += Advance.snowS_MovingHorizontally.weight;
        temp += Advance.iceL_MovingVertically.weight;
        temp += Advance.iceM_MovingVertically.weight;
        temp += Advance.iceS_MovingVertically.weight;
        temp += Advance.iceL_MovingHorizontally.weight;
        temp += Advance.iceM_MovingHorizontally.weight;
        temp += Advance.iceS_MovingHorizontally.weight;
        totalSum = temp;
    }
    //游戏结束

    public void EndGame()
    {
        // This guard and savedCoin make sure each coin is added to the saved total only once.
        if (gameState != GameState.GAMEOVER)
        {
            // Setting the state first makes any later call skip this block, and makes CreateTile
            // stop placing platforms.
            gameState = GameState.GAMEOVER;
            // Shakes the camera by up to 0.7 on x and y for 0.5 seconds.
            iTween.ShakePosition(Camera.main.gameObject, new Vector3(0.7f, 0.7f, 0), 0.5f);
            ui_InGame.ShowFlash();
            // The run's coins not yet added go to the stored total. A missing key counts as 0.
            PlayerPrefs.SetInt("Coin", coin - savedCoin + PlayerPrefs.GetInt("Coin", 0));
            savedCoin = coin;
            // The game over panel opens 0.7 s later, after the shake and flash.
            StartCoroutine(OpenGameOver());
            MonoSingleton<AudioManager>.Instance.isGameOver = true;
        }
    }

    public void SaveData(){
        // BestScore keeps the single highest score; a missing key is written with this score.
        if (PlayerPrefs.HasKey("BestScore"))
        {
            if (score > PlayerPrefs.GetInt("BestScore"))
            {
                PlayerPrefs.SetInt("BestScore",score);
            }
        }else
        {
            PlayerPrefs.SetInt("BestScore", score);
        }

        // Finds the first rank r from 1 to 10 whose stored score is at or below this score.
        // Entries r to 9 then move down one place, entry 10 is dropped, and the score, skin ID and
        // character name are written at r. A missing key reads as 0, so on an empty board the
        // first score lands in rank 1. Ties rank the new score above the older one.
        if(score >= PlayerPrefs.GetInt("BestScore_1")){
            // Copies run from the bottom up, so each entry is read before it is overwritten.
            PlayerPrefs.SetInt("BestScore_10_Icon",PlayerPrefs.GetInt("BestScore_9_Icon"));
            PlayerPrefs.SetInt("BestScore_9_Icon",PlayerPrefs.GetInt("BestScore_8_Icon"));
            PlayerPrefs.SetInt("BestScore_8_Icon",PlayerPrefs.GetInt("BestScore_7_Icon"));
            PlayerPrefs.SetInt("BestScore_7_Icon",PlayerPrefs.GetInt("BestScore_6_Icon"));
            PlayerPrefs.SetInt("BestScore_6_Icon",PlayerPrefs.GetInt("BestScore_5_Icon"));
            PlayerPrefs.SetInt("BestScore_5_Icon",PlayerPrefs.GetInt("BestScore_4_Icon"));
            PlayerPrefs.SetInt("BestScore_4_Icon",PlayerPrefs.GetInt("BestScore_3_Icon"));
            PlayerPrefs.SetInt("BestScore_3_Icon",PlayerPrefs.GetInt("BestScore_2_Icon"));
            PlayerPrefs.SetInt("BestScore_2_Icon",PlayerPrefs.GetInt("BestScore_1_Icon"));
            PlayerPrefs.SetInt("BestScore_1_Icon",player.GetComponent<Player>().SkinIDSelected);
            PlayerPrefs.SetString("BestScore_10_Name",PlayerPrefs.GetString("BestScore_9_Name"));
            PlayerPrefs.SetString("BestScore_9_Name",PlayerPrefs.GetString("BestScore_8_Name"));
            PlayerPrefs.SetString("BestScore_8_Name",PlayerPrefs.GetString("BestScore_7_Name"));
            PlayerPrefs.SetString("BestScore_7_Name",PlayerPrefs.GetString("BestScore_6_Name"));
            PlayerPrefs.SetString("BestScore_6_Name",PlayerPrefs.GetString("BestScore_5_Name"));
            PlayerPrefs.SetString("BestScore_5_Name",PlayerPrefs.GetString("BestScore_4_Name"));
            PlayerPrefs.SetString("BestScore_4_Name",PlayerPrefs.GetString("BestScore_3_Name"));
            PlayerPrefs.SetString("BestScore_3_Name",PlayerPrefs.GetString("BestScore_2_Name"));
            PlayerPrefs.SetString("BestScore_2_Name",PlayerPrefs.GetString("BestScore_1_Name"));
            // The name comes from the selected skin's characterName, which is the same entry
            // SelectSkin reads.
            PlayerPrefs.SetString("BestScore_1_Name",MonoSingleton<SkinManager>.Instance.Skins[player.GetComponent<Player>().SkinIDSelected].characterName);
            PlayerPrefs.SetInt("BestScore_10",PlayerPrefs.GetInt("BestScore_9"));
            PlayerPrefs.SetInt("BestScore_9",PlayerPrefs.GetInt("BestScore_8"));
            PlayerPrefs.SetInt("BestScore_8",PlayerPrefs.GetInt("BestScore_7"));
            PlayerPrefs.SetInt("BestScore_7",PlayerPrefs.GetInt("BestScore_6"));
            PlayerPrefs.SetInt("BestScore_6",PlayerPrefs.GetInt("BestScore_5"));
            PlayerPrefs.SetInt("BestScore_5",PlayerPrefs.GetInt("BestScore_4"));
            PlayerPrefs.SetInt("BestScore_4",PlayerPrefs.GetInt("BestScore_3"));
            PlayerPrefs.SetInt("BestScore_3",PlayerPrefs.GetInt("BestScore_2"));
            PlayerPrefs.SetInt("BestScore_2",PlayerPrefs.GetInt("BestScore_1"));
            PlayerPrefs.SetInt("BestScore_1",score);
        }else if((score >= PlayerPrefs.GetInt("BestScore_2"))){
            PlayerPrefs.SetInt("BestScore_10_Icon",PlayerPrefs.GetInt("BestScore_9_Icon"));
            PlayerPrefs.SetInt("BestScore_9_Icon",PlayerPrefs.GetInt("BestScore_8_Icon"));
            PlayerPrefs.SetInt("BestScore_8_Icon",PlayerPrefs.GetInt("BestScore_7_Icon"));
            PlayerPrefs.SetInt("BestScore_7_Icon",PlayerPrefs.GetInt("BestScore_6_Icon"));
            PlayerPrefs.SetInt("BestScore_6_Icon",PlayerPrefs.GetInt("BestScore_5_Icon"));
            PlayerPrefs.SetInt("BestScore_5_Icon",PlayerPrefs.GetInt("BestScore_4_Icon"));
            PlayerPrefs.SetInt("BestScore_4_Icon",PlayerPrefs.GetInt("BestScore_3_Icon"));
            PlayerPrefs.SetInt("BestScore_3_Icon",PlayerPrefs.GetInt("BestScore_2_Icon"));
            PlayerPrefs.SetInt("BestScore_2_Icon",player.GetComponent<Player>().SkinIDSelected);
            PlayerPrefs.SetString("BestScore_10_Name",PlayerPrefs.GetString("BestScore_9_Name"));
            PlayerPrefs.SetString("BestScore_9_Name",PlayerPrefs.GetString("BestScore_8_Name"));
            PlayerPrefs.SetString("BestScore_8_Name",PlayerPrefs.GetString("BestScore_7_Name"));
            PlayerPrefs.SetString("BestScore_7_Name",PlayerPrefs.GetString("BestScore_6_Name"));
            PlayerPrefs.SetString("BestScore_6_Name",PlayerPrefs.GetString("BestScore_5_Name"));
            PlayerPrefs.SetString("BestScore_5_Name",PlayerPrefs.GetString("BestScore_4_Name"));
            PlayerPrefs.SetString("BestScore_4_Name",PlayerPrefs.GetString("BestScore_3_Name"));
            PlayerPrefs.SetString("BestScore_3_Name",PlayerPrefs.GetString("BestScore_2_Name"));
            PlayerPrefs.SetString("BestScore_2_Name",MonoSingleton<SkinManager>.Instance.Skins[player.GetComponent<Player>().SkinIDSelected].characterName);
            PlayerPrefs.SetInt("BestScore_10",PlayerPrefs.GetInt("BestScore_9"));
            PlayerPrefs.SetInt("BestScore_9",PlayerPrefs.GetInt("BestScore_8"));
            PlayerPrefs.SetInt("BestScore_8",PlayerPrefs.GetInt("BestScore_7"));
            PlayerPrefs.SetInt("BestScore_7",PlayerPrefs.GetInt("BestScore_6"));
            PlayerPrefs.SetInt("BestScore_6",PlayerPrefs.GetInt("BestScore_5"));
            PlayerPrefs.SetInt("BestScore_5",PlayerPrefs.GetInt("BestScore_4"));
            PlayerPrefs.SetInt("BestScore_4",PlayerPrefs.GetInt("BestScore_3"));
            PlayerPrefs.SetInt("BestScore_3",PlayerPrefs.GetInt("BestScore_2"));
            PlayerPrefs.SetInt("BestScore_2",score);
        }
        else if((score >= PlayerPrefs.GetInt("BestScore_3"))){
            PlayerPrefs.SetInt("BestScore_10_Icon",PlayerPrefs.GetInt("BestScore_9_Icon"));
            PlayerPrefs.SetInt("BestScore_9_Icon",PlayerPrefs.GetInt("BestScore_8_Icon"));
            PlayerPrefs.SetInt("BestScore_8_Icon",PlayerPrefs.GetInt("BestScore_7_Icon"));
            PlayerPrefs.SetInt("BestScore_7_Icon",PlayerPrefs.GetInt("BestScore_6_Icon"));
            PlayerPrefs.SetInt("BestScore_6_Icon",PlayerPrefs.GetInt("BestScore_5_Icon"));
            PlayerPrefs.SetInt("BestScore_5_Icon",PlayerPrefs.GetInt("BestScore_4_Icon"));
            PlayerPrefs.SetInt("BestScore_4_Icon",PlayerPrefs.GetInt("BestScore_3_Icon"));
            PlayerPrefs.SetInt("BestScore_3_Icon",player.GetComponent<Player>().SkinIDSelected);
            PlayerPrefs.SetString("BestScore_10_Name",PlayerPrefs.GetString("BestScore_9_Name"));
            PlayerPrefs.SetString("BestScore_9_Name",PlayerPrefs.GetString("BestScore_8_Name"));
            PlayerPrefs.SetString("BestScore_8_Name",PlayerPrefs.GetString("BestScore_7_Name"));
            PlayerPrefs.SetString("BestScore_7_Name",PlayerPrefs.GetString("BestScore_6_Name"));
            PlayerPrefs.SetString("BestScore_6_Name",PlayerPrefs.GetString("BestScore_5_Name"));
            PlayerPrefs.SetString("BestScore_5_Name",PlayerPrefs.GetString("BestScore_4_Name"));
            PlayerPrefs.SetString("BestScore_4_Name",PlayerPrefs.GetString("BestScore_3_Name"));
            PlayerPrefs.SetString("BestScore_3_Name",MonoSingleton<SkinManager>.Instance.Skins[player.GetComponent<Player>().SkinIDSelected].characterName);
            PlayerPrefs.SetInt("BestScore_10",PlayerPrefs.GetInt("BestScore_9"));
            PlayerPrefs.SetInt("BestScore_9",PlayerPrefs.GetInt("BestScore_8"));
            PlayerPrefs.SetInt("BestScore_8",PlayerPrefs.GetInt("BestScore_7"));
            PlayerPrefs.SetInt("BestScore_7",PlayerPrefs.GetInt("BestScore_6"));
            PlayerPrefs.SetInt("BestScore_6",PlayerPrefs.GetInt("BestScore_5"));
            PlayerPrefs.SetInt("BestScore_5",PlayerPrefs.GetInt("BestScore_4"));
            PlayerPrefs.SetInt("BestScore_4",PlayerPrefs.GetInt("BestScore_3"));
            PlayerPrefs.SetInt("BestScore_3",score);
        }else if((score >= PlayerPrefs.GetInt("BestScore_4"))){
            PlayerPrefs.SetInt("BestScore_10_Icon",PlayerPrefs.GetInt("BestScore_9_Icon"));
            PlayerPrefs.SetInt("BestScore_9_Icon",PlayerPrefs.GetInt("BestScore_8_Icon"));
            PlayerPrefs.SetInt("BestScore_8_Icon",PlayerPrefs.GetInt("BestScore_7_Icon"));
            PlayerPrefs.SetInt("BestScore_7_Icon",PlayerPrefs.GetInt("BestScore_6_Icon"));
            PlayerPrefs.SetInt("BestScore_6_Icon",PlayerPrefs.GetInt("BestScore_5_Icon"));
            PlayerPrefs.SetInt("BestScore_5_Icon",PlayerPrefs.GetInt("BestScore_4_Icon"));
            PlayerPrefs.SetInt("BestScore_4_Icon",player.GetComponent<Player>().SkinIDSelected);
            PlayerPrefs.SetString("BestScore_10_Name",PlayerPrefs.GetString("BestScore_9_Name"));
            PlayerPrefs.SetString("BestScore_9_Name",PlayerPrefs.GetString("BestScore_8_Name"));
            PlayerPrefs.SetString("BestScore_8_Name",PlayerPrefs.GetString("BestScore_7_Name"));
            PlayerPrefs.SetString("BestScore_7_Name",PlayerPrefs.GetString("BestScore_6_Name"));
            PlayerPrefs.SetString("BestScore_6_Name",PlayerPrefs.GetString("BestScore_5_Name"));
            PlayerPrefs.SetString("BestScore_5_Name",PlayerPrefs.GetString("BestScore_4_Name"));
            PlayerPrefs.SetString("BestScore_4_Name",MonoSingleton<SkinManager>.Instance.Skins[player.GetComponent<Player>().SkinIDSelected].characterName);
            PlayerPrefs.SetInt("BestScore_10",PlayerPrefs.GetInt("BestScore_9"));
            PlayerPrefs.SetInt("BestScore_9",PlayerPrefs.GetInt("BestScore_8"));
            PlayerPrefs.SetInt("BestScore_8",PlayerPrefs.GetInt("BestScore_7"));
            PlayerPrefs.SetInt("BestScore_7",PlayerPrefs.GetInt("BestScore_6"));
            PlayerPrefs.SetInt("BestScore_6",PlayerPrefs.GetInt("BestScore_5"));
            PlayerPrefs.SetInt("BestScore_5",PlayerPrefs.GetInt("BestScore_4"));
            PlayerPrefs.SetInt("BestScore_4",score);
        }else if((score >= PlayerPrefs.GetInt("BestScore_5"))){
            PlayerPrefs.SetInt("BestScore_10_Icon",PlayerPrefs.GetInt("BestScore_9_Icon"));
            PlayerPrefs.SetInt("BestScore_9_Icon",PlayerPrefs.GetInt("BestScore_8_Icon"));
            PlayerPrefs.SetInt("BestScore_8_Icon",PlayerPrefs.GetInt("BestScore_7_Icon"));
            PlayerPrefs.SetInt("BestScore_7_Icon",PlayerPrefs.GetInt("BestScore_6_Icon"));
            PlayerPrefs.SetInt("BestScore_6_Icon",PlayerPrefs.GetInt("BestScore_5_Icon"));
            PlayerPrefs.SetInt("BestScore_5_Icon",player.GetComponent<Player>().SkinIDSelected);
            PlayerPrefs.SetString("BestScore_10_Name",PlayerPrefs.GetString("BestScore_9_Name"));
            PlayerPrefs.SetString("BestScore_9_Name",PlayerPrefs.GetString("BestScore_8_Name"));
            PlayerPrefs.SetString("BestScore_8_Name",PlayerPrefs.GetString("BestScore_7_Name"));
            PlayerPrefs.SetString("BestScore_7_Name",PlayerPrefs.GetString("BestScore_6_Name"));
            PlayerPrefs.SetString("BestScore_6_Name",PlayerPrefs.GetString("BestScore_5_Name"));
            PlayerPrefs.SetString("BestScore_5_Name",MonoSingleton<SkinManager>.Instance.Skins[player.GetComponent<Player>().SkinIDSelected].characterName);
            PlayerPrefs.SetInt("BestScore_10",PlayerPrefs.GetInt("BestScore_9"));
            PlayerPrefs.SetInt("BestScore_9",PlayerPrefs.GetInt("BestScore_8"));
            PlayerPrefs.SetInt("BestScore_8",PlayerPrefs.GetInt("BestScore_7"));
            PlayerPrefs.SetInt("BestScore_7",PlayerPrefs.GetInt("BestScore_6"));
            PlayerPrefs.SetInt("BestScore_6",PlayerPrefs.GetInt("BestScore_5"));
            PlayerPrefs.SetInt("BestScore_5",score);
        }else if((score >= PlayerPrefs.GetInt("BestScore_6"))){
            PlayerPrefs.SetInt("BestScore_10_Icon",PlayerPrefs.GetInt("BestScore_9_Icon"));
            PlayerPrefs.SetInt("BestScore_9_Icon",PlayerPrefs.GetInt("BestScore_8_Icon"));
            PlayerPrefs.SetInt("BestScore_8_Icon",PlayerPrefs.GetInt("BestScore_7_Icon"));
            PlayerPrefs.SetInt("BestScore_7_Icon",PlayerPrefs.GetInt("BestScore_6_Icon"));
            PlayerPrefs.SetInt("BestScore_6_Icon",player.GetComponent<Player>().SkinIDSelected);
            PlayerPrefs.SetString("BestScore_10_Name",PlayerPrefs.GetString("BestScore_9_Name"));
            PlayerPrefs.SetString("BestScore_9_Name",PlayerPrefs.GetString("BestScore_8_Name"));
            PlayerPrefs.SetString("BestScore_8_Name",PlayerPrefs.GetString("BestScore_7_Name"));
            PlayerPrefs.SetString("BestScore_7_Name",PlayerPrefs.GetString("BestScore_6_Name"));
            PlayerPrefs.SetString("BestScore_6_Name",MonoSingleton<SkinManager>.Instance.Skins[player.GetComponent<Player>().SkinIDSelected].characterName);
            PlayerPrefs.SetInt("BestScore_10",PlayerPrefs.GetInt("BestScore_9"));
            PlayerPrefs.SetInt("BestScore_9",PlayerPrefs.GetInt("BestScore_8"));
            PlayerPrefs.SetInt("BestScore_8",PlayerPrefs.GetInt("BestScore_7"));
            PlayerPrefs.SetInt("BestScore_7",PlayerPrefs.GetInt("BestScore_6"));
            PlayerPrefs.SetInt("BestScore_6",score);
        }else if((score >= PlayerPrefs.GetInt("BestScore_7"))){
            PlayerPrefs.SetInt("BestScore_10_Icon",PlayerPrefs.GetInt("BestScore_9_Icon"));
            PlayerPrefs.SetInt("BestScore_9_Icon",PlayerPrefs.GetInt("BestScore_8_Icon"));
            PlayerPrefs.SetInt("BestScore_8_Icon",PlayerPrefs.GetInt("BestScore_7_Icon"));
            PlayerPrefs.SetInt("BestScore_7_Icon",player.GetComponent<Player>().SkinIDSelected);
            PlayerPrefs.SetString("BestScore_10_Name",PlayerPrefs.GetString("BestScore_9_Name"));
            PlayerPrefs.SetString("BestScore_9_Name",PlayerPrefs.GetString("BestScore_8_Name"));
            PlayerPrefs.SetString("BestScore_8_Name",PlayerPrefs.GetString("BestScore_7_Name"));
            PlayerPrefs.SetString("BestScore_7_Name",MonoSingleton<SkinManager>.Instance.Skins[player.GetComponent<Player>().SkinIDSelected].characterName);
            PlayerPrefs.SetInt("BestScore_10",PlayerPrefs.GetInt("BestScore_9"));
            PlayerPrefs.SetInt("BestScore_9",PlayerPrefs.GetInt("BestScore_8"));
            PlayerPrefs.SetInt("BestScore_8",PlayerPrefs.GetInt("BestScore_7"));
            PlayerPrefs.SetInt("BestScore_7",score);
        }else if((score >= PlayerPrefs.GetInt("BestScore_8"))){
            PlayerPrefs.SetInt("BestScore_10_Icon",PlayerPrefs.GetInt("BestScore_9_Icon"));
            PlayerPrefs.SetInt("BestScore_9_Icon",PlayerPrefs.GetInt("BestScore_8_Icon"));
            PlayerPrefs.SetInt("BestScore_8_Icon",player.GetComponent<Player>().SkinIDSelected);
            PlayerPrefs.SetString("BestScore_10_Name",PlayerPrefs.GetString("BestScore_9_Name"));
            PlayerPrefs.SetString("BestScore_9_Name",PlayerPrefs.GetString("BestScore_8_Name"));
            PlayerPrefs.SetString("BestScore_8_Name",MonoSingleton<SkinManager>.Instance.Skins[player.GetComponent<Player>().SkinIDSelected].characterName);
            PlayerPrefs.SetInt("BestScore_10",PlayerPrefs.GetInt("BestScore_9"));
            PlayerPrefs.SetInt("BestScore_9",PlayerPrefs.GetInt("BestScore_8"));
            PlayerPrefs.SetInt("BestScore_8",score);
        }
        else if((score >= PlayerPrefs.GetInt("BestScore_9"))){
            PlayerPrefs.SetInt("BestScore_10_Icon",PlayerPrefs.GetInt("BestScore_9_Icon"));
            PlayerPrefs.SetInt("BestScore_9_Icon",player.GetComponent<Player>().SkinIDSelected);
            PlayerPrefs.SetString("BestScore_10_Name",PlayerPrefs.GetString("BestScore_9_Name"));
            PlayerPrefs.SetString("BestScore_9_Name",MonoSingleton<SkinManager>.Instance.Skins[player.GetComponent<Player>().SkinIDSelected].characterName);
            PlayerPrefs.SetInt("BestScore_10",PlayerPrefs.GetInt("BestScore_9"));
            PlayerPrefs.SetInt("BestScore_9",score);
        }else if((score >= PlayerPrefs.GetInt("BestScore_10"))){
            PlayerPrefs.SetInt("BestScore_10_Icon",player.GetComponent<Player>().SkinIDSelected);
            PlayerPrefs.SetString("BestScore_10_Name",MonoSingleton<SkinManager>.Instance.Skins[player.GetComponent<Player>().SkinIDSelected].characterName);
            PlayerPrefs.SetInt("BestScore_10",score);
        }
        // Refreshes the score panel whether or not the board changed.
        ui_Scores.UpdateUIScores();
    }

    IEnumerator OpenGameOver()
    {  
        // Gives the shake and flash started in EndGame time to finish before the panel opens.
        yield return new WaitForSeconds(0.7f);
        MonoSingleton<UIManager>.Instance.OpenPanel((int)PanelType.GameOver, true);
    }

//选择使用的角色
    public void SelectSkin(){
        // A missing selectSkin key means skin 0. The key is read once for the sprite and once for
        // SkinIDSelected.
        player.GetComponent<SpriteRenderer>().sprite = MonoSingleton<SkinManager>.Instance.Skins[PlayerPrefs.GetInt("selectSkin", 0)].characterIdle0;
        player.GetComponent<Player>().SkinIDSelected = PlayerPrefs.GetInt("selectSkin", 0);
        // A character name not listed below leaves SkillType unchanged.
        switch (MonoSingleton<SkinManager>.Instance.Skins[player.GetComponent<Player>().SkinIDSelected].characterName)
        {
            case "Luke" :
                SkillType = 0;
            break;
            case "Percy":
                SkillType = 1;
                break;
            case "Jack":
                SkillType = 2;
                break;
            case "Cheny":
                SkillType = 3;
                break;        
        }
    }
}
