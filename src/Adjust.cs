/*
 * Once at start, stretches this sprite's x scale so its width fills the main orthographic camera's
 * visible width.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Adjust : MonoBehaviour
{
    void Start()
    {
        Resize();
    }

    private void Resize()
    {
        //物体宽度
        float gameObjWidth = GetComponent<SpriteRenderer>().bounds.size.x;
        //摄像机屏幕宽度
        float cameraWidth = Camera.main.orthographicSize * 2.0f / Screen.height * Screen.width;

        Vector3 scale = transform.localScale;
        // Example: orthographic size 5 on a 1920x1080 screen gives a visible width of 10 / 1080 *
        // 1920 ≈ 17.8 units, so a sprite with bounds 8.9 units wide gets scale.x 2.
        scale.x = cameraWidth / gameObjWidth;
        transform.localScale = scale;
    }
}
