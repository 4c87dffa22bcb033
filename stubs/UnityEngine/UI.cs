// Stand-in for Unity's UI package, not Unity: the components hold their settings and text; nothing
// is drawn.
namespace UnityEngine.UI
{
    public class CanvasScaler : Component
    {
        public enum ScaleMode { ScaleWithScreenSize }

        public enum ScreenMatchMode { MatchWidthOrHeight }

        public ScaleMode uiScaleMode;
        public ScreenMatchMode screenMatchMode;
        public float matchWidthOrHeight;
    }

    public class Text : Component
    {
        public string text;
        public Color color;
        public Font font;
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class InputField : Component
    {
        public string text = "";
    }
}
