// Stand-in for Unity's Rect: a 2D rectangle given by position and size (GUI layout and hit tests).
namespace UnityEngine
{
    public struct Rect
    {
        private float m_X, m_Y, m_Width, m_Height;

        public Rect(float x, float y, float width, float height) { m_X = x; m_Y = y; m_Width = width; m_Height = height; }

        public float x { get => m_X; set => m_X = value; }
        public float y { get => m_Y; set => m_Y = value; }
        public float width { get => m_Width; set => m_Width = value; }
        public float height { get => m_Height; set => m_Height = value; }

        // Left and top edges are inside, right and bottom edges are not.
        public bool Contains(Vector2 point) =>
            point.x >= m_X && point.x < m_X + m_Width && point.y >= m_Y && point.y < m_Y + m_Height;
    }
}
