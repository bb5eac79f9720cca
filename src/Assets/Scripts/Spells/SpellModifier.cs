/// <summary>
/// Changes a spell's stats and effect array in place, through references.
/// </summary>
public abstract class SpellModifier {
    public abstract void applyModifiers(ref SpellData spellData, ref EffectData[] effectsData);
}
