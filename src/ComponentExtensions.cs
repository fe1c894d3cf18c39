/*
 * Adds Component and float helpers: a RectTransform cast of a component's transform, and linear
 * remapping between two ranges.
 */
using UnityEngine;

static public class ComponentExtensions
{
    static public RectTransform rectTransform(this Component cp)
    {
        return cp.transform as RectTransform;
    }

    static public float Remap(this float value, float from1, float to1, float from2, float to2)
    {
        return (value - from1) / (to1 - from1) * (to2 - from2) + from2;
    }
}
