// Stand-in for Unity's Coroutine: the handle StartCoroutine returns; yielding it waits for its end.
namespace UnityEngine
{
    public class Coroutine : YieldInstruction
    {
        internal bool isDone;
    }
}
