using UnityEngine;

[RequireComponent(typeof(Camera))]
public class AspectScaler : MonoBehaviour
{
    float unit = 8f; //our game width divided by 2. How wide the screen is.
	
    void Awake()
    {
        Camera mainCam = GetComponent<Camera>();

        mainCam.orthographicSize = ((float)Screen.height / Screen.width) * unit;
        Destroy(this);
    }
}
