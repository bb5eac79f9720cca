/*
 * Damages enemies reported inside the area in each physics step, scaled by the fixed time step,
 * and gives each a fresh copy of every effect.
 */
using System.Collections.Generic;
using UnityEngine;

public class AreaSpell : Spell
{
    HashSet<Ghost> encounteredEnemies = new HashSet<Ghost>();

    public override void onEnemyEnter(Ghost ghost) { }

    public override void onEnemyStay(Ghost ghost)
    {
        encounteredEnemies.Add(ghost);
    }

    void FixedUpdate()
    {
        foreach(Ghost ghost in encounteredEnemies)
        {
            ghost.dealDamage(spellData.damage * Time.fixedDeltaTime, spellData.damageType);

            foreach(EffectData effect in effectsData)
                ghost.addEffect(new EffectData(effect));
        }
        // An enemy is hit again only after onEnemyStay reports it once more.
        encounteredEnemies.Clear();
    }
}
