/*
 * Declares the enums for armour, damage, effect, resistance and shape kinds, plus a callback
 * interface for container clicks.
 */
using UnityEngine;

public enum ArmourType {
    Light, Medium, Heavy
};
public enum DamageType {
    Fire, Earth, Water, Arcane
};
public enum EffectType {
    Ignite, Dust, Splash
}
public enum RezistanceType {
    Fire, Earth, Water, None
};
public enum ShapeType {
    Line, Triangle, Circle, Zed
}

public interface ContainerManager {
    void onContainerClick(ContainerGUI container);
}
