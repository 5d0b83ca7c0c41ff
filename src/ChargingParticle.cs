/*
 * Ties a particle system's emission to the charge level. Below 20% emission is off; above it the
 * rate is charge squared times 180, so half charge emits 45 particles per second and full charge
 * emits 180.
 */
using UnityEngine;

public class ChargingParticle : MonoBehaviour {

    public ParticleSystem myParticles;
    ParticleSystem.EmissionModule emission;
    ParticleSystem.MinMaxCurve rate;
    float emissionRate = 180;

    void Awake()
    {
        // The module and curve are cached once; Update writes the changed curve back through the
        // module each frame.
        emission = myParticles.emission;
        rate = emission.rateOverTime;
    }

    void Update()
    {
        if(GameManager.Instance.getChargePercent() < 0.2f)
        {
            rate.constantMax = 0;
            emission.rateOverTime = rate;
            emission.enabled = false;
            
        }
        else
        {
            rate.constantMax = GameManager.Instance.getChargePercent() * GameManager.Instance.getChargePercent() * emissionRate;
            emission.rateOverTime = rate;
            emission.enabled = true;
        }
    }
}
