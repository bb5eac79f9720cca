/*
 * Holds an effect's type, intensity and duration, copied field by field from another instance.
 */
using UnityEngine;

[System.Serializable]
public class EffectData
{
    public EffectType type;
    public float intensity;
    public float duration;

    public EffectData(EffectData effectData)
    {
        type = effectData.type;
        intensity = effectData.intensity;
        duration = effectData.duration;
    }
}

public class EffectDataSplash : EffectData
{
    public Vector3 orientation;

    public EffectDataSplash(EffectData effectData, Vector3 orientation) : base(effectData)
    {
        // A unit orientation with intensity 3 becomes a vector of length 3.
        this.orientation = orientation * effectData.intensity;
    }
}
