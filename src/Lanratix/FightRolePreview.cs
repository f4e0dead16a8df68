/*
 * Shows the selected hero and weapons in the hall. A dedicated camera renders into a shared
 * RenderTexture. Init creates the camera lazily, and Visible moves it between its stored position
 * and a far position. UpdateModel resolves the hero and weapon skin lines through fallback chains,
 * destroys the old instances and loads the new prefabs. Its callback drops any load that a newer
 * call has overtaken, builds the role with its weapons attached, and starts the hall animation.
 * ChangeFightPoint and ChangeNextFightPoint move the camera between a list of positions, and
 * Destroy removes everything but the texture.
 */
using System;
using Lanratix;
using UnityEngine;
using CAMP_DEFINE = 졶.WorldManager.CAMP_DEFINE;
namespace Lanratix
{
    internal static class FightRolePreview
    {
        private static Camera _camera;
        /// <summary>
        /// The camera positions that ChangeNextFightPoint cycles through. _curPos indexes this
        /// array.
        /// </summary>
        private static Vector3[] _arrPos;
        private static int _curPos;
        private static RenderTexture _rt;
        private static Transform _tranRole;
        private static Transform _tranWeapon;
        private static Transform _tranWeapon2;
        /// <summary>
        /// Load generation, from 0 to 99. Each UpdateModel call bumps it, and a load callback runs
        /// only while its captured value still matches. Destroy sets it to -1, so pending callbacks
        /// are dropped and the next load starts at 0.
        /// </summary>
        private static int m_bAniStart;

        private static CAMP_DEFINE _camp_define = CAMP_DEFINE.UNION;
        private static readonly Vector3 CAM_POT = new Vector3(999.35f, 1.64f, 3.67f);
        /// <summary>
        /// The camera position that Visible = true restores. The fight-point methods update it.
        /// </summary>
        private static Vector3 CAM_DEFAULT_ROTATION = CAM_POT;
        /// <summary>
        /// timeSinceLevelLoad when the hall animation last started, or -1 before any start.
        /// </summary>
        private static float _showAnimationTime = -1f;

        public static RenderTexture Texture
        {
            get
            {
                // The texture is created once at the screen size of that moment. Each read assigns
                // it to the camera again, since Init may have just made the camera.
                Init();
                if (_rt == null)
                {
                    _rt = new RenderTexture(Screen.width, Screen.height, 16);
                }

                _camera.targetTexture = _rt;
                return _rt;
            }
        }

        public static bool Visible
        {
            get
            {
                return _bVisible;
            }
            set
            {
                Init();
                _bVisible = value;
                if (!value)
                {
                    // A running camera tween is disabled on hide, so it cannot move the camera
                    // back into view.
                    TweenPosition t = _camera.gameObject.GetComponent<TweenPosition>();
                    if(t)
                    {
                        t.enabled = false;
                    }                       
                }                    
                _camera.transform.localPosition = value ? CAM_DEFAULT_ROTATION : new Vector3(4399, 0, 0);
            }
        }

        public static void Init()
        {
            // Unity's bool check on the camera makes repeat calls a no-op, and it also lets Init
            // rebuild a camera whose object was destroyed.
            if (_camera)
            {
                return;
            }     
            _camera = new GameObject("RoleCamera").AddComponent<Camera>();
            _camera.clearFlags = CameraClearFlags.SolidColor;
            // The camera is perspective with a 20° field of view. orthographicSize is ignored
            // while orthographic is false.
            _camera.orthographic = false;
            _camera.orthographicSize = 0.51f;
            _camera.fieldOfView = 20;
            _camera.farClipPlane = 20f;

            _camera.transform.localPosition = CAM_POT;
            _camera.transform.localRotation = Quaternion.Euler(5, 175.57f, 0);
            // Only one position, so ChangeNextFightPoint does nothing until ChangeFightPoint
            // supplies more.
            _arrPos = new[] { CAM_POT };
            _curPos = 0;
        }

        public static void Destroy()
        {
            if (_camera)
            {
                UnityEngine.Object.Destroy(_camera.gameObject);
            }

            _camera = null;
            if (_tranRole)
            {
                UnityEngine.Object.Destroy(_tranRole.gameObject);
            }

            _tranRole = null;

            if (_tranWeapon)
            {
                UnityEngine.Object.Destroy(_tranWeapon.gameObject);
            }

            _tranWeapon = null;

            if (_tranWeapon2)
            {
                UnityEngine.Object.Destroy(_tranWeapon2.gameObject);
            }
            _tranWeapon2 = null;
            // Invalidates the generation of any load still in flight.
            m_bAniStart = -1;
        }

        /// <summary>
        /// Handle of the load in flight. The callback clears it.
        /// </summary>
        private static MultiLoadItem _roleShowRes;
        public static ConfigItemHeroSkinLine m_configHeroSkin; // 英雄皮肤
        public static ConfigItemWeaponSkinLine m_configWeaponSkin; // 武器皮肤
        private static ConfigItemHeroSkinLine m_configHeroSkinPrevious; // 英雄皮肤
        private static ConfigItemWeaponSkinLine m_configWeaponSkinPrevious; // 武器皮肤
        private static bool _bVisible = false;
        /// <summary>
        /// Passing null skins makes UpdateModel resolve them from the selected hero and the owned
        /// items.
        /// </summary>
        public static void UpdateSkin(ConfigItemHeroSkinLine heroSkin, ConfigItemWeaponSkinLine weaponSkin,bool isHangarUpgrade = false)
        {//  更新皮肤  皮肤均更新模型
            m_configHeroSkin = heroSkin;
            m_configWeaponSkin = weaponSkin;
            Logger.Log("m_configHeroSkin [{0}] ,m_configWeaponSkin [{1}]", m_configHeroSkin, m_configWeaponSkin);
            if (m_configHeroSkin != null) Logger.Log("m_configHeroSkin ID=[{0}]", m_configHeroSkin.ID);
            if (m_configWeaponSkin != null) Logger.Log("m_configWeaponSkin [{0}]", m_configWeaponSkin.ID);

            UpdateModel(heroSkin != null);
        }

        public static void UpdateModel(bool force = true)
        {
            // Hero skin chain: the owned skin item of the selected hero, then the hero's
            // DefaultHeroSkin, then the line keyed by the hero's Model. Nothing is loaded if all
            // of them are missing.
            var configHero = ConfigManager.GetConfig<ConfigHero>();
            var configHeroModel = ConfigManager.GetConfig<ConfigItemHeroSkin>();
            var configWeaponModelItem = ConfigManager.GetConfig<ConfigWeapon>();
            var configWeaponModel = ConfigManager.GetConfig<ConfigWeaponModel>();
            var configWeaponSkin = ConfigManager.GetConfig<ConfigItemWeaponSkin>();
            //  英雄模型资源
            if (m_configHeroSkin == null)
            {
                var itemSkin = ItemDataManager.GetHeroSkin(PanelHero.SelectedHeroId);
                m_configHeroSkin = itemSkin == null ? null : configHeroModel.GetLine(itemSkin.item_id);
                if (m_configHeroSkin == null)
                {
                    var heroModel = configHero.GetLine(PanelHero.SelectedHeroId);
                    if (heroModel == null)
                    {
                        Logger.Error("UpdateModel SelectedHeroId is null! SelectedHeroId:" + PanelHero.SelectedHeroId);
                        return;
                    }
                    int skinId = heroModel.DefaultHeroSkin;
                    m_configHeroSkin = configHeroModel.GetLine(skinId);
                    if (m_configHeroSkin == null)
                    {
                        m_configHeroSkin = configHeroModel.GetLine(heroModel.Model);
                        Logger.Error("UpdateModel configHeroModel is null! SelectedHeroId:" + PanelHero.SelectedHeroId + "    skinId:" + skinId);
                        if (m_configHeroSkin == null)
                            return;
                    }
                }
            }

            //  武器模型资源
            if (m_configWeaponSkin == null || m_configWeaponSkin.HeroID != m_configHeroSkin.HeroId)
            {
                m_configWeaponSkin = null;
                int heroId = m_configHeroSkin.HeroId;
                var itemSkin = ItemDataManager.GetHeroWeaponSkin(heroId);

                if (itemSkin != null)
                    m_configWeaponSkin = configWeaponSkin.GetLine(itemSkin.item_id);

                if (m_configWeaponSkin == null )
                    m_configWeaponSkin = configWeaponSkin.GetLine(m_configHeroSkin.WeaponSkin);

                if (m_configWeaponSkin == null)
                {
                    var heroModel = configHero.GetLine(heroId);
                    if (heroModel == null)
                    {
                        Logger.Error("UpdateModel SelectedHeroId is null! SelectedHeroId:" + PanelHero.SelectedHeroId);
                        return;
                    }
                    var m_WeaponLine = heroModel.DefaultWeaponSkin;
                    m_configWeaponSkin = configWeaponSkin.GetLine(m_WeaponLine);
                    if (m_configWeaponSkin == null)
                    {
                        Logger.Error("UpdateModel configWeaponModel is null! heroId:" + heroId + "  DefaultWeaponSkin:" + heroModel.DefaultWeaponSkin);
                        m_configWeaponSkin = configWeaponSkin.GetLine(heroModel.Model);
                        if (m_configWeaponSkin == null)
                            return;
                    }
                }

            }

            var m_configWeaponModel = configWeaponModel.GetLine(m_configWeaponSkin.WeaponModelHall); // 武器 

            var roleModelHall = m_configHeroSkin.ModelHall;
            var weaponModelHall = m_configWeaponModel.ModelHall;
            var weaponModelHall2 = m_configWeaponModel.ModelHall2;

            // The old instances are destroyed before loading. The fields keep the destroyed
            // objects, which Unity's == treats as null, until the callback assigns new ones.
            if (_tranRole != null)
            {
                UnityEngine.Object.Destroy(_tranRole.gameObject);
            }

            if (_tranWeapon != null)
            {
                UnityEngine.Object.Destroy(_tranWeapon.gameObject);
            }

            if (_tranWeapon2 != null)
            {
                UnityEngine.Object.Destroy(_tranWeapon2.gameObject);
            }

            // The wrap keeps the counter in 0..99: 99 becomes 0.
            m_bAniStart = (m_bAniStart + 1) % 100;
            var cur = m_bAniStart;

            // "ui_hero_mode_show" is dispatched only when the callback gets through to its end.
            // Early returns leave only this loading event.
            GameDispatcher.Dispatch("ui_hero_mode_loading");
            var rolePath = "Roles/" + roleModelHall;
            var gunPath = "Weapons/" + weaponModelHall;
            var gunPath2 = "Weapons/" + weaponModelHall2;

            // The role and the first weapon are always loaded, and a third resource only when the
            // weapon model has a second hall model.
            var resList = ExtendFuncHelper.IsNullOrEmpty(weaponModelHall2)? 
                new []
                {
                     new ResourceItem(rolePath, false),
                     new ResourceItem(gunPath, false)
                }:new []
                {
                     new ResourceItem(rolePath, false),
                     new ResourceItem(gunPath, false),
                     new ResourceItem(gunPath2, false)
                };
            Logger.Log("----------------- rolePath: {0},m_configHeroSkin : {1}", rolePath, m_configHeroSkin.ModelHall);
            _roleShowRes = ResourceManager.LoadMulti(resList, null, () =>
            {
                _roleShowRes = null;
                // A newer UpdateModel call has changed the generation, for example from 4 to 5.
                // The stale result is then discarded, and so is the rest of this callback.
                if (cur != m_bAniStart) return;

                var rolePrefab = ResourceManager.LoadAsset(rolePath) as GameObject;
                if (rolePrefab != null)
                {
                    //  不一样 不加载
                    if (rolePrefab.name != m_configHeroSkin.ModelHall)
                        return;
                    var role = UnityEngine.Object.Instantiate<GameObject>(rolePrefab);
                    TextureManager.ResetRefer(role);
                    _tranRole = role.transform;
                    _tranRole.name = rolePrefab.name;
                    Logger.Log("m_tranRole: {0},m_configHeroSkin : {1}", _tranRole.name, m_configHeroSkin.ModelHall);

                    // A zero PosHall falls back to a fixed position, and a FovHall of 0 falls back
                    // to a 20° field of view.
                    _tranRole.localPosition = m_configHeroSkin.PosHall == Vector3.zero? new Vector3(1000,0,0): m_configHeroSkin.PosHall;
                    _tranRole.localRotation = Quaternion.Euler(m_configHeroSkin.RotHall);
                    _camera.fieldOfView = Mathf.Approximately(m_configHeroSkin.FovHall, 0)? 20: m_configHeroSkin.FovHall;
                }
            
                var gunPrefab = ResourceManager.LoadAsset(gunPath) as GameObject;
                if (gunPrefab != null)
                {
                    if (gunPrefab.name != m_configWeaponModel.ModelHall) return;
                    _tranWeapon = UnityEngine.Object.Instantiate<GameObject>(gunPrefab).transform;
                    var name1 = m_configWeaponModel.NameAfterLoadedHall;
                    if (string.IsNullOrEmpty(name1))
                    {
                        name1 = weaponModelHall;
                    }
                    _tranWeapon.name = name1;
                    // The weapon is parented to a child of the role found by name. Because
                    // SetParent keeps local values, the following position and rotation are
                    // relative to that slot, and ScaleHall multiplies the prefab's own scale.
                    var slot = GameObjectHelper.FindChildByTraverse(_tranRole, m_configWeaponModel.SlotHall, false);
                    _tranWeapon.SetParent(slot, false);
                    _tranWeapon.localPosition = m_configWeaponModel.PosHall;
                    _tranWeapon.localRotation = Quaternion.Euler(m_configWeaponModel.RotHall);
                    _tranWeapon.localScale *= m_configWeaponModel.ScaleHall;
                    Logger.Log("m_tranWeapon: {0} ,configWeaponModel{1}", _tranWeapon.name, m_configWeaponModel.ModelHall);
       

                    // Each skinned renderer with a material, except those whose name starts with
                    // "effect", gets the hall weapon material with its original texture kept.
                    // Writing to .material gives that renderer its own material instance.
                    foreach (var smr in _tranWeapon.GetComponentsInChildren<SkinnedMeshRenderer>())
                    {
                        if (smr.sharedMaterial == null || smr.name.ToLower().StartsWith("effect")) continue;
                        var tex = smr.sharedMaterial.mainTexture;
                        smr.material = ResourceManager.LoadMaterial("mat_hall_weapon");
                        smr.material.mainTexture = tex;
                    }
                }
                

                if (!ExtendFuncHelper.IsNullOrEmpty(weaponModelHall2))
                {
                    gunPrefab = ResourceManager.LoadAsset(gunPath2) as GameObject;
                }
                else
                {
                    gunPrefab = null;
                }
                if (gunPrefab != null)
                {
                    if (gunPrefab.name != m_configWeaponModel.ModelHall2) return;
                    _tranWeapon2 = UnityEngine.Object.Instantiate<GameObject>(gunPrefab).transform;
                    var name2 = m_configWeaponModel.NameAfterLoadedHall2;
                    if (string.IsNullOrEmpty(name2))
                    {
                        name2 = weaponModelHall2;
                    }
                    _tranWeapon2.name = name2;
                    var slot = GameObjectHelper.FindChildByTraverse(_tranRole, m_configWeaponModel.SlotHall2, false);
                    _tranWeapon2.SetParent(slot, false);
                    _tranWeapon2.localPosition = m_configWeaponModel.PosHall2;
                    _tranWeapon2.localRotation = Quaternion.Euler(m_configWeaponModel.RotHall2);
                    _tranWeapon2.localScale *= m_configWeaponModel.ScaleHall2;
                    Logger.Log("m_tranWeapon2: {0} ,configWeaponModel2", _tranWeapon2.name, m_configWeaponModel.ModelHall2);

                    // For the second weapon every Renderer type is converted, not only skinned
                    // ones.
                    foreach (var smr in _tranWeapon2.GetComponentsInChildren<Renderer>())
                    {
                        if (smr.sharedMaterial == null || smr.name.ToLower().StartsWith("effect")) continue;
                        var tex = smr.sharedMaterial.mainTexture;
                        smr.material = ResourceManager.LoadMaterial("mat_hall_weapon");
                        smr.material.mainTexture = tex;
                    }
                }

                
                var animator= _tranRole.GetComponent<Animator>();
                if(animator != null)
                {
                    // Rebind resets the animator on the new instance. AnimationHall is played when
                    // set, otherwise "hallStand1", and only if layer 0 has that state.
                    animator.Rebind();
                    string state = "";
                    if (!string.IsNullOrEmpty(m_configWeaponModel.AnimationHall))
                        state = m_configWeaponModel.AnimationHall;
                    if (string.IsNullOrEmpty(state))
                        state = "hallStand1"; //状态播放到最后时播放待机
                    if (animator.HasState(0, UnityEngine.Animator.StringToHash(state)))
                    {
                        animator.Play(state);
                        _showAnimationTime = UnityEngine.Time.timeSinceLevelLoad;
                    }
                }
                // The previous skins are recorded only after a load that got all the way through.
                m_configWeaponSkinPrevious = m_configWeaponSkin;
                m_configHeroSkinPrevious = m_configHeroSkin;
                GameDispatcher.Dispatch("ui_hero_mode_show");
            });
        }

        public static void Update(float deltaAngle)
        {
            if (_tranRole == null) return;

            // Spins the role about Y, opposite to the input and at 0.3 of it: a deltaAngle of 10
            // turns it by -3°.
            _tranRole.localEulerAngles += new Vector3(0, -deltaAngle * 0.3f, 0);
        }
        public static void ChangeNextFightPoint()//切换点
        {
            // Needs at least two positions. The index wraps, so with 3 positions index 2 goes back
            // to 0.
            if (_arrPos == null || _arrPos.Length <= 1)
                return;
            _curPos = (_curPos + 1) % _arrPos.Length;
            // A 0.2 s eased move to the next position, which is stored as the position that
            // Visible restores.
            TweenPosition.Begin(_camera.gameObject, 0.2f, _arrPos[_curPos]).method = UITweener.Method.EaseOut;
            CAM_DEFAULT_ROTATION = _arrPos[_curPos];
        }
        public static void ChangeFightPoint(Vector3[] arr)///////////切换相机
        {
            // The array is stored even before the camera exists, so a later Init still overwrites
            // it with the single default position.
            _curPos = 0;
            _arrPos = arr;
            if (!_camera) return;

            if(_arrPos != null && _arrPos.Length > 0)
            {
                // When the camera's x is within 0.5 of the first point it tweens there over 0.1 s;
                // farther away it jumps. For example, x 999.35 to 999.6 tweens, while 4399 to
                // 999.35 snaps.
                if (Mathf.Abs(_arrPos[0].x - _camera.transform.localPosition.x) < 0.5f)
                {
                    TweenPosition.Begin(_camera.gameObject, 0.1f, _arrPos[0]).method = UITweener.Method.EaseOut;
                }
                else
                {
                    _camera.transform.localPosition = _arrPos[0];
                }
                CAM_DEFAULT_ROTATION = _arrPos[0];
            }
            
        }

        public static ConfigItemHeroSkinLine HeroSkin
        {
            get
            {
                return m_configHeroSkin;
            }
        }

        public static ConfigItemWeaponSkinLine WeaponSkin
        {
            get
            {
                return m_configWeaponSkin;
            }
        }

        /// <summary>
        ///  回到英雄预览
        /// </summary>
        public static void BackPre()
        {
            // Checked first because setting Visible would call Init and create a camera that does
            // not exist yet.
            if (!_camera) return;
            Visible = false;
        }   

        private static void Toc_player_equip_item(toc_player_equip_item data)
        {
        }
    }
}
