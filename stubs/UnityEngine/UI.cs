// Stand-in for the Unity engine's UI and event-system types, and the scene-management namespace
// (not Unity itself).
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Image : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Button : Component { }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}

namespace UnityEngine.SceneManagement
{
    // Holds the namespace that the share demo names; nothing in it is called.
    public static class SceneManager { }
}
