/*
 * Wraps a Unity Animator behind BaseAnimatorControl. Init stores the animator, its GameObject and
 * each layer's starting weight, and SetLayersValid later restores from that list. Parameter, play
 * and cross-fade calls do nothing unless an animator with a controller is set and its object is
 * active, while SetSpeed, IsInState and enabled only need the animator itself. CrossFade(bool)
 * rebinds the animator and then reapplies the saved parameters and the state of each layer.
 */
using System.Collections.Generic;
using UnityEngine;
using RPGCommon;

namespace RPGComponents
{
    /// <summary>
    /// 动画状态机.
    /// </summary>
    public class AnimatorControl : BaseAnimatorControl
    {
        #region 常量

        #endregion

        #region 变量和属性

        protected Animator m_animator;

        /// <summary>
        /// Layer weights read at Init, indexed by layer number.
        /// </summary>
        private List<float> m_layerWeightList;

        #endregion

        #region 构造和初始化

        public AnimatorControl()
            : base()
        {
            m_layerWeightList = new List<float>();
        }

        public override void Init(Animator animator)
        {
            m_animator = animator;

            if (m_animator != null)
            {
                mGameObject = animator.gameObject;

                // Cleared first so that a second Init replaces the weights of an earlier animator.
                m_layerWeightList.Clear();
                for (int i = 0; i < m_animator.layerCount; i++)
                {
                    m_layerWeightList.Add(animator.GetLayerWeight(i));
                }
            }
            else
            {
                mGameObject = null;
            }
        }
        #endregion

        #region 虚方法
        /// <summary>
        /// Rebind 重绑定，会导致动画中断，所以尽量不要使用。valid 为真时保留参数与各层当前状态。
        /// </summary>
        public override void CrossFade(bool valid = true)
        {
            // The animator is checked first, so mGameObject, which is null when Init got no
            // animator, is never dereferenced in that case.
            if (m_animator == null || m_animator.runtimeAnimatorController == null || !mGameObject.activeSelf)
            {
                return;
            }

            if (!valid)
            {
                // With valid false the rebind resets parameters and states to the controller
                // defaults, and nothing is restored.
                m_animator.Rebind();
                return;
            }

            // Only Bool, Float and Int parameters are saved, keyed by name hash, so trigger
            // parameters are not restored after the rebind.
            System.Collections.Generic.Dictionary<int, System.Object> dic = new System.Collections.Generic.Dictionary<int, System.Object>(m_animator.parameterCount);

            AnimatorControllerParameter p = null;
            for (int i = 0; i < m_animator.parameterCount; i++)
            {
                p = m_animator.parameters[i];

                if (p.type == AnimatorControllerParameterType.Bool)
                {
                    dic.Add(m_animator.parameters[i].nameHash, m_animator.GetBool(m_animator.parameters[i].name));
                }
                else if (p.type == AnimatorControllerParameterType.Float)
                {
                    dic.Add(m_animator.parameters[i].nameHash, m_animator.GetFloat(m_animator.parameters[i].name));
                }
                else if (p.type == AnimatorControllerParameterType.Int)
                {
                    dic.Add(m_animator.parameters[i].nameHash, m_animator.GetInteger(m_animator.parameters[i].name));
                }
            }

            int layerCount = m_animator.layerCount;
            int[] layerCur = new int[layerCount];
            for (int i = 0; i < layerCount; i++)
            {
                // Each layer's current state is remembered by its full path hash so it can be
                // replayed after rebinding.
                layerCur[i] = m_animator.GetCurrentAnimatorStateInfo(i).fullPathHash;
            }

            m_animator.Rebind();

            System.Object val = null;
            for (int i = 0; i < m_animator.parameterCount; i++)
            {
                p = m_animator.parameters[i];
                // Parameters are matched by hash after the rebind; any that are missing from the
                // snapshot keep their post-rebind value.
                if (dic.TryGetValue(p.nameHash, out val))
                {
                    if (p.type == AnimatorControllerParameterType.Bool)
                    {
                        m_animator.SetBool(m_animator.parameters[i].nameHash, (bool)val);
                    }
                    else if (p.type == AnimatorControllerParameterType.Float)
                    {
                        m_animator.SetFloat(m_animator.parameters[i].nameHash, (float)val);
                    }
                    else if (p.type == AnimatorControllerParameterType.Int)
                    {
                        m_animator.SetInteger(m_animator.parameters[i].nameHash, (int)val);
                    }
                }
            }

            for (int i = 0; i < layerCount; i++)
            {
                // Each layer is sent back to the state it was in before the rebind.
                m_animator.Play(layerCur[i], i);
            }
        }

        public override void Play(string state, int layer = -1, float normalizedTime = 0.0f)
        {
            if (m_animator == null || m_animator.runtimeAnimatorController == null || !mGameObject.activeSelf)
            {
                return;
            }

            if (string.IsNullOrEmpty(state))
            {
                return;
            }

            // mCurState is recorded before the play call, and CrossFade compares later requests
            // against it.
            mCurState = state;

            if (IsValidName(state, layer))
            {
                m_animator.Play(state, layer, normalizedTime);
            }
        }

        public override void CrossFade(string state, float transitionDuration = 0.2f, int layer = -1, bool checkAll = true)
        {
            if (m_animator == null || m_animator.runtimeAnimatorController == null || !mGameObject.activeSelf)
            {
                return;
            }

            // With checkAll, a request for the current state first calls Play with an empty name
            // and then cross-fades again; without it, a repeat is ignored, so calling
            // CrossFade("Run", checkAll: false) twice has no effect the second time.
            if (checkAll)
            {
                if (state == mCurState)
                {
                    m_animator.Play("");
                }
            }
            else
            {
                if (state == mCurState)
                {
                    return;
                }
            }


            mCurState = state;

            if (IsValidName(state, layer))
            {
                m_animator.CrossFade(state, transitionDuration, layer);
            }
        }

        public override void SetInteger(string name, int value)
        {
            if (m_animator == null || m_animator.runtimeAnimatorController == null || !mGameObject.activeSelf)
            {
                return;
            }

            if (IsValid(name))
            {
                m_animator.SetInteger(name, value);
            }
        }

        public override void SetTrigger(string name)
        {
            if (m_animator == null || m_animator.runtimeAnimatorController == null || !mGameObject.activeSelf)
            {
                return;
            }

            if (IsValid(name))
            {
                m_animator.SetTrigger(name);
            }
        }

        /// <summary>
        /// 由于Animator的原生命名太过辣眼，于是包装对外的输入类型名为bool.
        /// </summary>
        public override void SetBool(string name, bool val)
        {
            if (m_animator == null || m_animator.runtimeAnimatorController == null || !mGameObject.activeSelf)
            {
                return;
            }

            if (IsValid(name))
            {
                m_animator.SetBool(name, val);
            }
        }

        /// <summary>
        /// 获取bool参数.
        /// </summary>
        public bool GetBool(string name)
        {
            if (m_animator == null || m_animator.runtimeAnimatorController == null || !mGameObject.activeSelf)
            {
                return false;
            }

            // Returns false rather than failing when the animator is missing or inactive, so false
            // does not prove the parameter itself is false.
            return IsValid(name) && m_animator.GetBool(name);
        }

        public override void SetFloat(string name, float value)
        {
            if (m_animator == null || m_animator.runtimeAnimatorController == null || !mGameObject.activeSelf)
            {
                return;
            }

            if (IsValid(name))
            {
                m_animator.SetFloat(name, value);
            }
        }

        public float GetFloat(string name)
        {
            if (m_animator == null || m_animator.runtimeAnimatorController == null || !mGameObject.activeSelf)
            {
                // Returns 0 under the same conditions as GetBool.
                return 0;
            }

            if (IsValid(name))
            {
                return m_animator.GetFloat(name);
            }
            return 0;
        }

        public override void SetSpeed(float speed)
        {
            if (m_animator == null)
            {
                return;
            }

            // Applies even when the object is inactive, unlike the parameter setters.
            m_animator.speed = speed;
        }

        //name 为状态名.
        public override bool IsInState(string name, int layer = 0)
        {
            if (m_animator == null)
            {
                return false;
            }
            // Checks only the current state on that layer, not a state being transitioned into.
            return m_animator.GetCurrentAnimatorStateInfo(layer).IsName(name);
        }

        #endregion

        #region 识别

        /// <summary>
        /// 识别参数是否有效.
        /// </summary>
        public bool IsValid(string name)
        {
            return true;
        }

        /// <summary>
        /// 动画名称是否有效.
        /// </summary>
        public bool IsValidName(string name, int layer = -1)
        {
            return true;
        }
        #endregion

        #region 功能字段

        public override bool enabled
        {
            set
            {
                // Does nothing when no animator has been set.
                if (m_animator != null)
                {
                    m_animator.enabled = value;
                }
            }
        }

        //使用layer power控制,以屏蔽某些表现.
        public override void SetLayersValid(bool valid)
        {
            if (m_animator == null)
            {
                return;
            }

            // Starts at 1, so the base layer's weight is never changed; restoring uses the weights
            // saved at Init, not the weights in effect before disabling.
            for (int i = 1; i < m_layerWeightList.Count; i++)
            {
                if (valid)
                {
                    m_animator.SetLayerWeight(i, m_layerWeightList[i]);
                }
                else
                {
                    m_animator.SetLayerWeight(i, 0);
                }
            }
        }
        #endregion

        #region 参数
        public AnimatorCullingMode cullingMode
        {
            set
            {
                m_animator.cullingMode = value;
            }
        }
        #endregion

        #region 属性

        public override Animator animator
        {
            get { return m_animator; }
        }
        #endregion
    }
}
