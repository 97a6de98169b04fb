// Stand-in for PigeonCoopToolkit's trail renderer: whether it emits, and its lifetime and colour.
using UnityEngine;

namespace PigeonCoopToolkit.Effects.Trails
{
    [System.Serializable]
    public class PCTrailRendererData
    {
        public float Lifetime = 1f;
        public Gradient ColorOverLife = new Gradient();
    }

    public class Trail : MonoBehaviour
    {
        public bool Emit = true;
        public PCTrailRendererData TrailData = new PCTrailRendererData();
    }
}
