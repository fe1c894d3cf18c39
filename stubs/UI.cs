// Stand-in for Unity's UI and event system (not Unity's code): the state of texts, images, buttons
// and sliders, which the example's `show` prints; nothing is drawn.
namespace UnityEngine.UI
{
    public enum HorizontalWrapMode { Wrap, Overflow }

    public class Text : Behaviour
    {
        public string text = "";
        public bool resizeTextForBestFit;
        public HorizontalWrapMode horizontalOverflow;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        Sprite over;
        public Sprite overrideSprite { get => over != null ? over : sprite; set => over = value; }
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class Slider : Behaviour
    {
        public float value;
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
        public GameObject selectedObject;
    }
}
