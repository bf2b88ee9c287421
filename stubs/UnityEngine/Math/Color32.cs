// Stand-in for Unity's Color32 (the scripts only name it, as an array element type).
namespace UnityEngine
{
    public struct Color32 { }
}
