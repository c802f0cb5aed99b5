/*
 * Keeps the first A* grid graph centred on the player. Once the player initializes, it recentres
 * and rescans at once, then again every second until the player, graph or pathfinder is gone.
 */
using Pathfinding;
using UnityEngine;

public class AstarGrid : MonoBehaviour
{
    private AstarPath path;
    private GridGraph graph;

    Transform t;

    void Awake()
    {
        path = GetComponent<AstarPath>();
        graph = (GridGraph)path.graphs[0];
        Player.OnInitialized += Init;
    }
    void OnDestroy()
    {
        Player.OnInitialized -= Init;
    }
    void Init(Player p)
    {
        t = p.transform;
        graph.center = t.position;
        path.Scan();
        Follow();
    }
    void Follow()
    {
        this.DOAfter(() =>
        {
            if (t == null || graph == null || path == null)
                return;
            graph.center = t.position;
            path.Scan();
            // Each pass schedules the next, so the loop runs for as long as all three references
            // exist.
            Follow();
        }, 1);
    }
}
