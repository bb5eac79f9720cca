/*
 * Steers the attached particle system's particles along a path through the target points in the XY
 * plane. Awake sizes the buffers from the target count, so targetPoints must be set by then.
 * OnEnable precomputes each leg's direction and travel time. Update picks each particle's leg from
 * its age and turns its velocity onto that leg without changing its speed.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ParticlePath : MonoBehaviour {
    private ParticleSystem particleSys;
    private ParticleSystem.Particle[] particleList;

    public Transform[] targetPoints;
    private Vector3[] targetDirection;
    private float[] timeOffset;

    private void Awake() {
        particleSys = GetComponent<ParticleSystem>();
        particleList = new ParticleSystem.Particle[particleSys.main.maxParticles];
        targetDirection = new Vector3[targetPoints.Length];
        timeOffset = new float[targetPoints.Length];
    }

    private void OnEnable() {
        // The midpoint of the start speed range sets the leg timings, so faster or slower
        // particles turn early or late.
        float speed = (particleSys.main.startSpeed.constantMin + particleSys.main.startSpeed.constantMax) / 2;
        Vector3 last = transform.localPosition;
        Vector3 offset;
        for (int i = 0; i < targetPoints.Length; i++) {
            offset = (targetPoints[i].localPosition - last);
            offset.z = 0;
            targetDirection[i] = offset.normalized;
            // Legs start at this object's position, and z is dropped so directions stay flat. With
            // speed 2 and legs of length 4 and 6, the offsets are 2 and 3 seconds.
            timeOffset[i] = offset.magnitude / speed;
            last = targetPoints[i].localPosition;
        }
    }

    private void Update() {
        int count = particleSys.GetParticles(particleList);
        Vector3 translate;
        Vector3 velocity;
        for (int i = 0; i < count; i++) {
            velocity = particleList[i].velocity;
            translate = getTargetDirection(particleList[i].startLifetime - particleList[i].remainingLifetime);

            // Do not twist if the direct is almost the same
            if (Mathf.Abs(velocity.x * translate.y - velocity.y * translate.x) < 0.0001f)
                continue;

            particleList[i].velocity = translate * velocity.magnitude;
        }
        particleSys.SetParticles(particleList, count);
    }

    /// <summary>
    /// Subtracts leg durations from the age until it goes negative. With offsets 2 and 3, age 3
    /// gives 1, then -2, so the second leg is chosen. Past the last leg, the final direction is
    /// kept.
    /// </summary>
    private Vector3 getTargetDirection(float timeAlive) {
        for (int i = 0; i < targetDirection.Length; i++) {
            timeAlive -= timeOffset[i];
            if (timeAlive < 0)
                return targetDirection[i];
        }
        return targetDirection[targetDirection.Length - 1];
    }
}
