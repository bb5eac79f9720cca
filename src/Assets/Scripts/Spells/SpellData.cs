/*
 * Serializable spell stats; the copy constructor copies all four fields, so a copy can change
 * without touching its source.
 */
using System;
using UnityEngine;

[Serializable]
public class SpellData {
    public float damage;
    public DamageType damageType;
    public float cooldown;
    public float range;

    public SpellData(SpellData spellData) {
        damage = spellData.damage;
        damageType = spellData.damageType;
        cooldown = spellData.cooldown;
        range = spellData.range;
    }
}
