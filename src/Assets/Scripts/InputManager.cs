/*
 * Records a mouse drag as screen points, splits it into straight segments at sharp turns, and
 * merges segments that are too short. It then gives each segment a length and a signed turn from
 * the one before, and passes the list to every ShapeRecognition. A press clears the state; while
 * the button is held, points are kept only when far enough from the last; release adds the final
 * point and runs the analysis. sqrMinDistance is static and set in Start.
 */
using System.Collections.Generic;
using UnityEngine;

public class InputManager : MonoBehaviour
{
    
    /// <summary>
    /// Compared with the signed squared cosine of each turn; values below it start a new segment.
    /// </summary>
    public float sqrCosLineBreak;
    /// <summary>
    /// Multiplier on sqrMinDistance; segments whose squared length is not above the product are
    /// merged away.
    /// </summary>
    public float sqrIgnoreLine;

    public ShapeRecognition[] shapeRecognitionArray;

    public static float sqrMinDistance;

    List<Vector2> inputPositions = new List<Vector2>();
    List<Line_ScreenSpace> lines = new List<Line_ScreenSpace>();

    // Use this for initialization
    void Start ()
    {
        // Integer division happens before conversion: a width of 1920 gives 24, squared 576, while
        // 1000 gives 12, not 12.5.
        float minDistance = Screen.width / 80;
        sqrMinDistance = minDistance * minDistance;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            inputPositions.Clear();
            lines.Clear();
            addPosition(Input.mousePosition);
        }
        else if (Input.GetMouseButtonUp(0))
        {
            addPosition(Input.mousePosition);
            analyseInput();
        } 
        else if (Input.GetMouseButton(0))
        {
            addPosition(Input.mousePosition);
        }
    }

    private void addPosition(Vector2 position)
    {
        if(inputPositions.Count == 0)
        {
            inputPositions.Add(position);
            return;
        }

        // Keeps adjacent recorded points apart, so one-pixel jitter cannot create tiny direction
        // vectors.
        if((position - inputPositions[inputPositions.Count - 1]).sqrMagnitude > sqrMinDistance)
        {
            inputPositions.Add(position);
        }
    }

    private void OnDrawGizmos()
    {
        // Editor view: green shows the raw path and blue shows the detected segments.
        if (inputPositions.Count < 2) return;

        Gizmos.color = Color.green;
        Vector2 pos1, pos2;
        pos1 = Camera.main.ScreenToWorldPoint(inputPositions[0]);
        for (int i = 1; i < inputPositions.Count; i++)
        {
            pos2 = Camera.main.ScreenToWorldPoint(inputPositions[i]);
            Gizmos.DrawLine(pos1, pos2);
            pos1 = pos2;
        }

        Gizmos.color = Color.blue;
        foreach (Line_ScreenSpace line in lines)
        {
            pos1 = Camera.main.ScreenToWorldPoint(line.start);
            pos2 = Camera.main.ScreenToWorldPoint(line.end);
            Gizmos.DrawLine(pos1, pos2);
        }
    }

    private void analyseInput()
    {
        Vector2 vec1, vec2;
        float cos;

        int lineStart = 0;
        // Needs at least three points to test a turn. A click without movement leaves one point,
        // which yields a single zero-length segment that the merge step removes.
        for (int i = 2; i < inputPositions.Count; i++)
        {
            vec1 = inputPositions[i - 1] - inputPositions[lineStart];
            vec2 = inputPositions[i] - inputPositions[i - 1];

            cos = Vector2.Dot(vec1, vec2);
            // The sign is kept and cos squared is divided by both squared lengths, giving sign
            // times cos²(angle): straight is 1, a 60° turn is 0.25, a right angle is 0 and a
            // reversal is -1.
            float sqrCos = Mathf.Sign(cos) * cos * cos / (vec1.sqrMagnitude * vec2.sqrMagnitude); // cos(alfa) ^ 2

            if (sqrCos < sqrCosLineBreak)
            {
                Line_ScreenSpace line = new Line_ScreenSpace();
                line.start = inputPositions[lineStart];
                line.end = inputPositions[i - 1];
                lines.Add(line);
                // The next segment starts at the corner point, so neighbouring segments share
                // endpoints.
                lineStart = i - 1;
            }
        }

        // The points after the last break always form a final segment.
        Line_ScreenSpace lastLine = new Line_ScreenSpace();
        lastLine.start = inputPositions[lineStart];
        lastLine.end = inputPositions[inputPositions.Count - 1];

        lines.Add(lastLine);

        for (int i = 0; i < lines.Count; i++)
        {
            vec1 = lines[i].end - lines[i].start;

            if (vec1.sqrMagnitude > sqrIgnoreLine * sqrMinDistance)
                continue;

            // The removed segment's start is handed to the next segment so the chain stays
            // connected; a short last segment is simply dropped.
            if (i != lines.Count - 1)
            {
                lines[i + 1].start = lines[i].start;
            }

            lines.RemoveAt(i);
            // Steps back so the segment that moved into this index is checked too.
            i--;
        }

        // The first segment's rotation is measured from the +x axis, and each later one from the
        // previous segment.
        vec1 = Vector2.right;
        for (int i = 0; i < lines.Count; i++)
        {
            vec2 = lines[i].end - lines[i].start;
            lines[i].length = vec2.magnitude;
            lines[i].relativeRotation = Vector2.Angle(vec1, vec2);
            // Vector2.Angle gives 0 to 180 degrees, and the cross-product sign makes
            // counter-clockwise turns positive, e.g. moving right then up gives +90.
            lines[i].relativeRotation *= Mathf.Sign(vec1.x * vec2.y - vec1.y * vec2.x);
            vec1 = vec2;
        }

        foreach (ShapeRecognition shape in shapeRecognitionArray)
        {
            // Every recogniser gets the same list instance.
            shape.recognise(lines);
        }
    }
}

/// <summary>
/// A class rather than a struct, so the merge step can change list entries in place.
/// </summary>
public class Line_ScreenSpace
{
    public Vector2 start, end;
    public float relativeRotation, length;
}
