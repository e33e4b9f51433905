// Stand-ins for UnityEngine.UI: Text, Image, RawImage, Button and Scrollbar hold what they show.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class RawImage : Behaviour
    {
        public Texture texture;
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Scrollbar : Behaviour
    {
        public float value = 1f;
    }
}
