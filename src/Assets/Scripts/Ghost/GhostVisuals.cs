/*
 * Gives each ghost one material copy shared by all its child sprites, orders those sprites by
 * vertical position, and updates shader inputs every frame. While cutout is positive, Update sends
 * a matrix that maps world points into the pivot's frame, plus the cutout factor. Ignite particle
 * emission follows Ghost.isEffectActive each frame. Attack and death triggers go to the root
 * Animator and to every child VisualComponentController, and triggerDamage forwards to
 * Ghost.damageShield.
 */
using UnityEngine;

public class GhostVisuals : MonoBehaviour
{
    public Material baseMaterial;
    public ParticleSystem[] igniteEffectParticles, dustEffectParticles, splashEffectParticles;
    public Transform pivot;
    public float cutout;

    protected Material material;
    private VisualComponentController[] childrenVisualControllers;
    private Animator animator;
    private Ghost ghostStats;

    private Matrix4x4 constantMatrix;

    void Start()
    {
        material = new Material(baseMaterial);
        float scale = 1.2f;
        // Each ghost gets a random 0–1 offset in x and y; the 1.2 scale is divided by the object's
        // local scale, e.g. localScale.x of 2 gives 0.6.
        constantMatrix = Matrix4x4.TRS(new Vector3(Random.Range(0f,1f), Random.Range(0f,1f)), Quaternion.identity, new Vector3(scale / transform.localScale.x, scale / transform.localScale.y, 1)); // HARD CODED

        // Maps height into the short range: y equal to maxY gives 0 and y equal to maxY minus
        // deltaY gives 32767, so lower ghosts draw above higher ones while y stays within that
        // band.
        short z = (short)((-transform.position.y + EnemySpawn.maxY) / EnemySpawn.deltaY * short.MaxValue);

        foreach (SpriteRenderer child in transform.GetComponentsInChildren<SpriteRenderer>())
        {
            // All sprites share this one material, so tint and cutout reach every child at once.
            child.material = material;
            child.sortingOrder = z; // HARD CODED
        }
        childrenVisualControllers = transform.GetComponentsInChildren<VisualComponentController>();
        animator = GetComponent<Animator>();
        // GetComponentInChildren also searches this object itself.
        ghostStats = transform.GetComponentInChildren<Ghost>();
    }

    void Update ()
    {
        if (cutout > 0)
        {
            // Read right to left: translate by the negated pivot position, undo the pivot's
            // rotation, then apply the constant offset and scale.
            Matrix4x4 mat = constantMatrix * Matrix4x4.TRS(Vector3.zero, Quaternion.Inverse(pivot.rotation), Vector3.one) * Matrix4x4.TRS(-pivot.position, Quaternion.identity, Vector3.one);
            material.SetMatrix("_Rotation", mat);
            material.SetFloat("_CutoutFactor", cutout);
        }
        // Emission is set every frame, so particles stop as soon as the ignite effect ends.
        bool ignite = ghostStats.isEffectActive(EffectType.Ignite);
        foreach (ParticleSystem effect in igniteEffectParticles)
        {
            ParticleSystem.EmissionModule module = effect.emission;
            module.enabled = ignite;
        }
    }

    public void setMaterialColorExtra(Color color)
    {
        material.SetColor("_ColorTint", color);
    }

    public void triggerAttack()
    {
        animator.SetTrigger("Attack");
        foreach (VisualComponentController child in childrenVisualControllers)
        {
            child.triggerAttack();
        }
    }

    public void triggerDeath()
    {
        animator.SetTrigger("Death");
        foreach (VisualComponentController child in childrenVisualControllers)
        {
            child.triggerDeath();
        }
    }

    public void triggerDamage()
    {
        // Shield damage lands when this is called, not when the ghost first touches the shield.
        ghostStats.damageShield();
    }

    public void Destroy()
    {
        // Resolves to the Object.Destroy overload with a parameter and removes the whole ghost.
        Destroy(gameObject);
    }
}
