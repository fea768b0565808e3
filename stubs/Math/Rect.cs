// Stand-in for Unity's UnityEngine.Rect (core module): only the members this project uses.
namespace UnityEngine
{
    /// <summary>2D rectangle of x, y (its lowest corner), width and height.</summary>
    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            Set(x, y, width, height);
        }

        public void Set(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public Vector2 position => new Vector2(x, y);

        public float xMin => x;
        public float yMin => y;
        public float xMax => x + width;
        public float yMax => y + height;

        /// <summary>True when point lies inside: the low edges count, the high edges do not.</summary>
        public bool Contains(Vector2 point) =>
            point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
    }
}
