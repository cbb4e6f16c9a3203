/*
 * Patrols a pooled enemy left and right around the position where it was enabled, flipping its x
 * scale at each turn. It returns itself to the GameManager pool once the floor is more than one
 * unit above it. Init runs on every enable and uses the object's name as a single index into
 * sprites, Speed and Distance.
 */
using UnityEngine;
using DG.Tweening;
public class Enemy : MonoBehaviour
{
    private float speed; // 敌人的速度
    private float distance; // 敌人移动的距离
    private Vector3 startPos; // 敌人的起始位置。
    private int direction; // 方向
    public float[] Speed;
    public float[] Distance;
    public Sprite[] sprites; // 敌人的种类。
    private int enemyType;
    private SpriteRenderer sp;

    // 更新敌人的状态。
    void Update()
    {
        if (direction == 0)
        {
            transform.Translate(new Vector2(-speed * Time.deltaTime, 0));
            // The patrol spans startPos.x ± distance: with a start of 5 and a distance of 3, the
            // enemy turns right below x 2 and turns back left above x 8.
            if (startPos.x - transform.position.x > distance)
            {
                transform.localScale = new Vector3(transform.localScale.x * -1, transform.localScale.y, transform.localScale.z);
                direction = 1;
            }
        }
        else
        {
            transform.Translate(new Vector2(speed * Time.deltaTime, 0));
            if (startPos.x - transform.position.x < -distance)
            {
                transform.localScale = new Vector3(transform.localScale.x * -1, transform.localScale.y, transform.localScale.z);
                direction = 0;
            }
        }
        if (GameManager.Instance.floor.transform.position.y > transform.position.y + 1)
        {
            GameManager.Instance.AddInActiveObjectToPool(this.gameObject, ObjectType.Enemy);
        }
    }
    void Init()
    {
        sp = GetComponent<SpriteRenderer>();
        // The name must parse as an integer that is within the bounds of all three arrays.
        enemyType = int.Parse(gameObject.name);
        sp.sprite = sprites[enemyType];
        speed = Speed[enemyType];
        startPos = transform.position;
        distance = Distance[enemyType];
    }
    private void OnEnable()
    {
        Init();
    }
}
