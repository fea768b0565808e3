// Stand-in for Unity's UnityEngine.LayerMask (core module): only the members this project uses.
namespace UnityEngine
{
    /// <summary>Bit mask of the 32 layers (bit n is layer n); converts to and from int. Named
    /// layers: 0 Default, 1 TransparentFX, 2 Ignore Raycast, 4 Water, 5 UI; the rest have no name
    /// ("").</summary>
    public struct LayerMask
    {
        static readonly string[] Names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

        int bits;

        public static implicit operator int(LayerMask mask) => mask.bits;
        public static implicit operator LayerMask(int bits) => new LayerMask { bits = bits };

        /// <summary>Name of a layer index; "" for an unnamed layer or an index outside 0..31.</summary>
        public static string LayerToName(int layer) => layer >= 0 && layer < Names.Length ? Names[layer] : "";
    }
}
