// Stand-in for Unity's UI types, not Unity: only the members that the scripts in src/ call.
namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Button : MonoBehaviour
    {
    }

    public class Text : MonoBehaviour
    {
        public string text;
    }

    public class Scrollbar : MonoBehaviour
    {
        public float size;
        public RectTransform handleRect;
    }
}

namespace UnityEngine.SceneManagement
{
    // Stand-in: this namespace only needs to exist for the using line of HUD.cs.
    internal class UsingOnly
    {
    }
}

namespace UnityEngine.SocialPlatforms
{
    // Stand-in: this namespace only needs to exist for the using line of Customize.cs.
    internal class UsingOnly
    {
    }
}
