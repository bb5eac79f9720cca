/*
 * Builds a four-entry damage multiplier table for a ghost. Every entry starts at 1, and the armour
 * type sets the multiplier for the resisted slot and for one other slot.
 */
using UnityEngine;

public static class GhostDefence
{

    public static float[] getDefence(RezistanceType rezistance, ArmourType armour)
    {
        float[] defence = new float[] { 1f, 1f, 1f, 1f };
        // Both factors stay at 1 for any armour value other than Light, Medium or Heavy, so the
        // table is unchanged.
        float armourPower = 1;
        float armourWeakness = 1;

        switch (armour)
        {
            case ArmourType.Light:
            {
                armourPower = 0.8f;
                armourWeakness = 1.1f;
                break;
            }
            case ArmourType.Medium:
            {
                armourPower = 0.5f;
                armourWeakness = 1.3f;
                break;
            }
            case ArmourType.Heavy:
            {
                armourPower = 0.2f;
                armourWeakness = 1.5f;
                break;
            }
        }

        if (rezistance != RezistanceType.None)
        {
            int index = (int)rezistance;
            defence[index] = armourPower;
            // The weakness goes two slots after the resisted one, wrapping within the first three:
            // index 0 weakens slot 2, index 1 weakens slot 0, and index 2 weakens slot 1.
            defence[(index + 2) % 3] = armourWeakness;
        }

        return defence;
    }
}
