/*
 * Wraps a Unity Animation so every call does nothing until one is set with SetAnimation, and
 * remembers the last clip started by Play or CrossFade. Before either starts a new clip while
 * something is playing, Jump2End snaps that remembered clip to its final pose. The new clip then
 * begins from where the old one ends.
 */
using UnityEngine;

public class FPSAnimation
{
    private Animation anim;
    private string currentClipName;
    
    public void SetAnimation(Animation ani)
    {
        anim = ani;
    }

    public void Release()
    {
        anim = null;
        currentClipName = null;
    }

    public void AddClip(AnimationClip clip, string name)
    {
        if (anim == null)
        {
            return;
        }
        anim.AddClip(clip, name);
    }

    public void Play(string name)
    {
        // Unlike CrossFade, Play checks that the clip exists, so an unknown name leaves the
        // playing clip and currentClipName untouched.
        if (anim == null || anim.GetClip(name) == null)
        {
            return;
        }
        if (anim.isPlaying)
        {
            Jump2End();
        }
        anim.Play(name);
        // Only Play and CrossFade record the name; queued plays don't, so Jump2End acts on the
        // last clip started here.
        currentClipName = name;
    }

    public void CrossFade(string name, float transitionDuration = 0.2f)
    {
        if (anim == null)
        {
            return;
        }
        if (anim.isPlaying)
        {
            Jump2End();
        }
        anim.CrossFade(name, transitionDuration);
        currentClipName = name;
    }

    public void PlayQueued(string animation, QueueMode queue)
    {
        if (anim == null)
        {
            return;
        }
        anim.PlayQueued(animation, queue);
    }

    public void CrossFadeQueued(string animation, float fadeLength, QueueMode queue)
    {
        if (anim == null)
        {
            return;
        }
        anim.CrossFadeQueued(animation, fadeLength, queue);
    }

    public void Stop()
    {
        if (anim != null) anim.Stop();
    }

    public void Jump2End()
    {
        if (anim != null && !string.IsNullOrEmpty(currentClipName))
        {
            AnimationState animationState = anim[currentClipName];
            if (animationState != null)
            {
                // Sampling at normalized time 1 applies the clip's end pose; the state is then
                // rewound and the default clip cleared before stopping.
                animationState.normalizedTime = 1f;
                anim.Sample();
                animationState.normalizedTime = 0f;
                anim.clip = null;
                anim.Stop();
            }
        }
    }
}
