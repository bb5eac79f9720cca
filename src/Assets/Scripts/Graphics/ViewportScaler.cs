/*
 * Once at start, sets the camera viewport height to its width times the screen's width-to-height
 * ratio, then removes this component.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class ViewportScaler : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
		Camera mainCam = GetComponent<Camera>();

        Rect newrect = mainCam.rect;
        newrect.height = newrect.width * Screen.width/Screen.height;
        mainCam.rect = newrect;

        Destroy(this);
    }
}
