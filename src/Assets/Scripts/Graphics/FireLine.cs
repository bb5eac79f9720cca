/*
 * Plain data for a line segment with a start, an end, a creation time, a duration and a gradient.
 */
using UnityEngine;

public class FireLine
{
    public float creationTime;
    public float duration;
    public Vector2 start, end;
    public float gradient;
}
