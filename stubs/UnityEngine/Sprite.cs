// Stand-in for Unity's Sprite: missing art is a blank, named placeholder.
namespace UnityEngine
{
    public class Sprite : Object
    {
    }
}
