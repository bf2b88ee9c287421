// Stand-in for Unity's Rect: a 2D rectangle given by its corner and size (GUI layout, camera
// viewports, hit tests).
namespace UnityEngine
{
    public struct Rect
    {
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

        public float x { get; }
        public float y { get; }
        public float width { get; }
        public float height { get; }

        // The corner's edges belong to the rectangle, the far edges do not.
        public bool Contains(Vector2 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
    }
}
