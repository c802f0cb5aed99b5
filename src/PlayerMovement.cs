using DG.Tweening;
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    public bool frozen;

    /// <summary>
    /// Pushes the player force units along dir over 0.15 seconds.
    /// </summary>
    public void Knock(Vector2 dir, float force)
    {
        transform.DOMove(transform.position + (Vector3)(dir * force), 0.15f);
    }
}
