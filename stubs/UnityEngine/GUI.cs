// Stand-in for Unity's immediate-mode GUI: it draws nothing; each call records what it shows in Engine.Shown,
// and a button answers true once when the host has asked to click it.
namespace UnityEngine
{
    public static class GUI
    {
        public static Color color = Color.white;
        public static bool enabled = true;

        public static void Label(Rect position, string text) { Engine.Show(text); }

        public static void Box(Rect position, string text)
        {
            if (text != string.Empty)
                Engine.Show(text);
        }

        public static bool Button(Rect position, string text) { return Engine.Clicked(text, null); }
        public static bool Button(Rect position, Texture image) { return Engine.Clicked(null, image); }
        public static bool Button(Rect position, GUIContent content) { return Engine.Clicked(content.text, content.image); }

        public static void DrawTexture(Rect position, Texture image)
        {
            Engine.Show("image " + Describe(image) + " drawn " + position.width + "x" + position.height);
        }

        internal static string Describe(Texture image)
        {
            return image == null ? "(none)" : image.name + " " + image.width + "x" + image.height;
        }
    }

    public static class GUILayout
    {
        public static void Label(string text) { Engine.Show(text); }
        public static void Label(Texture image, params GUILayoutOption[] options) { Engine.Show("image " + GUI.Describe(image)); }
        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
        /// <summary>
        /// Returns the position it is given, so the view never scrolls here, whereas Unity returns
        /// the position after the user's scrolling.
        /// </summary>
        public static Vector2 BeginScrollView(Vector2 scrollPosition) { return scrollPosition; }
        public static void EndScrollView() { }
        /// <summary>
        /// The width is ignored here, whereas Unity's option carries it into the layout.
        /// </summary>
        public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
        public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
    }

    public sealed class GUILayoutOption
    {
    }

    public sealed class GUIContent
    {
        public string text;
        public Texture image;

        public GUIContent(string text, Texture image = null)
        {
            this.text = text;
            this.image = image;
        }
    }
}
