/*
 * Each frame, moves the object by a rightward velocity of speed times SpeedCoef, plus the push
 * vector. SpeedCoef defaults to 0, so the object drifts only by the push until a coefficient is
 * set.
 */
using UnityEngine;

public class GhostMovement : MonoBehaviour
{
    public float speed;
    private float speedCoef;
    private Vector3 direction, pushDirection;

    public Vector3 PushDirection{ set { pushDirection = value; } }
    public float SpeedCoef { set { speedCoef = value; } }
    
    void Start()
    {
        direction = Vector3.right * speed;
    }
	
    void Update ()
    {
        transform.position += Time.deltaTime * (direction * speedCoef + pushDirection); // set position
    }
}
