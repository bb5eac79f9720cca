/*
 * Accepts a stroke as a circle when its turns all go the same way, each turn is at most 110
 * degrees, the turns add up to 240 to 480 degrees, and the stroke ends near its start. It then
 * records the centre, direction and start angle. getEffectPositionList walks the circle from that
 * angle and places points effectDistance apart.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShapeRecognitionCircle : ShapeRecognition
{
    public float sqrLengthCoef;

    public override List<Vector3> getEffectPositionList()
    {
        List<Vector3> positions = new List<Vector3>();
        // Chord angle for points effectDistance apart on radius range/2; it is signed so clockwise
        // circles step backwards. With range 2, asin(0.2) gives about 0.403 rad, which yields 16
        // points, and range must be at least 2·effectDistance for asin.
        float stepRotation = 2*Mathf.Asin(effectDistance/range) * shape.orientation;

        float startRotation = shape.rotation * Mathf.Deg2Rad;
        float endRotation = startRotation + 2*Mathf.PI * shape.orientation;

        // The angle falls for clockwise circles, so the comparison flips with orientation.
        for(float currentRotation = startRotation; 
            shape.orientation == 1 ? currentRotation <= endRotation : currentRotation >= endRotation; 
            currentRotation += stepRotation)
        {
            positions.Add(shape.center + 
                new Vector3(Mathf.Cos(currentRotation), Mathf.Sin(currentRotation), 0) * range / 2);
        }
        return positions;
    }

    protected override bool isShape(List<Line_ScreenSpace> lines)
    {
        // A circle needs at least four segments.
        if(lines.Count < 4)
            return false;

        // The direction comes from the second segment; the loop below also starts at 1, so the
        // first segment's turn is never checked.
        float orientation = Mathf.Sign(lines[1].relativeRotation);
        float totalTurn = 0,
            actualTurn;

        for(int i = 1; i < lines.Count; i++)
        {
            if(Mathf.Sign(lines[i].relativeRotation) != orientation)
                return false;

            actualTurn = Mathf.Abs(lines[i].relativeRotation);

            if(actualTurn > 110)
                return false;
        
            totalTurn += actualTurn;
        }

        // Accepts total turning from two-thirds of a loop up to one and a third loops.
        if(totalTurn < 240 || totalTurn > 480)
            return false;


        float totalLength = 0;

        for(int i = 0; i < lines.Count; i++)
            totalLength += lines[i].length;

        // Closure test: the squared gap between the stroke's ends may not exceed sqrLengthCoef
        // times the squared stroke length; a coefficient of 0.04 allows a gap of 20% of the
        // length.
        if((lines[0].start - lines[lines.Count-1].end).sqrMagnitude > sqrLengthCoef * totalLength * totalLength)
            return false;

        shape.type = ShapeType.Circle;

        Vector2 mean = new Vector2();
        for(int i = 0; i < lines.Count; i++)
            mean += lines[i].start + lines[i].end;
            
        // Each segment adds both of its endpoints, so the sum is divided by twice the segment
        // count.
        mean /= 2*lines.Count;

        shape.center = Camera.main.ScreenToWorldPoint(mean);
        shape.center.z = zAxis;
        shape.orientation = (int)orientation;

        Vector2 startPosition = lines[0].start - mean;

        // Start angle of the first point around the screen-space mean; the sign of y makes points
        // below the centre negative, e.g. (0,-1) gives -90.
        totalTurn = Vector2.Angle(startPosition, Vector2.right ) ;
        totalTurn *= Mathf.Sign(startPosition.y);

        shape.rotation = totalTurn;
        shape.range = range;
        return true;
    }

    protected override void OnDrawGizmos()
    {
        Gizmos.color = Color.red;

        Gizmos.DrawWireSphere(shape.center, range/2);
    }
}
