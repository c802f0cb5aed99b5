using System.Linq;
using UnityEngine;

public class VoidPortalScript : MonoBehaviour
{
    public static VoidPortalScript Portal;
    public WorldObj world;

    /// <summary>
    /// Sets Portal to the scene's portal to world, or null when there is none.
    /// </summary>
    public static void FindPortal(WorldObj world)
    {
        Portal = FindObjectsOfType<VoidPortalScript>().FirstOrDefault(x => x.world == world);
    }
}
