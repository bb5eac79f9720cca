/*
 * Waits a given lifespan after init, then fires the Animator's Destroy trigger; the public Destroy
 * method removes the game object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BackgroundDecal : MonoBehaviour
{
    public void Destroy()
    {
        Destroy(gameObject);
    }

    public void init(float lifeSpan)
    {
        StartCoroutine(animateDecal(lifeSpan));
    }

    IEnumerator animateDecal(float lifeSpan)
    {
        yield return new WaitForSeconds(lifeSpan);
        // The trigger only starts the animation, and the object stays until Destroy is called.
        GetComponent<Animator>().SetTrigger("Destroy");
    }
}
