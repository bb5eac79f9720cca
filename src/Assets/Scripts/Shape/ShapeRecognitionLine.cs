/*
 * Takes a single-segment stroke as a line that starts at the segment's start in world space and
 * points along its relativeRotation, then stores both endpoints, range apart.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShapeRecognitionLine : ShapeRecognitionLineBased
{
    protected override void Start()
    {
        base.Start();
        
        // Holds the line's start and end, which parseShape fills.
        vertices = new Vector3[2];
    }

    protected override void parseShape()
    {
        vertices[0] = shape.center;
        Vector3 direction = rotate(Vector3.right, shape.rotation);

        vertices[1] = vertices[0] + direction * range;
    }

    protected override bool isShape(List<Line_ScreenSpace> lines)
    {
        if(lines.Count != 1)
            return false;

        shape.type = ShapeType.Line;

        shape.center = Camera.main.ScreenToWorldPoint(lines[0].start);
        shape.center.z = zAxis;
        // With only one segment, its relativeRotation serves directly as the line's angle in
        // degrees.
        shape.rotation = lines[0].relativeRotation;
        shape.orientation = 1;
        shape.range = range;
        return true;
    }
}
