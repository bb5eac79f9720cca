/*
 * Base class for components that BackgroundAfterEffect calls to paint into its shared effect map,
 * after the map is cleared.
 */
using UnityEngine;

public abstract class TextureFiller : MonoBehaviour
{
    public abstract void addEffects(ref Texture2D texture);
}
