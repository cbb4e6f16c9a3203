/*
 * On start, shakes the object's position by up to 0.1 units in x and y with DOTween, looping
 * without end.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LavaShake : MonoBehaviour
{
    void Start()
    {
        transform.DOShakePosition(1f, new Vector3(0.1f, 0.1f, 0f), 10, 90, false, true).SetLoops(-1, LoopType.Incremental);
    }
}
