/*
 * Base for components that place decals from a recognised shape.
 */
using UnityEngine;

public abstract class BackgroundDecalManager : MonoBehaviour
{
    public abstract void applyDecals(ShapeRecognition shapeRecognition);
}
