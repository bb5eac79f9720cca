/*
 * Cycles a gradient every loopTime seconds, sending its current colour to the global shader colour
 * each frame, and gives the particle system the same gradient and duration.
 */
using UnityEngine;

public class Scroll : MonoBehaviour
{
    public ParticleSystem particleSys;
    public Gradient gradient;
    public float loopTime;

    void Start()
    {
        var main = particleSys.main;
        main.startColor = new ParticleSystem.MinMaxGradient(gradient);
        main.duration = loopTime;
        particleSys.gameObject.SetActive(true);
    }

    void Update()
    {
        // Fraction of the current loop: with loopTime 4 at Time.time 9, (9%4)/4 = 0.25.
        float relativeTime = (Time.time%loopTime)/loopTime;
        Color gradientColor = gradient.Evaluate(relativeTime);
        Shader.SetGlobalColor("_RuneColor", gradientColor);
    }
}
