/*
 * Adjusts each particle's velocity once, dividing it by the cosine of its angle to the flattened
 * direction toward edgeCenter. As a result, its component along that direction equals its original
 * speed.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ParticleNormaliseTriangle : MonoBehaviour
{
    ParticleSystem particleSys;
    ParticleSystem.Particle[] particleList;
    public Transform edgeCenter;

    Vector3 centerDirection;

    void Awake()
    {
        particleSys = GetComponent<ParticleSystem>();

        // The buffer is sized once to maxParticles, the most GetParticles can fill.
        particleList = new ParticleSystem.Particle[particleSys.main.maxParticles];
    }

    void OnEnable()
    {
        centerDirection = edgeCenter.position - transform.position;
        centerDirection.z = 0;
        centerDirection.Normalize();
    }

    void Update()
    {
        int aliveParticles = particleSys.GetParticles(particleList);
        for(int i = 0; i < aliveParticles; i++)
        {
            if(particleList[i].randomSeed == 0)
                continue;

            // A zero seed marks the particle as handled, so later frames skip it.
            particleList[i].randomSeed = 0;

            //Change velocity
            float cosAngle = Vector3.Dot(centerDirection, particleList[i].velocity)/particleList[i].velocity.magnitude;
            // For example, speed 2 at 60 degrees off gives cos 0.5 and speed 4, whose component
            // along the direction is 2.
            particleList[i].velocity /= cosAngle;
        }

        particleSys.SetParticles(particleList, aliveParticles);
    }
}
