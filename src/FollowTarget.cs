/*
 * A camera follower that keeps the target centred vertically and pins x at 0; in normal play it
 * only ever moves up. When GameManager's Die or InBlackHole flag is set, Die taking priority, it
 * disables the floor and eases toward one of two points. If the target's parent is above y -3 it
 * eases up to the target; otherwise it eases back to the position recorded at enable time. It then
 * clears that flag and re-enables the floor. SmoothDamp's velocity lives in a field so the damping
 * carries on smoothly from frame to frame.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class FollowTarget : MonoBehaviour {
    public Transform target;

    Vector3 initialPos;
    Vector3 velocity = Vector3.zero;
    /// <summary>
    /// SmoothDamp smoothing time in seconds.
    /// </summary>
    float dampTime = 0.5f;

    void OnEnable()
    {
        // Recorded on each enable; it is the return point when the target's parent is at or below
        // y -3.
        initialPos = Camera.main.transform.position;
    }

    void Update()
    {
        if(target)
        {
            Vector3 point = Camera.main.WorldToViewportPoint(target.position);
            // Offset from the world point at the viewport centre, taken at the target's depth, to
            // the target; adding it to the camera position would centre the target.
            Vector3 temp = target.position - Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, point.z));
            Vector3 destination = transform.position + temp;
            // Horizontal tracking is dropped, so the camera only moves along y.
            destination.x = 0;

            // In both flagged branches the target must have a parent, since target.parent is read.
            if (MonoSingleton<GameManager>.Instance.Die == true)
            {
                MonoSingleton<GameManager>.Instance.floor.SetActive(false);
                //死亡时摄像机上升直到与角色持平
                if (target.parent.position.y > -3)
                {
                    transform.position = Vector3.SmoothDamp(transform.position, destination, ref velocity, dampTime);
                    // Counts as arrived once camera y is at most 0.05 above the destination; e.g.
                    // destination y 10 finishes at camera y 10.05 or lower, and a camera already
                    // below the destination finishes at once.
                    if (transform.position.y <= destination.y + 0.05f)
                    {
                        MonoSingleton<GameManager>.Instance.Die = false;
                        MonoSingleton<GameManager>.Instance.floor.SetActive(true);
                    }
                }
                //死亡后摄像机下降直到初始位置
                else if (target.parent.position.y <= -3)
                {
                    // Eases back toward initialPos, finishing once within 0.05 above it.
                    transform.position = Vector3.SmoothDamp(transform.position, initialPos, ref velocity, dampTime);
                    if (transform.position.y <= initialPos.y + 0.05f)
                    {
                        MonoSingleton<GameManager>.Instance.Die = false;
                        MonoSingleton<GameManager>.Instance.floor.SetActive(true);
                    }
                }
            }
            else if (MonoSingleton<GameManager>.Instance.InBlackHole == true)
            {
                // The same two-way settle as the death branch, but it clears InBlackHole instead
                // of Die.
                if (target.parent.position.y > -3)
                {
                    transform.position = Vector3.SmoothDamp(transform.position, destination, ref velocity, dampTime);
                    if (transform.position.y <= destination.y + 0.05f)
                    {
                        MonoSingleton<GameManager>.Instance.InBlackHole = false;
                        MonoSingleton<GameManager>.Instance.floor.SetActive(true);
                    }
                }
                else if (target.parent.position.y <= -3)
                {
                    transform.position = Vector3.SmoothDamp(transform.position, initialPos, ref velocity, dampTime);
                    if (transform.position.y <= initialPos.y + 0.05f)
                    {
                        MonoSingleton<GameManager>.Instance.InBlackHole = false;
                        MonoSingleton<GameManager>.Instance.floor.SetActive(true);
                    }
                }
            }
            else if (destination.y > transform.position.y)
            {
                // Normal play: the camera follows only while the destination is above it, so it
                // never moves down here.
                transform.position = Vector3.SmoothDamp(transform.position, destination, ref velocity, dampTime);
            }
        }
    }
}
