/*
 * Toggles its GameObject's active state and skips calls that would not change it; it starts out
 * assumed active.
 */
using UnityEngine;
public class EntityDisabler : MonoBehaviour
{
    public Vector2 position => transform.position;
    bool set = true;
    public void Set(bool a)
    {
        if (set == a) return;

        set = a;
        gameObject.SetActive(set);
    }
}
