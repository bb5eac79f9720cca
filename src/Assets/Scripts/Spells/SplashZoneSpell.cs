/*
 * Damages enemies on each fixed step they stay inside, scaling per-second damage by the fixed
 * timestep. It pushes them along the line from the shape center, scaled by direction.
 */
using UnityEngine;

public class SplashZoneSpell : Spell {
    public float direction;

    public override void onEnemyEnter(Ghost ghost) { }

    public override void onEnemyStay(Ghost ghost) {
        ghost.dealDamage(spellData.damage * Time.fixedDeltaTime, spellData.damageType);

        Vector3 direction = (ghost.transform.position - shape.center).normalized * this.direction;
        foreach (EffectData effectData in effectsData) {
            if (effectData.type == EffectType.Splash) {
                // Limits each push to a single fixed step.
                effectData.duration = Time.fixedDeltaTime;
                ghost.addEffect(new EffectDataSplash(effectData, direction));
            } else
                ghost.addEffect(new EffectData(effectData));
        }
    }
}
