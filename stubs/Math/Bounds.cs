// Stand-in for Unity's UnityEngine.Bounds (core module): only the members this project uses.
namespace UnityEngine
{
    /// <summary>Axis-aligned box kept as its lowest and highest corners.</summary>
    public struct Bounds
    {
        public Vector3 min { get; private set; }
        public Vector3 max { get; private set; }

        public Vector3 center => (min + max) * 0.5f;
        public Vector3 size => max - min;

        public void SetMinMax(Vector3 min, Vector3 max)
        {
            this.min = min;
            this.max = max;
        }
    }
}
