// Stand-in for Unity's Vector2: a 2D float vector (only what the scripts use).
namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }
}
