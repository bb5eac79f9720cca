/*
 * Recognises a Z from three strokes and rebuilds it in world space. The top and bottom sides have
 * length range, and the diagonal between them is range times sqrt2. isShape checks stroke count,
 * alternating turns, stroke length ratios and corner angles, then sets the center, orientation and
 * rotation. parseShape turns those into four vertices.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShapeRecognitionZed : ShapeRecognitionLineBased
{
    public float lengthThresholdMin;
    public float lengthThresholdMax;

    float sqrt2;

    protected override void Start()
    {
        base.Start();

        vertices = new Vector3[4];

        sqrt2 = Mathf.Sqrt(2);
    }

    protected override void parseShape()
    {
        Vector3 direction = rotate(Vector3.right, shape.rotation);

        direction = rotate(direction, 135 * shape.orientation);
        // The vertices are corners of a square of side range, so the first lies half a diagonal,
        // range times sqrt2 over 2, from the center.
        vertices[0] = shape.center + direction * range * sqrt2 / 2;

        direction = rotate(direction, -135 * shape.orientation);
        vertices[1] = vertices[0] + direction * range;

        direction = rotate(direction, -135 * shape.orientation);
        // The diagonal spans the square, so its length is range times sqrt2.
        vertices[2] = vertices[1] + direction * range * sqrt2;

        direction = rotate(direction, 135 * shape.orientation);
        vertices[3] = vertices[2] + direction * range;
    }

    protected override bool isShape(List<Line_ScreenSpace> lines)
    {
        if(lines.Count != 3)
            return false;

        // A Z turns one way, then the other, so its two corner signs must differ.
        if(Mathf.Sign(lines[1].relativeRotation) == Mathf.Sign(lines[2].relativeRotation))
            return false;

        // i takes 0 then 2, so only the outer strokes are compared with the middle one. With min
        // 0.5 and max 1.5, a middle stroke of 100 allows outer strokes from 50 to 150.
        for(int i = 0; i < 3; i +=2)
            if(lines[i].length < lengthThresholdMin * lines[1].length 
                || lines[i].length > lengthThresholdMax * lines[1].length)
                    return false;

        for(int i = 1; i < 3; i++)
        {
            float angle = Mathf.Abs(lines[i].relativeRotation);
            if(angle < 100 || angle > 170)
                return false;
        }

        shape.type = ShapeType.Zed;

        // The middle stroke's ends weigh a third each and the outer ends a sixth each, summing to
        // 1.
        Vector2 mean = (lines[1].start + lines[1].end)/3 + (lines[0].start + lines[2].end)/6;
        shape.center = Camera.main.ScreenToWorldPoint(mean);
        shape.center.z = zAxis;
        shape.orientation = (int)Mathf.Sign(lines[2].relativeRotation);
        // The target corner is 135 degrees; the first corner's excess is subtracted and the
        // second's added, a third each. For orientation 1, corners of 141 and 129 give -2 and -2,
        // so -4.
        shape.rotation = lines[0].relativeRotation 
            - shape.orientation * (Mathf.Abs(lines[1].relativeRotation) - 135) / 3
            + shape.orientation * (Mathf.Abs(lines[2].relativeRotation) - 135) / 3;
        shape.range = range;

        return true;
    }
}
