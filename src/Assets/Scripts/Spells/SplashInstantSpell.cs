/*
 * Deals the spell's full damage once when an enemy enters and applies each effect. Splash effects
 * get a push direction taken from the shape's rotation.
 */
using UnityEngine;

public class SplashInstantSpell : Spell {
    public override void onEnemyEnter(Ghost ghost) {
        ghost.dealDamage(spellData.damage, spellData.damageType);

        // Rotation is in degrees; 90 gives (0, 1, 0).
        Vector3 direction = new Vector3(
            Mathf.Cos(shape.rotation * Mathf.Deg2Rad),
            Mathf.Sin(shape.rotation * Mathf.Deg2Rad),
            0
        );

        foreach (EffectData effectData in effectsData) {
            if (effectData.type == EffectType.Splash)
                ghost.addEffect(new EffectDataSplash(effectData, direction));
            else
                ghost.addEffect(new EffectData(effectData));
        }
    }

    public override void onEnemyStay(Ghost ghost) { }
}
