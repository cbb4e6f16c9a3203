// Stand-in for the Unity engine's UI, event system and scene namespaces: Text and Image as plain
// data holders (nothing is laid out or drawn, so a raycast finds nothing), and SceneManager, whose
// scene list the host fills with the code that builds each scene.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        float fill = 1f;
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current { get; } = new EventSystem();
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults) { }
    }

    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem) { }
        public Vector2 position;
        public Vector2 pressPosition;
    }

    public struct RaycastResult { }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The build settings: index i builds scene i.</summary>
        public static readonly List<Action> scenes = new List<Action>();

        /// <summary>At the end of the frame, destroys the scene's objects and builds scene i again.</summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.pendingScene = sceneBuildIndex;
    }
}

namespace UnityEngine.Rendering { }

namespace UnityEngine.SocialPlatforms { }
