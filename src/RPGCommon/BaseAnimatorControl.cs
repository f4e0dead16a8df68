/*
 * Base for animation controllers in which every call is a virtual no-op, queries return false or
 * null, and only SetActiveGameObject stores any state. Subclasses override the members they
 * support, so callers can hold this type and call any member without knowing what sits behind it.
 */
using UnityEngine;

namespace RPGCommon
{
    /// <summary>
    /// 动画状态机.
    /// </summary>
    public class BaseAnimatorControl
    {
        #region 变量和属性
        /// <summary>
        /// Last requested state name; AnimatorControl sets it and compares repeat cross-fade
        /// requests against it.
        /// </summary>
        protected string mCurState;

        /// <summary>
        /// Set by a subclass Init, and null when no animator was given.
        /// </summary>
        protected GameObject mGameObject;

        protected bool mActiveGameObject;

        #endregion
        #region 虚方法

        public virtual void Init(Animation animation) { }

        public virtual void Init(Animator animator) { }

        public virtual void CrossFade(bool valid = true) { }

        public virtual void Play(string state, int layer = -1, float normalizedTime = 0.0f) { }

        public virtual void SetActiveGameObject(bool val)
        {
            mActiveGameObject = val;
        }

        public virtual void CrossFade(string state, float transitionDuration = 0.2f, int layer = -1, bool checkAll = true) { }

        public virtual void SetInteger(string name, int value) { }

        public virtual void SetTrigger(string name) { }

        public virtual void SetBool(string name, bool val) { }

        public virtual void SetFloat(string name, float value) { }

        public virtual void SetLayersValid(bool valid) { }

        public virtual void CrossFadeAllLayers()
        {
        }

        public virtual void SetSpeed(float speed)
        {
        }

        public virtual bool IsInState(string state, int layer = 0)
        {
            return false;
        }

        public virtual bool enabled
        {
            set
            {
            }
        }

        public virtual Animator animator
        {
            get
            {
                return null;
            }
        }

        public virtual Animation animation
        {
            get
            {
                return null;
            }
        }
        #endregion
    }
}
