/*
 * Spawns the spell and staff prefabs chosen for the attached ShapeRecognition's shape type, tints
 * sprites by damage type, and runs casting on a cooldown. Whenever the modifier list changes, all
 * modifiers are applied again to fresh copies of the base data. Update counts the cooldown down
 * and shows it on the bar, and castSpell fires only once it reaches zero.
 */
using System.Collections.Generic;
using UnityEngine;

public class Wizard : MonoBehaviour {
    private Spell spell;
    private Animator staff;

    public Animator wizardAnimator;
    public Transform staffHand;
    public GameObject cooldownBar;
    public SpriteRenderer[] coloredSprites;

    private Material cooldownBarMaterial;
    private Animator cooldownBarAnimator;

    private List<SpellModifier> spellModifiers = new List<SpellModifier>();

    private ShapeRecognition shapeRecognition;

    private SpellData baseSpellData;
    private EffectData[] baseEffectsData;
    private float cooldown;
    private float baseCooldown;

    /// <summary>
    /// Indexed by the damage type's integer value, so only the first three enum values have a
    /// color.
    /// </summary>
    private static Color[] elementColors = {
        new Color(1f, 0.361f, 0.361f),
        new Color(0.361f, 1f, 0.361f),
        new Color(0.361f, 0.361f, 1f)
    };

    private void Awake() {
        shapeRecognition = GetComponent<ShapeRecognition>();

        spell = Instantiate(ResourceManager.getActiveSpell(shapeRecognition.shapeType)).GetComponent<Spell>();
        spell.transform.SetParent(transform, false);

        staff = Instantiate(ResourceManager.getActiveStaff(shapeRecognition.shapeType)).GetComponent<Animator>();
        staff.transform.SetParent(staffHand, false);

        // Keeps the prefab's data as the base; updateModifiers then gives the spell new copies, so
        // the base itself is never modified.
        baseSpellData = spell.spellData;
        baseEffectsData = spell.effectsData;
        updateModifiers();

        // Read after modifiers are applied, and set full, so the first cast must wait a whole
        // cooldown.
        baseCooldown = spell.spellData.cooldown;
        cooldown = baseCooldown;

        foreach (SpriteRenderer sprite in coloredSprites)
            sprite.color = elementColors[(int) baseSpellData.damageType];

        MeshRenderer bar = cooldownBar.GetComponent<MeshRenderer>();
        cooldownBarMaterial = bar.material;
        cooldownBarAnimator = cooldownBar.GetComponent<Animator>();
    }

    public void addSpellModifier(SpellModifier spellModifier) {
        spellModifiers.Add(spellModifier);
        updateModifiers();
    }

    public void removeSpellModifier(SpellModifier spellModifier) {
        spellModifiers.Remove(spellModifier);
        updateModifiers();
    }

    private void updateModifiers() {
        // Starting from copies each time keeps modifiers from stacking, and removing one simply
        // rebuilds without it.
        SpellData spellData = new SpellData(baseSpellData);
        EffectData[] effectData = new EffectData[baseEffectsData.Length];
        for (int i = 0; i < effectData.Length; ++i)
            effectData[i] = new EffectData(baseEffectsData[i]);
        // Modifiers run in the order they were added, each seeing the previous one's changes.
        foreach (SpellModifier spellModifier in spellModifiers)
            spellModifier.applyModifiers(ref spellData, ref effectData);

        spell.spellData = spellData;
        spell.effectsData = effectData;

        shapeRecognition.range = spellData.range;
    }

    private void Update() {
        cooldown -= Time.deltaTime;
        // Example: baseCooldown 2 and cooldown 0.5 give 0.75 of the bar; once cooldown goes
        // negative, the clamp holds it at 1.
        cooldownBarMaterial.SetFloat("_VisibleProcent", Mathf.Clamp(1 - (cooldown / baseCooldown), 0, 1));
        cooldownBarAnimator.SetBool("Ready", cooldown <= 0);
    }

    public void castSpell() {
        if (cooldown <= 0) {
            spell.cast(shapeRecognition);
            wizardAnimator.SetTrigger("Cast");
            // Reread at each cast because modifiers may have changed the cooldown since the last
            // one.
            baseCooldown = spell.spellData.cooldown;
            cooldown = baseCooldown;
        }
    }

}
