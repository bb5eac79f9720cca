/*
 * Base for stroke recognisers on the wizard's object. recognise asks the subclass whether the
 * lines match; on a match it lets the subclass fill shape, then calls the Wizard to cast, so the
 * spell sees the parsed geometry. The Shape property returns copies, so callers can't change the
 * stored shape.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class ShapeRecognition : MonoBehaviour
{
    protected Shape shape = new Shape();

    protected static float effectDistance = 0.4f;
    protected static float zAxis = -8f;

    public ShapeType shapeType;
    public float range;

    Wizard wizard;

    public Shape Shape { get { return new Shape(shape); } }

    protected virtual void Start()
    {
        wizard = GetComponent<Wizard>();
    }

    public bool recognise(List<Line_ScreenSpace> lines)
    {
        bool result = isShape(lines);
        if(result)
        {
            parseShape();
            wizard.castSpell();
        }
        return result;
    }

    protected abstract bool isShape(List<Line_ScreenSpace> lines);
    protected virtual void parseShape(){}

    public abstract List<Vector3> getEffectPositionList();

    protected Vector3 rotate(Vector3 direction, float angle)
    {
        angle = angle * Mathf.Deg2Rad;
        float cos = Mathf.Cos(angle); 
        float sin = Mathf.Sin(angle);
        // Rotates counterclockwise in the XY plane by angle degrees and leaves z at 0, e.g. (1,0)
        // turned by 90 gives (0,1).
        return new Vector3
        {
            x = direction.x*cos - direction.y*sin,
            y = direction.x*sin + direction.y*cos
        };
    }

    protected abstract void OnDrawGizmos();
}
