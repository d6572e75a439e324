// Stand-in for Unity's Time: game time advanced by Host.Frame.
namespace UnityEngine
{
    public static class Time
    {
        static double elapsed;

        public static float deltaTime { get; private set; }

        public static float time
        {
            get { return (float)elapsed; }
        }

        /// <summary>
        /// Advance and Reset are not Unity APIs; in Unity, scripts can only read Time.time and
        /// deltaTime.
        /// </summary>
        internal static void Advance(float step)
        {
            deltaTime = step;
            elapsed += step;
        }

        internal static void Reset()
        {
            deltaTime = 0f;
            elapsed = 0d;
        }
    }
}
