// Stand-in for Unity's Scene: a loaded scene, known by name.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }
}
