/*
 * Small shared helpers: vector conversions, a nearest-entry lookup, InteractionTile lookup from
 * assets loaded once after the assemblies load, delayed callbacks run as coroutines, and a
 * CanvasGroup fade toggle.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Tilemaps;

public static class Extensions
{
    private const string PATH_TO_ITILES = "InteractionTiles";

    [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.AfterAssembliesLoaded)]
    static void Init()
    {
        resItiles = Resources.LoadAll<InteractionTile>(PATH_TO_ITILES).ToList();
    }

    public static Vector3Int To3(this Vector2Int v) => new Vector3Int(v.x, v.y, 0);
    public static Vector3 Unround(this Vector3Int v) => new Vector3(v.x, v.y, v.z);
    /// <summary>
    /// Returns the entry whose place is nearest to h, stopping early at one within 0.01. Entries
    /// 100 or more away are skipped, so with h=150 and places 0 and 20 it returns null, as it does
    /// for an empty list.
    /// </summary>
    public static GeneratedTiles GetClosest(this List<GeneratedTiles> l, float h)
    {
        GeneratedTiles closest = null;
        float closestDistance = 100;

        foreach (GeneratedTiles i in l)
        {
            float distance = Mathf.Abs(h - i.place);

            if (distance < 0.01)
                return i;

            if (distance < closestDistance)
            {
                closestDistance = distance;
                closest = i;
            }
        }

        return closest;
    }
    /// <summary>
    /// Linear search of the loaded InteractionTiles for the first whose tile list contains t;
    /// returns null if none does.
    /// </summary>
    public static InteractionTile GetITile(this Tile t)
    {
        return resItiles.Find(x => x.tiles.Contains(t));
    }
    /// <summary>
    /// Waits in scaled time, so a time scale of zero postpones the action. The action is lost if
    /// the behaviour is destroyed or deactivated first.
    /// </summary>
    public static Coroutine DOAfter(this MonoBehaviour beh, System.Action a, float wait)
    {
        IEnumerator Do()
        {
            yield return new WaitForSeconds(wait);
            a?.Invoke();
        }
        return beh.StartCoroutine(Do());
    }
    public static Coroutine DOAfterOneFrame(this MonoBehaviour beh, System.Action a)
    {
        IEnumerator Do()
        {
            yield return new WaitForEndOfFrame();
            a?.Invoke();
        }
        return beh.StartCoroutine(Do());
    }
    public static Coroutine DOAfterHasStateHauthority(this Fusion.NetworkObject beh, System.Action a)
    {
        IEnumerator Do()
        {
            yield return new WaitUntil(() => beh.HasStateAuthority);
            a?.Invoke();
        }

        // A null object, or one that already has authority, runs the action at once and returns
        // null instead of a coroutine.
        if (beh == null || beh.HasStateAuthority)
        {
            a?.Invoke();
            return null;
        }
        else
            return beh.StartCoroutine(Do());
    }
    public static Vector2 Pos(this Transform t)
    {
        return t.position;
    }
    private static Dictionary<Tile, InteractionTile> itiles = new Dictionary<Tile, InteractionTile>();
    private static List<InteractionTile> resItiles = new List<InteractionTile>();
    public static void Group(this CanvasGroup group, bool a, float spd = .15f, System.Action onComplete = null)
    {
        if (group == null)
            return;

        var t = group.DOFade(a ? 1 : 0, spd);
        group.interactable = a;
        group.blocksRaycasts = a;
        // Interactivity and raycast blocking switch at once, while the alpha changes over spd
        // seconds.
        t.onComplete += () => { onComplete?.Invoke(); t.Kill(); };
    }
}
