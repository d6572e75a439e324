// Stand-in for Unity's SystemInfo: the device model the host gives.
namespace UnityEngine
{
    public static class SystemInfo
    {
        public static string deviceModel { get; set; } = "Headless host";
    }
}
