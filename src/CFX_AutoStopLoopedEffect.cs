/*
 * After each enable, counts down effectDuration seconds, then stops the particle system and
 * disables any CFX_Demo_Translate on the object so the effect halts in place.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoStopLoopedEffect : MonoBehaviour
{
    public float effectDuration = 2.5f;

    private float d;

    private void OnEnable()
    {
        d = effectDuration;
    }

    private void Update()
    {
        // After it fires, d stays at or below zero, so the stop runs once per enable.
        if (d > 0.0f)
        {
            d -= Time.deltaTime;

            if (d <= 0.0f)
            {
                GetComponent<ParticleSystem>().Stop();
                CFX_Demo_Translate translateScript = gameObject.GetComponent<CFX_Demo_Translate>();
                if (translateScript != null) translateScript.enabled = false;
            }
        }
    }
}
