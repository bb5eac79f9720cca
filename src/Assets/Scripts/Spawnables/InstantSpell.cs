/*
 * Damages each ghost and applies copies of the spell's effects once per cast, however often the
 * ghost re-enters; staying does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class InstantSpell : Spell
{
    HashSet<Ghost> encounteredEnemies = new HashSet<Ghost>();

    public override void onEnemyEnter(Ghost ghost)
    {
        // HashSet.Add returns false for a ghost already hit, which ends the handling here.
        if(!encounteredEnemies.Add(ghost))
            return;

        ghost.dealDamage(spellData.damage, spellData.damageType);

        foreach(EffectData effect in effectsData)
            ghost.addEffect(new EffectData(effect));
    }

    public override void onEnemyStay(Ghost ghost){ }

    public override void cast(ShapeRecognition shapeGeometry)
    {
        base.cast(shapeGeometry);
        // Clearing the set on each cast lets the next cast hit the same ghosts again.
        encounteredEnemies.Clear();
    }
}
