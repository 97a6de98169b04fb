// Stand-in for the cakeslice outline effect: an outline on a 3D object and the camera effect that
// draws outlines; both are switched on and off through enabled.
using UnityEngine;

namespace cakeslice
{
    public class Outline : MonoBehaviour { }

    public class OutlineEffect : MonoBehaviour { }
}
