// Stand-in for Unity's SystemLanguage: the device languages a host can give.
namespace UnityEngine
{
    public enum SystemLanguage
    {
        English,
        French,
        German,
        Italian,
        Portuguese,
        Spanish,
        Unknown
    }
}
