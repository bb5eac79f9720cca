/*
 * While the left button is held, keeps this object under the mouse at depth zAxis. It plays or
 * stops every listed particle system only when the button state changes.
 */
using UnityEngine;

public class PointerParticles : MonoBehaviour
{
    public float zAxis;
    public ParticleSystem[] effects;

    bool lastState;

    // Update is called once per frame
    void Update()
    {
        bool newState = false;
        Vector3 position = Vector3.zero;

        if (Input.GetMouseButton(0))
        {
            newState = true;
            position = Input.mousePosition;
        }

        // With the button up, the screen point (0,0) is converted instead, which parks the object
        // at the bottom-left of the view.
        position = Camera.main.ScreenToWorldPoint(position);
        position.z = zAxis;
        transform.position = position;

        if (newState != lastState)
        {
            foreach (ParticleSystem particle in effects)
            {
                if (newState)
                {
                    particle.Play();
                }
                else
                {
                    particle.Stop();
                }
            }
        }
        lastState = newState;
    }
}
