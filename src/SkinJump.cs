/*
 * A bob animation that can be toggled: Resume starts an endless iTween ping-pong of offsetY units,
 * and Pause stops it and restores the position captured in Start.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SkinJump : MonoBehaviour
{
    Vector3 pos;
    float offsetY = 50f;
    float time = 0.5f;
    void Start()
    {
        pos = transform.position;
    }

    void Init()
    {
        iTween.MoveBy(gameObject, iTween.Hash("y", offsetY, "easeType", iTween.EaseType.easeInOutQuad, "loopType", iTween.LoopType.pingPong, "time", time));
    }

    public void Resume()
    {
        Init();
    }

    public void Pause()
    {
        iTween.Stop(gameObject);
        // Restores the Start position, since stopping the tween leaves the object wherever it was
        // mid-bob.
        transform.position = pos;
    }
}
