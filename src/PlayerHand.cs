using UnityEngine;
using UnityEngine.InputSystem;

public class PlayerHand : MonoBehaviour
{
    /// <summary>
    /// Where the player aims: toward the pointer, right until it moves.
    /// </summary>
    public Vector2 dir = Vector2.right;
    public Vector3 DIR => dir;
    public float spinSpeed = 1080;
    bool rotating;

    void Update()
    {
        // The camera keeps the player at the screen's centre, so the pointer's offset from it is the aim.
        Vector2 pointer = Mouse.current.position.ReadValue();
        if (pointer != Vector2.zero) dir = pointer.normalized;

        float angle = rotating ? transform.eulerAngles.z + spinSpeed * Time.deltaTime : System.MathF.Atan2(dir.y, dir.x) * 180 / Mathf.PI;
        transform.eulerAngles = new Vector3(0, 0, angle);
    }

    public void Rotate() => rotating = true;
    public void StopRotating() => rotating = false;
}
