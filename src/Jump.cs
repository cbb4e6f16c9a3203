/*
 * On start, bobs the object up by offsetY and back again forever with iTween, each leg taking time
 * seconds with quadratic easing.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Jump : MonoBehaviour
{
    public float offsetY = 100f;
    public float time = 0.5f;

    void Start()
    {
        iTween.MoveBy(gameObject, iTween.Hash("y", offsetY, "easeType", iTween.EaseType.easeInOutQuad, "loopType", iTween.LoopType.pingPong, "time", time));
    }
}
