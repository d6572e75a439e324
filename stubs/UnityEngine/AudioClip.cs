// Stand-in for Unity's AudioClip: a named placeholder with no sound.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }
}
