// Stand-in for Unity's UI InputField: the text the player typed.
namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        public string text = string.Empty;
    }
}
