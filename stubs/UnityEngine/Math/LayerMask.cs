// Stand-in for Unity's UnityEngine.LayerMask: plain, only what the game calls (Unity's built-in layers plus the game's named ones).
using System;

namespace UnityEngine
{
    [Serializable]
    public struct LayerMask
    {
        [SerializeField] int m_Mask;

        // Built-in: 0 Default, 1 TransparentFX, 2 Ignore Raycast, 4 Water, 5 UI; the game's own layers from 8 up.
        static readonly string[] s_Names = new string[32];
        static LayerMask()
        {
            s_Names[0] = "Default"; s_Names[1] = "TransparentFX"; s_Names[2] = "Ignore Raycast"; s_Names[4] = "Water"; s_Names[5] = "UI";
            s_Names[8] = "Platform"; s_Names[9] = "Ragdoll"; s_Names[10] = "Surroundings";
        }

        public static int NameToLayer(string layerName) { return Array.IndexOf(s_Names, layerName); }
        public static string LayerToName(int layer) { return layer >= 0 && layer < 32 ? s_Names[layer] ?? "" : ""; }

        public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
        public static implicit operator LayerMask(int intVal) { return new LayerMask { m_Mask = intVal }; }
    }
}
