/*
 * Keeps a list of timed effects and folds their intensities into one combined value, and each
 * subclass picks the rule: the strongest intensity, the product of all intensities, or the vector
 * sum of splash orientations. addEffect and removeEffect keep that value in step with the list.
 * update is called once per fixed step; it counts every effect's duration down and removes expired
 * effects through the overridable removeEffect, which keeps the combined value correct.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class EffectManager
{
    protected float intensity;
    protected List<EffectData> effectList = new List<EffectData>();

    public virtual void addEffect(EffectData effect)
    {
        effectList.Add(effect);
    }

    protected virtual void removeEffect(EffectData effect)
    {
        effectList.Remove(effect);
    }

    public void update()
    {
        for(int i = 0; i < effectList.Count; i++)
        {
            // Durations drop by Time.fixedDeltaTime, so update should run once per physics step;
            // at a 0.02 s step, 0.5 s of duration lasts 25 calls.
            effectList[i].duration -= Time.fixedDeltaTime;
            if(effectList[i].duration <= 0)
            {
                removeEffect(effectList[i]);
                // Removing an effect shifts the later ones down one index, so i steps back to
                // visit the effect that moved into this slot.
                i--;
            }
        }
    }

    public float getIntensity() { return intensity; }

    public bool isActive() { return effectList.Count > 0; }
}

public class EffectManagerMax : EffectManager
{
    public override void addEffect(EffectData effect)
    {
        base.addEffect(effect);

        if(effect.intensity > intensity)
            intensity = effect.intensity;
    }

    protected override void removeEffect(EffectData effect)
    {
        base.removeEffect(effect); 

        // Removing an effect weaker than the maximum leaves the maximum unchanged; only removing
        // the one that set it forces a rescan, e.g. with intensities 2 and 5, removing 5 rescans
        // to 2.
        if(effect.intensity != intensity)
            return;

        // The rescan starts from 0, so an empty list leaves intensity at 0.
        intensity = 0;
        foreach(EffectData current in effectList)
        {
            if(current.intensity > intensity)
                intensity = current.intensity;
        }
    }
}

public class EffectManagerMultiply : EffectManager
{
    public EffectManagerMultiply()
    {
        // Starts at the multiplicative identity so that removals can divide a factor back out,
        // e.g. 1×2×0.5 = 1, and removing the 0.5 gives 2.
        intensity = 1;
    }

    public override void addEffect(EffectData effect)
    {
        base.addEffect(effect);

        intensity *= effect.intensity;
    }

    protected override void removeEffect(EffectData effect)
    {
        base.removeEffect(effect);

        intensity /= effect.intensity;
    }
}

public class EffectManagerAdditive : EffectManager
{
    Vector3 result;

    public EffectManagerAdditive()
    {
        result = new Vector3();
    }

    public override void addEffect(EffectData effect)
    {
        base.addEffect(effect);

        // Only EffectDataSplash effects may be added here, since the cast throws for any other
        // type.
        result += ((EffectDataSplash)effect).orientation;
    }

    protected override void removeEffect(EffectData effect)
    {
        base.removeEffect(effect);

        result -= ((EffectDataSplash)effect).orientation;
    }

    public Vector3 getResult() { return result; }
}
