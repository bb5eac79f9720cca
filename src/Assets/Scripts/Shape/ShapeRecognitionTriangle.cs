/*
 * Recognises a triangle from three screen-space strokes and rebuilds it as an equilateral triangle
 * of side range in world space. isShape checks stroke count, turn directions, closure and corner
 * angles, then sets the shape's center, orientation and rotation. parseShape turns those into
 * vertices.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShapeRecognitionTriangle : ShapeRecognitionLineBased
{
    public float sqrLengthCoef;

    float sqrt3;

    protected override void Start()
    {
        base.Start();

        // The fourth slot repeats the first vertex, so the path closes and covers all three sides.
        vertices = new Vector3[4];

        sqrt3 = Mathf.Sqrt(3);
    }

    protected override void parseShape()
    {
        Vector3 direction = rotate(Vector3.right, shape.rotation + 90 - 90*shape.orientation);
          
        direction = rotate(direction, -150 * shape.orientation);
        // range over sqrt3 is the circumradius of an equilateral triangle of side range, so vertex
        // 0 lies on the circumscribed circle.
        vertices[0] = shape.center + direction * range / sqrt3;

        // Undoing the -150 turn sends the first side along the base direction. The next 120-degree
        // turn is the triangle's exterior angle, signed by orientation to set the winding.
        direction = rotate(direction, 150 * shape.orientation);
        vertices[1] = vertices[0] + direction * range;

        direction = rotate(direction, 120 * shape.orientation);
        vertices[2] = vertices[1] + direction * range;

        vertices[3] = vertices[0];
    }

    protected override bool isShape(List<Line_ScreenSpace> lines)
    {
        if(lines.Count != 3)
            return false;

        // Both corners must turn the same way, as they do in a closed triangle.
        if(Mathf.Sign(lines[1].relativeRotation) != Mathf.Sign(lines[2].relativeRotation))
            return false;

        float maxLength = 0;
        for(int i = 0; i < lines.Count; i++)
            if(lines[i].length > maxLength)
                maxLength = lines[i].length;

        // For example, a coefficient of 0.04 allows a gap of 0.2 times the longest stroke.
        if((lines[0].start - lines[2].end).sqrMagnitude > sqrLengthCoef * maxLength * maxLength)
            return false;

        for(int i = 1; i < 3; i++)
        {
            float angle = Mathf.Abs(lines[i].relativeRotation);
            if(angle < 85 || angle > 155)
                return false;
        }

        shape.type = ShapeType.Triangle;

        // The middle stroke's ends weigh a third each and the outer ends a sixth each, summing to
        // 1.
        Vector2 mean = (lines[1].start + lines[1].end)/3 + (lines[0].start + lines[2].end)/6;
        shape.center = Camera.main.ScreenToWorldPoint(mean);
        shape.center.z = zAxis;
        shape.orientation = (int)Mathf.Sign(lines[1].relativeRotation);
        // Spreads each corner's deviation from 120 degrees into the rotation. For orientation 1,
        // corners of 126 and 117 add 2 and -1, so 1 degree.
        shape.rotation = lines[0].relativeRotation 
            + shape.orientation * (Mathf.Abs(lines[1].relativeRotation) - 120) / 3
            + shape.orientation * (Mathf.Abs(lines[2].relativeRotation) - 120) / 3;
        if(shape.orientation == -1)
            shape.rotation = 180 + shape.rotation;

        shape.range = range;

        return true;
    }
}
