using UnityEngine;

/// <summary>
/// Drives a model's Animator. The many play/set names at the callers all come down to the
/// same few Animator calls, chosen by the arguments: a bool or float sets that parameter, a layer
/// (and time) plays the state, a fade time cross-fades to it. All calls wait for SetAnimator.
/// </summary>
public class ActionCtrlAni
{
    /// <summary>
    /// Null until SetAnimator. Until then every call below does nothing, and the queries return
    /// false.
    /// </summary>
    private Animator m_animator;

    public void SetAnimator(Animator animator)
    {
        m_animator = animator;
    }

    public bool enabled
    {
        // Reads false while there is no animator; setting it then is ignored.
        get { return m_animator != null && m_animator.enabled; }
        set { if (m_animator != null) m_animator.enabled = value; }
    }

    public void SetEnabled(bool value) { enabled = value; }

    /// <summary>Stops (true) or restarts (false) the animation.</summary>
    public void Stop(bool stop) { enabled = !stop; }

    public void SetCullingMode(AnimatorCullingMode mode)
    {
        if (m_animator != null) m_animator.cullingMode = mode;
    }

    public void Set(AnimatorCullingMode mode) { SetCullingMode(mode); }

    #region parameters
    public void SetBool(string name, bool value)
    {
        if (m_animator != null) m_animator.SetBool(name, value);
    }

    public bool GetBool(string name)
    {
        return m_animator != null && m_animator.GetBool(name);
    }

    /// <summary>
    /// Same as GetBool.
    /// </summary>
    public bool 졟(string name) { return GetBool(name); }

    public void SetFloat(string name, float value)
    {
        if (m_animator != null) m_animator.SetFloat(name, value);
    }

    public void SetFloatValue(string name, float value) { SetFloat(name, value); }

    public void SetTrigger(string name)
    {
        if (m_animator != null) m_animator.SetTrigger(name);
    }

    /// <summary>Cross-fades to the state over fadeTime.</summary>
    public void SetTrigger(string name, float fadeTime) { CrossFade(name, fadeTime, -1, false); }

    public void SetAni(string name, bool value) { SetBool(name, value); }

    public void PlayComplexaction(string name, bool value) { SetBool(name, value); }

    public void SetIsJump(bool value) { SetBool("jump", value); }

    public bool HasParameter(string name)
    {
        if (m_animator == null) return false;
        foreach (AnimatorControllerParameter p in m_animator.parameters)
        {
            if (p.name == name) return true;
        }
        return false;
    }
    #endregion

    #region states
    /// <summary>
    /// -1 and NegativeInfinity are the Animator's own defaults for Play.
    /// </summary>
    public void PlayState(string name, int layer = -1, float normalizedTime = float.NegativeInfinity)
    {
        if (m_animator != null) m_animator.Play(name, layer, normalizedTime);
    }

    /// <summary>Cross-fades to the state; restart plays it from its start.</summary>
    public void CrossFade(string name, float fadeTime, int layer, bool restart)
    {
        // With restart, 0 is passed as the time offset, so the state starts from its beginning.
        // Otherwise NegativeInfinity leaves the offset to the Animator.
        if (m_animator != null) m_animator.CrossFade(name, fadeTime, layer, restart ? 0f : float.NegativeInfinity);
    }

    public bool HasState(string name)
    {
        // Looks in layer 0 only. A state that exists only in another layer reports false.
        return m_animator != null && m_animator.HasState(0, Animator.StringToHash(name));
    }

    public bool HasAni(string name) { return HasState(name); }

    public bool IsPlaying(string name)
    {
        // Compares only the current state of layer 0. During a transition that is the state being
        // left.
        return m_animator != null && m_animator.GetCurrentAnimatorStateInfo(0).IsName(name);
    }

    public void PlayAction(string name, int layer = -1, float normalizedTime = float.NegativeInfinity) { PlayState(name, layer, normalizedTime); }

    public void PlayAnim(string name) { PlayState(name); }

    public void PlayerAni(string name) { PlayState(name); }

    public void PlayAnimationNotLoop_empty(string name, int layer, float normalizedTime) { PlayState(name, layer, normalizedTime); }

    public void PlayAniState(string name) { PlayState(name); }

    /// <summary>
    /// With a bool this overload sets a parameter; it does not play a state.
    /// </summary>
    public void PlayAniState(string name, bool value) { SetBool(name, value); }

    public void PlayAniState(string name, int layer, float normalizedTime) { PlayState(name, layer, normalizedTime); }
    #endregion

    #region by arguments
    /// <summary>
    /// The overload is picked by the argument types. Play("run", 1) plays "run" on layer 1, while
    /// Play("run", 1f) sets the float parameter "run" to 1.
    /// </summary>
    public void Play(string name) { PlayState(name); }
    public void Play(string name, bool value) { SetBool(name, value); }
    public void Play(string name, float value) { SetFloat(name, value); }
    public void Play(string name, int layer) { PlayState(name, layer); }
    public void Play(string name, int layer, float normalizedTime) { PlayState(name, layer, normalizedTime); }
    public void Play(string name, float fadeTime, int layer, bool restart) { CrossFade(name, fadeTime, layer, restart); }

    public void PlayAni(string name) { Play(name); }
    public void PlayAni(string name, bool value) { Play(name, value); }
    public void PlayAni(string name, float value) { Play(name, value); }
    public void PlayAni(string name, int layer) { Play(name, layer); }
    public void PlayAni(string name, int layer, float normalizedTime) { Play(name, layer, normalizedTime); }
    public void PlayAni(string name, float fadeTime, int layer, bool restart) { Play(name, fadeTime, layer, restart); }

    /// <summary>
    /// Set has no normalizedTime or fade overload. With an AnimatorCullingMode it sets the culling
    /// mode instead.
    /// </summary>
    public void Set(string name) { Play(name); }
    public void Set(string name, bool value) { Play(name, value); }
    public void Set(string name, float value) { Play(name, value); }
    public void Set(string name, int layer) { Play(name, layer); }

    /// <summary>
    /// 졶 takes the same overloads as Play and forwards to them.
    /// </summary>
    public void 졶(string name) { Play(name); }
    public void 졶(string name, bool value) { Play(name, value); }
    public void 졶(string name, float value) { Play(name, value); }
    public void 졶(string name, int layer) { Play(name, layer); }
    public void 졶(string name, int layer, float normalizedTime) { Play(name, layer, normalizedTime); }
    #endregion

    #region layers
    /// <summary>Turns the named layer fully on or off.</summary>
    public void SetLayerWeight(string layerName, bool on)
    {
        if (m_animator == null) return;
        int index = m_animator.GetLayerIndex(layerName);
        // A layer name the controller does not have gives -1, and then nothing is changed.
        if (index >= 0) m_animator.SetLayerWeight(index, on ? 1f : 0f);
    }

    /// <summary>
    /// Same as SetLayerWeight: it sets the layer weight to 1 or 0.
    /// </summary>
    public void SetMixingMode(string layerName, bool set) { SetLayerWeight(layerName, set); }
    #endregion
}
