/*
 * A tab holding a Shape, whose image shows its colour darkened according to its place among its
 * sibling tabs.
 */
using UnityEngine;
using UnityEngine.UI;

public class DescriptionTab : MonoBehaviour
{
    public Image coloredSprite;
    private Color color;

    public Shape shape;

    public void setColor(Color color)
    {
        this.color = color;
        notifyChange();
    }

    public void notifyChange()
    {
        Color actualColor = color;
        if (transform.GetSiblingIndex() < transform.parent.childCount - 1)
        {
            // The last sibling keeps its full colour. With four siblings, index 0 is scaled by 0.6
            // and index 2 by 0.8.
            actualColor *= 1f - (transform.parent.childCount - transform.GetSiblingIndex()) * 0.1f;
            actualColor.a = 1f;
        }

        coloredSprite.color = actualColor;
    }
}
