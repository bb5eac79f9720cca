/*
 * Base for a tab that shows its panel in full colour when enabled and hides it in 75% colour when
 * disabled. Subclasses react to a newly chosen DescriptionTab.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class DisplayTab : MonoBehaviour
{
    public Image coloredSprite;
    public GameObject display;
    public Color color;

    public abstract void notifyDescriptionChange(DescriptionTab tab);

    public virtual void enableDisplay()
    {
        coloredSprite.color = color;
        display.SetActive(true);
    }

    public virtual void disableDisplay()
    {
        Color disabledColor = color * 0.75f;
        disabledColor.a = 1f;
        coloredSprite.color = disabledColor;
        display.SetActive(false);
    }
}
