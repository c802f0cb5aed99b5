/*
 * One hit's damage, direction and burn or freeze flags; the copy constructor copies all four
 * fields.
 */
using UnityEngine;

[System.Serializable]
public class DamageInfo
{
    public int damage;
    public Vector3 dir;
    public bool burn;
    public bool freeze;

    public DamageInfo() { }

    public DamageInfo(DamageInfo other)
    {
        damage = other.damage;
        dir = other.dir;
        burn = other.burn;
        freeze = other.freeze;
    }
}
