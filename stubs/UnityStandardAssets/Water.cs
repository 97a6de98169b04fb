// Stand-in for the Standard Assets water: its mode, texture size and the layers it reflects and refracts.
using UnityEngine;

namespace UnityStandardAssets.Water
{
    public class Water : MonoBehaviour
    {
        public enum WaterMode { Simple = 0, Reflective = 1, Refractive = 2 }

        public WaterMode waterMode = WaterMode.Refractive;
        public int textureSize = 256;
        public LayerMask reflectLayers = -1;
        public LayerMask refractLayers = -1;
    }
}
