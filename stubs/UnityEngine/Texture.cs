// Stand-in for Unity's Texture: a blank, named placeholder; nothing is drawn.
namespace UnityEngine
{
    public class Texture : Object
    {
    }
}
