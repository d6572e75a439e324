// Stand-in for Unity's Caching: there is no download cache to wait for here.
namespace UnityEngine
{
    public static class Caching
    {
        public static bool ready
        {
            get { return true; }
        }
    }
}
