// Stand-in for Unity's UI package (Text, Image, Canvas, CanvasScaler, GridLayoutGroup): each keeps
// what is set on it; the start prints the texts and images as the screen.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
        public int fontSize = 14;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Canvas : Behaviour { }

    public class CanvasScaler : Behaviour
    {
        public Vector2 referenceResolution = new Vector2(800, 600);
    }

    public class GridLayoutGroup : Behaviour
    {
        public Vector2 cellSize = new Vector2(100, 100);
    }
}
