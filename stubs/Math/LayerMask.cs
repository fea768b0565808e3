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

        public int value { get => m_Mask; set => m_Mask = value; }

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

        /// <summary>Index of a named layer, or -1 when no layer has that name.</summary>
        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName)) return -1;
            for (int i = 0; i < s_LayerNames.Length; i++)
                if (s_LayerNames[i] == layerName) return i;
            return -1;
        }

        /// <summary>Mask with the bits of the named layers; unknown names are skipped.</summary>
        public static int GetMask(params string[] layerNames)
        {
            if (layerNames == null) throw new ArgumentNullException(nameof(layerNames));
            int mask = 0;
            foreach (string name in layerNames)
            {
                int layer = NameToLayer(name);
                if (layer != -1) mask |= 1 << layer;
            }
            return mask;
        }
    }
}
