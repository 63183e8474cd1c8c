// Stand-in for A* Pathfinding Project's Pathfinding.SimpleSmoothModifier (A* Pathfinding plug-in): smoothing settings only (paths are straight here).
using UnityEngine;

namespace Pathfinding
{
    public class SimpleSmoothModifier : MonoBehaviour
    {
        public float maxSegmentLength = 2f;
        public int iterations = 2;
        public float strength = 0.5f;
    }
}
