/*
 * Keeps a downscaled texture registered globally as _EffectMap and draws the camera image through
 * material on every render. Every TextureFiller on the same object paints into the map. The map is
 * cleared to transparent black and refilled only when textureRefreshInterval has elapsed.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class BackgroundAfterEffect : MonoBehaviour
{

    public Material material;

    public float textureRefreshInterval;

    [Range(0, 7)]
    public int downScaleFactor;

    private TextureFiller[] fillers;
    private Color[] black;
    private Texture2D effectMap;
    private float nextTextureRefresh;

	// Use this for initialization
	void Start ()
    {
        fillers = GetComponents<TextureFiller>();
        // Each right shift halves the size: with downScaleFactor 2, a 1920x1080 screen gives a
        // 480x270 map. black fills it in a single SetPixels call.
        black = new Color[(Screen.width >> downScaleFactor) * (Screen.height >> downScaleFactor)];
		
        for(int i = 0; i < black.Length; i++){
            black[i] = new Color(0f, 0f, 0f, 0f);
        }
		
        effectMap = new Texture2D(Screen.width >> downScaleFactor, Screen.height >> downScaleFactor);
        Shader.SetGlobalTexture("_EffectMap", effectMap);
    }

    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        if (Time.time > nextTextureRefresh)
        {
            effectMap.SetPixels(black);
			
            foreach (TextureFiller filler in fillers)
            {
                filler.addEffects(ref effectMap);
            }
			
            effectMap.Apply();
            // The deadline advances from its previous value rather than from Time.time. After a
            // stall, consecutive frames keep refreshing until it catches up; an interval of 0
            // refreshes every frame.
            nextTextureRefresh += textureRefreshInterval;
        }

        Graphics.Blit(source, destination, material);
    }
}
