/*
 * Base for shapes defined by a vertex path: subclasses fill vertices, and this class samples
 * evenly spaced points along the path and draws it as gizmos.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class ShapeRecognitionLineBased : ShapeRecognition
{
    protected Vector3[] vertices;

    public override List<Vector3> getEffectPositionList()
    {
        List<Vector3> positions = new List<Vector3>();
        float time = 0;

        int vertexIndex = 1;
        do
        {
            Vector3 direction = vertices[vertexIndex] - vertices[vertexIndex-1];
            Vector3 lineSegmentStart = vertices[vertexIndex-1] + time * direction.normalized;

            float lineSegmentLength = direction.magnitude;
            direction = direction.normalized * effectDistance;

            while(time < lineSegmentLength)
            {
                positions.Add(lineSegmentStart);
                lineSegmentStart += direction;
                time += effectDistance;
            }
            time -= lineSegmentLength;    
            vertexIndex ++;
        } while(vertexIndex < vertices.Length);

        return positions;
    }

    public Vector3[] getVertices() { return vertices; }

    protected override void OnDrawGizmos()
    {
        if(vertices == null)
            return;
            
        Gizmos.color = Color.red;
        for(int i = 1; i < vertices.Length; i++)
            Gizmos.DrawLine(vertices[i-1], vertices[i]);
    }
}
