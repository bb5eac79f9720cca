/*
 * Data record of a recognised stroke: type, world centre, rotation in degrees, turning direction
 * as 1 or -1, and range; the copy constructor copies every field.
 */
using UnityEngine;

[System.Serializable]
public class Shape
{
    public ShapeType type;  //Public fields for debugging
    public Vector3 center;
    public float rotation;
    public int orientation;
    public float range;

    public Shape() { }
    public Shape(Shape shape)
    {
        this.type = shape.type;
        this.center = shape.center;
        this.rotation = shape.rotation;
        this.orientation = shape.orientation;
        this.range = shape.range;
    }
}
