/*
 * Lets an effect keep playing when Time.timeScale changes. While enabled, the first child Animator
 * runs in unscaled time, with its original update mode restored on disable or destroy, and every
 * child ParticleSystem is stepped by real frame time.
 */
using UnityEngine;

public class EffectUnscale : MonoBehaviour
{
    Animator ani;
    AnimatorUpdateMode animUpdateMode;
    ParticleSystem[] particles;

    void Awake()
    {
        particles = GetComponentsInChildren<ParticleSystem>(true);
        ani = GetComponentInChildren<Animator>(true);

        if (ani != null)
        {
            animUpdateMode = ani.updateMode;
        }
    }

    void OnEnable()
    {
        if (ani != null)
        {
            ani.updateMode = AnimatorUpdateMode.UnscaledTime;
        }
    }
    void OnDisable()
    {
        if (ani != null)
        {
            ani.updateMode = animUpdateMode;
        }
    }
    void OnDestroy()
    {
        if (ani != null)
        {
            ani.updateMode = animUpdateMode;
        }
        particles = null;
        ani = null;
    }
    void Update()
    {
        for (int i = 0; i < particles.Length; ++i)
        {
            if (particles[i].gameObject.activeInHierarchy)
            {
                // Passing restart false continues from the current state; withChildren is false
                // because nested systems are already in particles.
                particles[i].Simulate(Time.unscaledDeltaTime, false, false);
            }
        }
    }
}
