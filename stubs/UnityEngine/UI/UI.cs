// Stand-ins for UnityEngine.UI: Text, Image and RawImage hold what they show; Button and Scrollbar
// are plain components.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public float fillAmount = 1f;
    }

    public class RawImage : Behaviour
    {
        public Texture texture;
    }

    public class Button : Behaviour
    {
    }

    public class Scrollbar : Behaviour
    {
    }
}
