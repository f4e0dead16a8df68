/*
 * Manages one corpse model for a dead player: it loads or reuses the model, places it at the death
 * position and plays the death animation. It also shows the rescue countdown, the "rescuing" text
 * and a safe-zone trigger with its effect. ChangeData must run before Load, because Load compares
 * the new data's model with the previous one. Loading is asynchronous, so OpenDead called before
 * the model exists is deferred until Death runs. CloseDead and Clear park the model under the
 * scene's reclaim root rather than destroying it.
 */
using System;
using UnityEngine;

namespace BattleCore
{
    public class DeadPlayerData
    {
        public int type;
        public Vector3 pos;
        public Vector3 face;
        public Vector3 killerPos;
        public HeroBase killer;
        public string model;
        public string animation;
        public bool isShowModel;
        public bool isShake;
        public bool isLoaded;
        public float deadDisappearTime;
    }

    public class DeadPlayer : Singleton<DeadPlayer>
    {
        int m_iDyingTotalTime;
        GameObject m_bpModel;
        Transform m_bpModelTransform;
        Animator m_bpModelAnimator;
        protected Transform m_bpModelSlotSceneCameraTransform;
        DeadPlayerData _oPlayerDataDeath;
        DeadPlayerData m_sPlayerDataDeath_Last;
        SphereCollider m_bpSafeMask;
        GameObject _goDying;
        GameObject _goSafeMask;
        UIRescueTip m_oUIRescueTip;
        UIThroughTheWall m_oUIBack;
        System.Action _changeModelCB;
        bool m_bInited;

        public void Release()
        {
            ResourceManager.Destroy(m_bpModel);
            ResourceManager.Destroy(_goSafeMask);
            _changeModelCB = null;
            _goSafeMask = null;
            m_bpModel = null;
            m_bpModelAnimator = null;
        }

        public void ChangeData(DeadPlayerData data)
        {
            // The previous data is kept so Load can tell whether the already-loaded model can be
            // reused.
            m_sPlayerDataDeath_Last = _oPlayerDataDeath;
            _oPlayerDataDeath = data;
        }

        public void createMarkCalcs()
        {
        }

        public void Load(System.Action<bool> onFinish)
        {
            m_bInited = true;

            // Same model name as before, already loaded, and still held: the model is only
            // repositioned and its death animation replayed, with no reload.
            if (m_bpModel != null && m_sPlayerDataDeath_Last != null && string.Equals(m_sPlayerDataDeath_Last.model, _oPlayerDataDeath.model) && m_sPlayerDataDeath_Last.isLoaded)
            {
                SetModelParent(true);
                m_bpModel.transform.position = ConveySkill.GetGroundPos(_oPlayerDataDeath.pos);
                m_bpModel.transform.forward = _oPlayerDataDeath.face;
                Death();

                if (onFinish != null)
                {
                    onFinish(true);
                }

                return;
            }

            string model_path = PathHelper.GetRolePrefabPath(_oPlayerDataDeath.model);

            // A different model replaces the old one; the old one is destroyed before the
            // asynchronous load starts.
            ResourceManager.Destroy(m_bpModel);

            m_bpModel = null;
            m_bpModelAnimator = null;

            ResourceManager.LoadBattlePrefab(model_path, delegate (GameObject obj, uint res_id)
            {
                if (obj == null)
                {
                    Logger.Error("Load DeadPlayer strPath:" + model_path + "    fail");
                    return;
                }

                string name = GameObjectHelper.GetNameWithoutClone(obj.name);
                // The data may have changed while loading, so a prefab that no longer matches the
                // current model name is discarded.
                if (name == _oPlayerDataDeath.model)
                {
                    _oPlayerDataDeath.isLoaded = true;
                    Init(obj, res_id, onFinish);
                }
                else
                {
                    ResourceManager.Destroy(obj);
                }
            }, EResType.Battle, false, false);
        }

        private void Init(GameObject model)
        {
            m_bpModel = model;
            
            m_bpModelTransform = model.transform;
            m_bpModelSlotSceneCameraTransform = GameObjectHelper.CreateChildIfNotExisted(model.transform, "Slot_SceneCamera").transform;
            CharacterController model_controller = model.GetComponent<CharacterController>();
            if (model_controller != null)
                model_controller.enabled = false;

            m_bpModelAnimator = GameObjectHelper.GetComponent<Animator>(model);
            // Root motion is applied, so the death animation itself can move the corpse.
            m_bpModelAnimator.applyRootMotion = true;
            ExtendFuncHelper.VisitChild(m_bpModelTransform, delegate (GameObject child)
            {
                ChangeShaderAndRenderQueue(child);
            }, true);
        }

        private void Init(GameObject obj, uint res_id, System.Action<bool> onFinish)
        {
            if (obj == null && onFinish != null) // 获取模型失败
            {
                onFinish(false);
                return;
            }

            Init(obj);

            // When Clear ran during loading, the model is parked straight away instead of being
            // shown.
            if (!m_bInited)
            {
                SetModelParent(false);
                return;
            }

            m_bpModelTransform.position = ConveySkill.GetGroundPos(_oPlayerDataDeath.pos);

            m_bpModelTransform.forward = _oPlayerDataDeath.face;

            Death();

            if (onFinish != null)
                onFinish(true);
        }

        public void Clear()
        {
            m_bInited = false;

            SetModelParent(false);
        }

        /// <summary>
        /// 播放死亡动画
        /// </summary>
        private void Death()
        {
            // Layers 1 and 2 are zeroed so only the base layer's death clip, restarted from time
            // 0, drives the pose.
            m_bpModelAnimator.SetLayerWeight(1, 0f);
            m_bpModelAnimator.SetLayerWeight(2, 0f);
            Logger.Log("model:{0}    gameObject:{1}   m_kData.deadAni:{2}", _oPlayerDataDeath.model, m_bpModel.name, _oPlayerDataDeath.animation);
            m_bpModelAnimator.Play(_oPlayerDataDeath.animation, -1, 0f);

            // Runs a call that was deferred while the model was loading (OpenDead stores itself
            // here) and clears it so it runs once.
            if (_changeModelCB != null)
            {
                _changeModelCB();
                _changeModelCB = null;
            }
        }

        /// <summary>
        /// 设置模型挂载节点与动画开关
        /// </summary>
        private void SetModelParent(bool is_active)
        {
            if (m_bpModel == null)
            {
                return;
            }

            // Inactive models sit under the reclaim root with the animator off; active ones are
            // detached to the scene root with the animator on.
            if (!is_active)
            {
                m_bpModelTransform.SetParent(global::졶.SceneManager.singleton.m_reclaimRoot);
                m_bpModelTransform.localPosition = Vector3.zero;
            }
            else
            {
                m_bpModelTransform.SetParent(null);
            }
            m_bpModelAnimator.enabled = is_active;
        }


        /// <summary>
        /// 模型是否挂在死亡模型节点下
        /// </summary>
        public bool IsActive
        {
            get
            {
                // True when the model is parked under the reclaim root, the state set by
                // SetModelParent(false).
                return m_bpModelTransform != null && m_bpModelTransform.parent == global::졶.SceneManager.singleton.m_reclaimRoot;
            }
        }

        /// <summary>
        /// 尸体在宿主场景中的镜头朝向目标容器
        /// </summary>
        public Transform SceneCameraTarget
        {
            get
            {
                return m_bpModelSlotSceneCameraTransform;
            }
        }
        /// <summary>
        /// 死亡位置
        /// </summary>
        public Vector3 Position
        {
            get
            {
                return _oPlayerDataDeath.pos;
            }
        }

        /// <summary>
        /// 死亡朝向
        /// </summary>
        public Vector3 Forward
        {
            get
            {
                return _oPlayerDataDeath.face;
            }
        }

        /// <summary>
        /// 尸体模型实例
        /// </summary>
        public GameObject Model
        {
            get
            {
                return m_bpModel;
            }
        }

        public void OpenDead()
        {
            if (m_bpModel == null)
            {
                // No model yet: Death calls this again once loading finishes.
                _changeModelCB = OpenDead;
                return;
            }

            ConfigGameRule level_csv = ConfigManager.GetConfig<ConfigGameRule>();
            ConfigGameRuleLine game_rule_line = level_csv.GetLine(GameType.Current.Type);
            // The countdown length is the rescue wait time from the current game type's rule row.
            m_iDyingTotalTime = game_rule_line.RescueWaitTime;

            if (_goDying == null)
            {
                var trans = m_bpModelTransform.Find("goDyingGameObject");
                if (trans == null)
                {
                    _goDying = new GameObject("goDyingGameObject");
                    _goDying.transform.SetParent(m_bpModelTransform, false);
                }
                else
                {
                    _goDying = trans.gameObject;
                }
            }
            else
            {
                ExtendFuncHelper.TrySetActive(_goDying, true);
            }

            // An existing tip is re-enabled and its countdown restarted. Otherwise its sprite is
            // loaded and OnLoadSpriteDown creates the tip.
            if (m_oUIRescueTip != null)
            {
                m_oUIRescueTip.enabled = true;
                m_oUIRescueTip.ForceHide(false);
                m_oUIRescueTip.ShowDownTimer(m_iDyingTotalTime);
            }
            else
            {
                ResourceManager.LoadSprite("Battle", "plus", OnLoadSpriteDown);
            }

           //load safeMask  显示安全区
           if (_goSafeMask != null)
            {
                // The safe mask already exists, so it is reshown; the collider set up below was
                // already added on the first open.
                ExtendFuncHelper.TrySetActive(_goSafeMask, true);
                return;
            }
            // A trigger sphere of radius 1 centred 0.5 above the dying object marks the rescue
            // area.
            m_bpSafeMask = ExtendFuncHelper.AddMissingComponent<SphereCollider>(_goDying);
            m_bpSafeMask.center = new Vector3(0f, 0.5f, 0f);
            m_bpSafeMask.radius = 1f;
            m_bpSafeMask.isTrigger = true;        

            string strPath = "Effect/help";
            ResourceManager.LoadBattlePrefab(strPath, OnLoadSafeMaskCompleted, EResType.Battle, false, false);


        }

        private void ShowBackText(bool bShow)
        {
            if (!bShow)
            {
                if (m_oUIBack != null)
                {
                    m_oUIBack.stop();
                }
            }
            else
            {
                if (m_oUIBack == null)
                {
                    m_oUIBack = UIThroughTheWall.createUI();
                }

                ThroughTheWallProp back_prop = new ThroughTheWallProp();
                back_prop.isTweenPos = true;
                back_prop.imgProp = new RectTransformProp();
                back_prop.imgProp.scale = new Vector3(4f, 4f, 1f);
                // Plays the "rescuing" image 1.2 units above the dying object, at four times
                // scale, with a position tween.
                m_oUIBack.play("Battle", "rescuing", _goDying.transform, new Vector3(0, 1.2f, 0), back_prop);
            }
        }

        /// <summary>
        /// 关闭尸体显示
        /// </summary>
        public void CloseDead()
        {
            if (m_oUIRescueTip != null)
            {
                m_oUIRescueTip.enabled = false;
            }

            ShowBackText(false);

            if (_goSafeMask != null)
            {
                ExtendFuncHelper.TrySetActive(_goSafeMask, false);
            }

            if (_goDying != null)
            {
                ExtendFuncHelper.TrySetActive(_goDying, false);
            }

            SetModelParent(false);
        }

        public void ShowRescueTip(bool bShowTip, int iDownTime = 0)
        {
            if (m_oUIRescueTip != null)
            {
                // UI类型时间显示
                m_oUIRescueTip.ForceHide(!bShowTip);
                m_oUIRescueTip.ShowSprites(bShowTip);
                m_oUIRescueTip.ShowDownTimer(iDownTime);
            }

            // The countdown tip and the "rescuing" text are shown one at a time: hiding the tip
            // shows the text, and showing the tip hides it.
            ShowBackText(!bShowTip);
        }

        #region internal function
        private static void ChangeShaderAndRenderQueue(GameObject child)
        {
            // Everything not already on the other-player-friend layer is moved to it.
            if (child.layer != SGameSetting.LAYER_VALUE_OTHER_PLAYER_FRIEND)
            {
                child.layer = SGameSetting.LAYER_VALUE_OTHER_PLAYER_FRIEND;
            }

            if (child.GetComponent<SkinnedMeshRenderer>() != null)
            {
                // The shader loads asynchronously, and the callback fetches the
                // SkinnedMeshRenderer again when it runs.
                ResourceManager.LoadShader("FPS/Texture", (x) =>
                {
                    if (x == null)
                    {
                        Logger.Error("FPS/Texture load null");
                        return;
                    }
                    child.ReplaceShader<SkinnedMeshRenderer>("", null, x, child.GetComponent<SkinnedMeshRenderer>().useLightProbes, true, false);
                }, false);            
            }
        }

        void OnLoadSpriteDown(Sprite _sprite)
        {
            // The tip is attached only if the corpse and its dying object still exist when the
            // sprite arrives.
            if (m_bpModel == null || _goDying == null)
            {
                return;
            }

            m_oUIRescueTip = ExtendFuncHelper.AddMissingComponent<UIRescueTip>(_goDying);
            m_oUIRescueTip.SetTipSprite(_sprite, true);
            m_oUIRescueTip.SetPosAndScale(new Vector3(0f, 100f, 0f), new Vector3(1.5f, 1.5f, 1f), new Vector3(0f, 1.5f, 0f));
            m_oUIRescueTip.SetPosAndScale2(new Vector3(-28, 420, 0), new Vector3(48f, 420f, 0f), new Vector3(6, 6, 1));
            m_oUIRescueTip.ShowDownTimer(m_iDyingTotalTime);
        }

        void OnLoadSafeMaskCompleted(GameObject _go, uint res_id)
        {
            if (_go == null || m_bpModel == null)
            {
                return;
            }

            // The loaded effect is kept for reuse and placed under the dying object, keeping its
            // local transform.
            _goSafeMask = _go;
            _go.transform.SetParent(_goDying.transform, false);
        }

        #endregion
    }
}
