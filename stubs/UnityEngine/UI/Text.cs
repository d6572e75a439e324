// Stand-in for Unity's UI Text: keeps the text it would show.
namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        public string text = string.Empty;
    }
}
