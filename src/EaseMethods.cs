/*
 * Sine ease-out: 0 maps to 0 and 1 to 1, rising fastest at first.
 */
using UnityEngine;

public static class EaseMethods
{
    public static float OutSine(float x) => Mathf.Sin(x * Mathf.PI / 2);
}
