/*
 * Loads the EntityHealthBar prefab from Resources on every access of the property.
 */
using UnityEngine;

public static class EntityExtensions
{
    public static GameObject EntityHealthBar => Resources.Load<GameObject>("EntityHealthBar");
}
