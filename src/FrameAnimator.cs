using UnityEngine;

/// <summary>
/// Cycles its SpriteRenderer's sprite through Frames at a steady rate while enabled. Player
/// replaces Frames every frame, so the frame counter keeps running across replacements.
/// </summary>
public class FrameAnimator : MonoBehaviour
{
    public Sprite[] Frames;

    public float frameTime = 0.25f;//每帧显示时间

    private SpriteRenderer sp;

    private float timer;

    private int index;

    void Awake()
    {
        sp = GetComponent<SpriteRenderer>();
    }

    void Update()
    {
        if (Frames == null || Frames.Length == 0)
        {
            return;
        }
        timer += Time.deltaTime;
        if (timer >= frameTime)
        {
            timer -= frameTime;
            index++;
        }
        sp.sprite = Frames[index % Frames.Length];
    }
}
