/*
 * Keeps each shape's chosen spell and staff names in PlayerPrefs, under keys made of "Spell" or
 * "Staff" plus the shape type, and loads the matching prefabs from Resources folders. Init seeds
 * default names for the Line, Triangle, Circle and Zed keys before any getter runs. It writes only
 * keys whose stored string is empty, so earlier choices survive.
 */
using UnityEngine;

public static class ResourceManager
{
    public static void Init()
    {
        string key = "SpellLine";
        if(PlayerPrefs.GetString(key) == string.Empty)
            PlayerPrefs.SetString(key, "Magma Ball");

        key = "SpellTriangle";
        if(PlayerPrefs.GetString(key) == string.Empty)
            PlayerPrefs.SetString(key, "Combustion");

        key = "SpellCircle";
        if(PlayerPrefs.GetString(key) == string.Empty)
            PlayerPrefs.SetString(key, "Implosion");

        key = "SpellZed";
        if(PlayerPrefs.GetString(key) == string.Empty)
            PlayerPrefs.SetString(key, "Fire Path");

        key = "StaffLine";
        if(PlayerPrefs.GetString(key) == string.Empty)
            PlayerPrefs.SetString(key, "Wooden Staff");

        key = "StaffTriangle";
        if(PlayerPrefs.GetString(key) == string.Empty)
            PlayerPrefs.SetString(key, "Wooden Staff");

        key = "StaffCircle";
        if(PlayerPrefs.GetString(key) == string.Empty)
            PlayerPrefs.SetString(key, "Wooden Staff");

        key = "StaffZed";
        if(PlayerPrefs.GetString(key) == string.Empty)
            PlayerPrefs.SetString(key, "Wooden Staff");
    }

    // _Spell settings_
    public static GameObject[] getAllSpells(ShapeType type)
    {
        // All spell prefabs for one shape sit in a subfolder named after the enum value, e.g.
        // Spells/Triangle.
        string path = "Spells/" + type;

        return Resources.LoadAll<GameObject>(path);
    }

    public static GameObject getActiveSpell(ShapeType type)
    {
        // With Init's defaults, the key SpellCircle resolves to Spells/Circle/Implosion.
        string path = "Spells/" + type + "/" + PlayerPrefs.GetString("Spell" + type);
        return Resources.Load<GameObject>(path);
    }

    public static void setActiveSpell(ShapeType type, string name)
    {
        PlayerPrefs.SetString("Spell" + type, name);
    }

    // _Staff settings_
    public static GameObject[] getAllStaves()
    {
        string path = "Staves/";

        return Resources.LoadAll<GameObject>(path);
    }

    public static GameObject getActiveStaff(ShapeType type)
    {
        // Staves share one folder, so only the stored name differs per shape; by default every
        // seeded key names Wooden Staff.
        string path = "Staves/" + PlayerPrefs.GetString("Staff" + type);
        return Resources.Load<GameObject>(path);
    }

    public static void setActiveStaff(ShapeType type, string name)
    {
        PlayerPrefs.SetString("Staff" + type, name);
    }
}
