/*
 * A clickable UI slot that shows the name of one GameObject. Setting Color tints the image and the
 * label, and a click passes the slot to its assigned manager.
 */
using UnityEngine;
using UnityEngine.UI;

public class ContainerGUI : MonoBehaviour
{
    
    private GameObject containedObject;
    private ContainerManager manager;

    public Color Color
    {
        set
        {
            GetComponent<Image>().color = value;
            // Multiplying also scales alpha, so alpha is reset to 1. For example, (1, 0.5, 0.5)
            // gives a label colour of (0.25, 0.125, 0.125, 1).
            Color col = value * 0.25f;
            col.a = 1;
            GetComponentInChildren<Text>().color = col;
        }
    }
    public GameObject ContainedObject
    {
        get { return containedObject; }
        set
        {
            containedObject = value;
            GetComponentInChildren<Text>().text = containedObject.name;
        }
    }
    public ContainerManager Manager { set { manager = value; } }

    public void onClick()
    {
        manager.onContainerClick(this);
    }
}
