// Stand-in for Unity's UnityEngine.LayerMask (core module): only the members this project uses, plus its plain core.
using System;

namespace UnityEngine
{
    /// <summary>Bit mask of the 32 layers (bit n is layer n); converts to and from int. Layer
    /// names are Unity's defaults: 0 Default, 1 TransparentFX, 2 Ignore Raycast, 4 Water, 5 UI,
    /// every other layer unnamed ("").</summary>
    [Serializable]
    public struct LayerMask
    {
        int m_Mask;

        static readonly string[] s_LayerNames = BuildLayerNames();

        static string[] BuildLayerNames()
        {
            string[] names = new string[32];
            for (int i = 0; i < names.Length; i++) names[i] = string.Empty;
            names[0] = "Default";
            names[1] = "TransparentFX";
            names[2] = "Ignore Raycast";
            names[4] = "Water";
            names[5] = "UI";
            return names;
        }

        public static implicit operator int(LayerMask mask) => mask.m_Mask;
        public static implicit operator LayerMask(int intVal)
        {
            LayerMask mask;
            mask.m_Mask = intVal;
            return mask;
        }

        /// <summary>Name of a layer index; "" for an unnamed layer or an index outside 0..31.</summary>
        public static string LayerToName(int layer)
        {
            if (layer < 0 || layer >= s_LayerNames.Length) return string.Empty;
            return s_LayerNames[layer];
        }
    }
}
