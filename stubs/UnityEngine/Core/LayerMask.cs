// Stand-in for the Unity engine: LayerMask; layer names other than Unity's built-in ones get the next free user layer (8..31) on first use.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Serializable]
    public struct LayerMask
    {
        static readonly string[] names = new string[32];
        static readonly Dictionary<string, int> layers = new Dictionary<string, int>();

        [SerializeField] int m_Mask;

        static LayerMask()
        {
            Define(0, "Default");
            Define(1, "TransparentFX");
            Define(2, "Ignore Raycast");
            Define(4, "Water");
            Define(5, "UI");
        }

        static void Define(int layer, string name)
        {
            names[layer] = name;
            layers[name] = layer;
        }

        public int value
        {
            get { return m_Mask; }
            set { m_Mask = value; }
        }

        public static implicit operator int(LayerMask mask) => mask.m_Mask;

        public static implicit operator LayerMask(int intVal) => new LayerMask { m_Mask = intVal };

        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName))
            {
                return -1;
            }
            if (layers.TryGetValue(layerName, out int layer))
            {
                return layer;
            }
            // Unity returns -1 for a name that no layer has, but here the name is given the first
            // unnamed layer from 8 to 31. Later NameToLayer and GetMask calls with that name then
            // find it, and -1 comes only once all of those layers are named.
            for (int i = 8; i < 32; i++)
            {
                if (names[i] == null)
                {
                    Define(i, layerName);
                    return i;
                }
            }
            return -1;
        }

        public static string LayerToName(int layer) => layer >= 0 && layer < 32 ? names[layer] ?? string.Empty : string.Empty;

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string n in layerNames)
            {
                int layer = NameToLayer(n);
                if (layer >= 0)
                {
                    mask |= 1 << layer;
                }
            }
            return mask;
        }
    }
}
