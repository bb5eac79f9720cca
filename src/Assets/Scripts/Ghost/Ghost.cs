/*
 * Tracks a ghost enemy's health, applies damage scaled by its defences, and drives its status
 * effects and on-screen feedback. Start builds three effect managers indexed by EffectType, fills
 * health, fetches per-damage-type multipliers from GhostDefence, and gives each health bar its own
 * material. Each physics step, FixedUpdate turns effect intensities into fire damage, speed and
 * push, then advances every manager. Update pushes the damage tint and health fraction to the
 * shaders. At zero health the ghost stops, adds its score and starts the death animation; on
 * touching the Shield it stops and attacks, and GhostVisuals.triggerDamage calls damageShield.
 */
using UnityEngine;

public class Ghost : MonoBehaviour
{
    public GhostVisuals visuals;
    public GhostMovement movement;
    public MeshRenderer healthBar, healthBarForeground;
    public int shieldDamage, score;

    public float maxHealth;
    public RezistanceType rezistance;
    public ArmourType armour;

    private Material healthBarMaterial;
    public Animator damageAnimator;
    /// <summary>
    /// Used as the blend factor for the tint in Update, and as a gate in dealDamage: a new hit
    /// restarts the flash only after this falls below 0.01.
    /// </summary>
    public float damageColorIntensity;
    private float health;
    /// <summary>
    /// Multipliers indexed by (int)DamageType; a multiplier of 0 or less makes that type deal no
    /// damage at all.
    /// </summary>
    private float[] defence;
    private Color damageColor = new Color(0, 0, 0, 0);
    private Color[] damageColorTypes;
    private EffectManager[] effectManagers;

    // Use this for initialization
    void Start()
    {
        // One tint per DamageType, indexed by (int)type in dealDamage.
        damageColorTypes = new Color[] { new Color(1, 0.5f, 0.5f, 1), new Color(0.5f, 1, 0.5f, 1), new Color(0.5f, 0.5f, 1, 1), new Color(0.75f, 0.75f, 0.75f, 1) };
        // Indexed by (int)EffectType; FixedUpdate casts the Splash slot to EffectManagerAdditive,
        // so that slot must keep that type.
        effectManagers = new EffectManager[3];
        effectManagers[(int)EffectType.Ignite] = new EffectManagerMax();
        effectManagers[(int)EffectType.Dust] = new EffectManagerMultiply();
        effectManagers[(int)EffectType.Splash] = new EffectManagerAdditive();
        health = maxHealth;
        defence = GhostDefence.getDefence(rezistance, armour);

        // A separate instance is assigned back so the _VisibleProcent updates in Update act on
        // this ghost's bar alone.
        healthBarMaterial = new Material(healthBar.material);
        healthBarMaterial.SetFloat("_VisibleProcent", health / maxHealth);
        healthBar.material = healthBarMaterial;

        Material foregroundMaterial = new Material(healthBarForeground.material);
        // The bar texture repeats once per 100 max health, e.g. maxHealth 250 gives a scale of
        // 2.5.
        foregroundMaterial.SetTextureScale("_MainTex", new Vector2(maxHealth / 100, 1));
        healthBarForeground.material = foregroundMaterial;
    }

    public void dealDamage(float damage, DamageType type)
    {
        // Example: 10 damage with a multiplier of 0.5 removes 5 health.
        damage *= defence[(int)type];
        
        if (damage <= 0f)
            return;

        health -= damage;
        if (damageColorIntensity < 0.01f)
        {
            damageAnimator.SetTrigger("Damage");
            damageColor = damageColorTypes[(int)type];
        }
        
        if (health <= 0)
        {
            // Clamped so the health fraction sent to the bar never goes below 0.
            health = 0;
            movement.enabled = false;

            // Requires exactly one reachable object tagged Score with a Score component.
            GameObject.FindGameObjectWithTag("Score").GetComponent<Score>().addScore(score);
            visuals.triggerDeath();
        }
    }

    public void addEffect(EffectData effect)
    {
        effectManagers[(int)effect.type].addEffect(effect);
    }

    public bool isEffectActive(EffectType type)
    {
        return effectManagers[(int)type].isActive();
    }

    public void damageShield()
    {
        GameObject.FindGameObjectWithTag("Shield").GetComponent<Shield>().takeDamage(shieldDamage);
    }

    void Update()
    {
        visuals.setMaterialColorExtra(Color.Lerp(Color.white, damageColor, damageColorIntensity));
        healthBarMaterial.SetFloat("_VisibleProcent", health / maxHealth);
    }

    void FixedUpdate()
    {
        if(health <= 0)
            return;

        // Ignite intensity acts as damage per second: intensity 4 with a fixedDeltaTime of 0.02
        // deals 0.08 fire damage this step, which may kill the ghost.
        dealDamage(effectManagers[(int)EffectType.Ignite].getIntensity() * Time.fixedDeltaTime, DamageType.Fire);
        movement.SpeedCoef = effectManagers[(int)EffectType.Dust].getIntensity();
        movement.PushDirection = ((EffectManagerAdditive)effectManagers[(int)EffectType.Splash]).getResult();
        
        // Managers advance only after their values were read, so this step used their state from
        // before the update.
        foreach (EffectManager manager in effectManagers)
        {
            manager.update();
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        // Contact only stops the ghost and starts the attack; shield damage is applied separately
        // through damageShield.
        if (collision.gameObject.tag == "Shield")
        {
            movement.enabled = false;
            visuals.triggerAttack();
        }
    }
}
