/*
 * Drives an Animator. It fires the "Random" trigger at random intervals between delayMin and
 * delayMax seconds, and fires the "Attack" or "Death" trigger on request.
 */
using UnityEngine;

public class VisualComponentController : MonoBehaviour
{

    public float delayMin, delayMax;
    private float nextRandom;
    private Animator animator;

    // Use this for initialization
    void Start()
    {
        animator = GetComponent<Animator>();
        nextRandom = Time.time + Random.Range(delayMin, delayMax);
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.time > nextRandom)
        {
            animator.SetTrigger("Random");
            // The next deadline is measured from now rather than from the missed one, so a slow
            // frame never causes a burst of catch-up triggers.
            nextRandom = Time.time + Random.Range(delayMin, delayMax);
        }
    }

    public void triggerAttack()
    {
        animator.SetTrigger("Attack");
    }

    public void triggerDeath()
    {
        animator.SetTrigger("Death");
    }
}
