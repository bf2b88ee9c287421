// Stand-in for Unity's Vector4 (the scripts only name it, as a return type).
namespace UnityEngine
{
    public struct Vector4 { }
}
