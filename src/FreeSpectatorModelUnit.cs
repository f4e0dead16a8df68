/*
 * Keeps a spectator body in the scene that moves freely through a CharacterController and carries
 * a child transform for the scene camera to follow. Init builds the input controller, tries to
 * load the game object at once, and subscribes LoadRes to the scene-loaded event so loading is
 * tried again later. SetGO then sets up the controller, the camera target and the behaviours. Move
 * only queues direction vectors; Update runs the input controller first, which queues this frame's
 * motion, then sums the queue and applies it in one controller move. The active flag enables or
 * disables all child behaviours and parks the object in the hierarchy or frees it.
 */
using System.Collections.Generic;
using UnityEngine;

public class FreeSpectatorModelUnit : IManager
{

   /// <summary>
   /// Sum of all directions queued before the last Update; m_lastPos holds the position from just
   /// before that move.
   /// </summary>
   protected Vector3 m_lastMoveDir;
   protected Vector3 m_lastPos;

   /// <summary>
   /// Result of the last CharacterController.Move; it is left unchanged on frames with no movement.
   /// </summary>
   public CollisionFlags m_lastCollisionFlags;

   protected FreeSpectator m_freeSpectator;

   protected FreeSpectatorModelUnitCtrl m_modelUnitCtrl;

   /// <summary>
   /// Directions queued by Move between updates; Update empties it every frame after summing them.
   /// </summary>
   List<Vector3> m_moveDirs = new List<Vector3>();

   protected Transform m_transform;       // 位置物体
   private GameObject m_gameObject;       // 根物体

   protected CharacterController m_characterController;
   protected Transform m_sceneCameraTarget;                // 镜头跟踪单位
   protected Behaviour[] m_arrBehaviour;             // 可以显示的行为插件
   protected bool m_active;
   protected bool m_released;

   public void Init(FreeSpectator freeSpectator)
   {
      m_freeSpectator = freeSpectator;
      // 初始化角色控制单位
      InitModelUnitCtrl();
      // 加载资源
      LoadRes();

      AddOrRemoveEventListeners(true);
   }

   // 初始化角色控制单位
   protected void InitModelUnitCtrl()
   {
      m_modelUnitCtrl = new FreeSpectatorModelUnitCtrl();
      m_modelUnitCtrl.Init(m_freeSpectator, this);
   }

   /// <summary>
   /// Passing true subscribes and false unsubscribes, so Init and Release share the same event
   /// list.
   /// </summary>
   protected virtual void AddOrRemoveEventListeners(bool val)
   {
      GameDispatcher.AddOrRemoveEventListener("game_battle_scene_loaded", LoadRes, val);
   }

   /**
    * 加载资源
    */
   protected void LoadRes()
   {
      // Loading is skipped until the shown condition holds, and also after release, so a late
      // scene-loaded event cannot load the object again.
      if (!졶.젻.젮졌.졛() || m_released)
      {
         return;
      }

      // 获得角色
      GameObject go = BattleGOChche.GetHeroGO("FreeSpectator");
      // Falls back to a new empty object when nothing is cached under this name, so SetGO always
      // receives a game object.
      if (go == null)
      {
         go = new GameObject("FreeSpectator");
      }
      SetGO(go);            // 设置角色
   }

   protected virtual void SetGO(GameObject go)
   {
      m_gameObject = go;
      m_transform = go.GetComponent<Transform>();

      // 角色控制器
      m_characterController = ExtendFuncHelper.AddMissingComponent<CharacterController>(go);
      // Keeps the collider capsule tiny, with height and radius of 0.1.
      m_characterController.height = 0.1f;
      m_characterController.radius = 0.1f;

      // 场景镜头目标
      m_sceneCameraTarget = GameObjectHelper.CreateChildIfNotExisted(m_transform, "SceneCameraTarget").transform;
      // Reparenting and resetting cover a child that already existed, so it sits exactly at the
      // body's origin.
      m_sceneCameraTarget.SetParent(m_transform);
      ExtendFuncHelper.ResetLocal(m_sceneCameraTarget);

      // 显示行为
      m_arrBehaviour = m_gameObject.GetComponentsInChildren<Behaviour>();

      ExtendFuncHelper.TrySetActive(m_gameObject, true);
      // Reapplies the stored flag, so behaviours and parenting match whatever was set before the
      // object was loaded.
      active = m_active;
   }

   //资源卸载
   public void Release()
   {
      modelUnitCtrl.Release();
      if (gameObject != null)
      {
         BattleGOChche.CacheHeroGO(gameObject);
      }

      AddOrRemoveEventListeners(false);

      // Set last, so Update and LoadRes stop touching the unit from then on.
      m_released = true;
   }

   public void Reset()
   {
      modelUnitCtrl.Reset();
   }

   public void AttachSceneCamera()
   {
      if (sceneCameraTarget == null)
      {
         return;
      }

      // Resetting the local rotation clears any pitch set by LookRotate before the camera
      // attaches.
      ExtendFuncHelper.ResetLocal(m_sceneCameraTarget);
      var battle = 졟.졟졟.singleton;
      battle.cameraCtrl.curMode.졟(this.m_sceneCameraTarget);
   }

   /**
    * 旋转视角
    * @param rotX X 方向上的旋转值
    * @param rotY Y 方向上的旋转值
    */
   public void LookRotate(float rotX, float rotY)
   {
      // Pitch is applied only to the camera target and yaw turns the whole body, so the body keeps
      // a horizontal heading. rotX is an absolute angle, while rotY is added on each call.
      sceneCameraTarget.localEulerAngles = new Vector3(rotX, 0, 0);
      transform.Rotate(Vector3.up, rotY, Space.Self);
   }

   /**
    * 移动
    * @param moveDir 想要移动的方向
    * @param transformToModel 将方向转换为模型的方向(后退,侧向移动的时候使用)
    */
   public void Move(Vector3 moveDir, bool transformToModel)
   {
      if (m_transform == null)
      {  // 还没加载完
         return;
      }

      if (transformToModel)
      {
         // With transformToModel, a local vector such as (1,0,0) becomes the body's current right
         // direction in world space.
         moveDir = transform.localToWorldMatrix.MultiplyVector(moveDir);     //从本地坐标系转换为世界坐标系
      }
      // Directions are only queued here; they take effect in the next Update.
      m_moveDirs.Add(moveDir);
   }

   public void Update()
   {
      if (gameObject == null || m_released)
      {
         return;
      }

      // The controller update runs before the queue is summed, so the motion it queues this frame
      // is applied in the same frame.
      if (modelUnitCtrl != null)
      {
         modelUnitCtrl.Update();
      }

      m_lastPos = position;

      m_lastMoveDir = Vector3.zero;
      for (int i = 0, imax = m_moveDirs.Count; i < imax; ++i)
      {
         m_lastMoveDir += m_moveDirs[i];
      }
      m_moveDirs.Clear();

      // Sums shorter than 0.01 units (squared length 0.0001) are ignored. For example,
      // (0.005,0,0.005) has a squared length of 0.00005 and does not move the body.
      if (m_lastMoveDir.sqrMagnitude >= 0.0001f)
      {
         m_lastCollisionFlags = m_characterController.Move(m_lastMoveDir);
      }
   }
   public bool active
   {
      get { return m_active; }
      set
      {
         m_active = value;

         // Before the game object is loaded, only the flag is stored; SetGO applies it later.
         if (gameObject != null)
         {
            if (m_arrBehaviour != null)
            {
               for (int i = 0; i < m_arrBehaviour.Length; ++i)
               {
                  if (m_arrBehaviour[i] != null)
                  {
                     m_arrBehaviour[i].enabled = value;
                  }
               }
            }

            // An inactive unit is parented under the returned transform at zero local position; an
            // active unit goes back to the scene root.
            if (!active)
            {
               transform.SetParent(졶.젻.젮졌.졅());
               transform.localPosition = Vector3.zero;
            }
            else
            {
               transform.SetParent(null);
            }
         }
      }
   }

   public Transform sceneCameraTarget { get { return m_sceneCameraTarget; } }

   /// <summary>
   /// This property and sceneCameraTargetForward return zero until SetGO has created the camera
   /// target.
   /// </summary>
   public Vector3 sceneCameraTargetLocalEuler
   {
      get
      {
         if (sceneCameraTarget != null)
         {
            return sceneCameraTarget.localEulerAngles;
         }
         return Vector3.zero;
      }
   }

   public Vector3 sceneCameraTargetForward
   {
      get
      {
         if (sceneCameraTarget != null)
         {
            return sceneCameraTarget.forward;
         }
         return Vector3.zero;
      }
   }

   public Transform transform { get { return m_transform; } }
   public GameObject gameObject { get { return m_gameObject; } }

   /// <summary>
   /// Position and angles read as zero and ignore writes until a game object is loaded, so a show
   /// that happens before loading does not place the body.
   /// </summary>
   public Vector3 position
   {
      get
      {
         if (m_transform == null)
         {
            return Vector3.zero;
         }
         return m_transform.position;
      }
      set
      {
         if (m_transform != null)
         {
            m_transform.position = value;
         }
      }
   }

   public Vector3 eulerAngles
   {
      get
      {
         if (m_transform == null)
         {
            return Vector3.zero;
         }
         return m_transform.eulerAngles;
      }
      set
      {
         if (m_transform != null)
         {
            m_transform.eulerAngles = value;
         }
      }
   }

   //模型控制器
   public FreeSpectatorModelUnitCtrl modelUnitCtrl { get { return m_modelUnitCtrl; } }
}
