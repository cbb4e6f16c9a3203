/*
 * A pooled background cloud that takes its sprite from its GameObject name each time it is
 * enabled. While IsMoving is true it drifts right, then returns itself to the BGManager pool once
 * x reaches 16. Init clears IsMoving on every enable, so a cloud stays still until IsMoving and
 * RandSpeed are set after it is enabled.
 */
using UnityEngine;

public class Cloud : MonoBehaviour
{
    public int tileType;
    public Sprite[] sprites;
    SpriteRenderer sp;
    bool isMoving;
    float randSpeed;

    public SpriteRenderer Sp
    {
        get { return sp; }
        set { sp = value; }
    }

    public bool IsMoving
    {
        get { return isMoving; }
        set { isMoving = value; }
    }

    public float RandSpeed
    {
        get { return randSpeed; }
        set { randSpeed = value; }
    }

    private void OnEnable()
    {
        Init();
    }
    void FixedUpdate()
    {
        if (IsMoving == true)
        {
            Vector3 destination = transform.position;
            // The target is just a point 16 units ahead; MoveTowards moves at most RandSpeed *
            // deltaTime per step, so the cloud moves right at a constant speed. Inside
            // FixedUpdate, Time.deltaTime returns the fixed step.
            Vector3 target = destination + new Vector3(16, 0);
            transform.position = Vector3.MoveTowards(destination, target, RandSpeed * Time.deltaTime);
            // Fixed world limit; e.g. a cloud at x 0 with RandSpeed 2 reaches x 16 after 8
            // seconds.
            if (transform.position.x >= 16)
            {
                IsMoving = false;
                MonoSingleton<BGManager>.Instance.AddInActiveObjectToPool(gameObject, BGType.Cloud);
            }
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    private void Init()
    {
        Sp = GetComponent<SpriteRenderer>();
        // The object name must parse as an integer such as "3"; int.Parse throws on any other
        // text, including a name with a suffix added.
        tileType = int.Parse(this.gameObject.name);
        // Names 0 through 7 pick the sprite at the same index, so sprites needs eight entries; any
        // other number keeps whatever sprite is already set.
        switch (tileType)
        {
            case 0:
                Sp.sprite = sprites[0];
                break;
            case 1:
                Sp.sprite = sprites[1];
                break;
            case 2:
                Sp.sprite = sprites[2];
                break;
            case 3:
                Sp.sprite = sprites[3];
                break;
            case 4:
                Sp.sprite = sprites[4];
                break;
            case 5:
                Sp.sprite = sprites[5];
                break;
            case 6:
                Sp.sprite = sprites[6];
                break;
            case 7:
                Sp.sprite = sprites[7];
                break;
        }
        // Reset on every enable, so a recycled cloud waits to be started again.
        IsMoving = false;
    }



}
