/*
 * Places the player when the player initializes. After a death it clears the flag and spawns at
 * the portal of the last recorded VB. Otherwise it uses the saved position, if the world keeps
 * positions and that position is not zero, and falls back to spawnPoint. About 0.1 s later it
 * calls the world loader's Unload and the fader's FadeOut.
 */
using UnityEngine;

public class HubManager : MonoBehaviour
{
    public Transform spawnPoint;
    private void Start()
    {
        Player.OnInitialized += Init;
    }
    private void OnDestroy()
    {
        Player.OnInitialized -= Init;
    }
    public void Init(Player player)
    {
        this.DOAfter(() =>
        {
            WorldLoadingManager.instance.Unload();
            Fader.Instance.FadeOut(null);
        }, 0.1f);
        var s = GameManager.CurrentSave;
        if (s.IsDead)
        {
            s.IsDead = false;
            VoidPortalScript.FindPortal(s.GetVB(s.lastVB));
            Player.OnSpawn?.Invoke(VoidPortalScript.Portal.transform.position);
        }
        else if (SceneInformation.instance.world.SavePosition && s.lastPos != Vector2.zero)
        {
            Player.OnSpawn?.Invoke(s.lastPos);
        }
        else if (spawnPoint) SpawnPlayer();
    }

    public void SpawnPlayer() => Player.OnSpawn?.Invoke(spawnPoint.position);
}
