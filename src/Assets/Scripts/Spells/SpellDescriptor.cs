/*
 * Builds a rich-text description from the sibling Spell's data. It lists damage type, damage,
 * cooldown and range, then one paragraph per Ignite effect, then extraDescription appended as is.
 */
using System.Text;
using UnityEngine;

public class SpellDescriptor : MonoBehaviour {
    private static string[] colors = { "#FF0000", "#00FF00", "#0000FF" };
    public float animationLoop;
    public float duration;
    public string extraDescription;

    public string getDescription() {
        StringBuilder description = new StringBuilder();

        Spell spell = GetComponent<Spell>();
        SpellData spellData = spell.spellData;
        // Picks the colour by the damage type's integer value, so Fire uses the first entry, Earth
        // the second and Water the third.
        string textColor = colors[(int)spellData.damageType];

        description.Append("<i>Damage Type:</i> ");
        description.Append("<b><color=" + textColor + ">" + spellData.damageType + "</color></b>");
        // A positive duration marks damage over time, so damage is labelled per second and the
        // duration is shown. Otherwise it is shown as a single hit.
        if (duration > 0) {
            description.Append("\n<i>Damage per sec:</i> ");
            description.Append("<b><color=" + textColor + ">" + spellData.damage + "</color></b>");
            description.Append("\n<i>Duration:</i> <b>" + duration + "</b> seconds");
        } else {
            description.Append("\n<i>Damage:</i> ");
            description.Append("<b><color=" + textColor + ">" + spellData.damage + "</color></b>");
        }
        
        description.Append("\n<i>Cooldown:</i> ");
        description.Append("<b>" + spellData.cooldown + "</b>");
        description.Append("\n<i>Range:</i> ");
        description.Append("<b>" + spellData.range + "</b>");

        foreach (EffectData effectData in spell.effectsData) {
            // Only Ignite adds text; other effect types contribute nothing.
            switch (effectData.type) {
                case EffectType.Ignite:
                    description.Append("\n\n<b><color=" + colors[0] + ">Ignites</color></b> enemies for "
                        + "<b><color=" + colors[0] + ">" + effectData.intensity + "</color></b>"
                        + " damage per sec for <b>" + effectData.duration + "</b> seconds.");
                    break;
            }
        }

        // Appended with no separator, so any line break must be part of the string itself.
        description.Append(extraDescription);

        return description.ToString();
    }
}
