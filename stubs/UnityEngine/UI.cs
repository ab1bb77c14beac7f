// Stand-in for the Unity engine's UI package (UnityEngine.UI) and UnityEngine.Events: graphics
// that keep their colour and text.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text;
    }

    public class Image : Graphic
    {
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
