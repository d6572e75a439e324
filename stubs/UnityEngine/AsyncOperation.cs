// Stand-in for Unity's AsyncOperation: scene operations here finish by the end of the frame.
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }
}
