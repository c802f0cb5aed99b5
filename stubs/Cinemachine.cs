// Stand-ins for Cinemachine's impulse source and the A* Pathfinding grid (Cinemachine, Pathfinding), not their
// code: they keep what was asked of them (impulses, scans, the grid's centre) and move no camera or graph.
using UnityEngine;

namespace Cinemachine
{
    public class CinemachineImpulseSource : MonoBehaviour
    {
        public int impulses;
        public void GenerateImpulse() => impulses++;
    }
}

namespace Pathfinding
{
    public class NavGraph { }

    public class GridGraph : NavGraph
    {
        public Vector3 center;
    }
}

public class AstarPath : MonoBehaviour
{
    public Pathfinding.NavGraph[] graphs;
    public int scans;
    public void Scan() => scans++;
}
