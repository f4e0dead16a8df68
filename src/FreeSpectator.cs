/// <summary>
/// Owns one lazily created spectator model unit and the manager that drives it. Init must run first
/// to create the manager; Update then forwards each frame to it, and Relese releases everything it
/// holds. ShowModelUnit creates the unit on first use, activates it, places it at the position and
/// angles read from the shared singleton, and registers it so it gets updated. HideModelUnit
/// deactivates and unregisters the unit but keeps it, so a later show reuses it. modelUnitCtrl
/// returns null until a unit has been shown.
/// </summary>
public class FreeSpectator
{

   protected InterfaceManager m_im;              // 子模块管理器

   protected bool m_released;

   protected FreeSpectatorModelUnit m_modelUnit;          // 玩家主角


   //------------------------------------------------------------------[main]  
   /**
    * 初始化
    */
   public void Init()
   {
      m_im = new InterfaceManager();
   }
        
   /**
    * 清理资源
    */
   public void Relese()
   {
      // A hidden unit is kept but unregistered; register it again so it is released with the others.
      if (m_modelUnit != null && !m_modelUnit.active)
      {
         m_im.Register(m_modelUnit);
      }
      m_im.Release();
      m_released = true;
   }

   /**
    * 更新
    */
   public void Update()
   {
      m_im.Update();
   }
   //------------------------------------------------------------------[m_modelUnit]  
   /**
    * 显示模型单位
    */
   public void ShowModelUnit()
   {
      if (m_modelUnit == null)
      {
         m_modelUnit = new FreeSpectatorModelUnit();
         m_modelUnit.Init(this);
      }

      // The active check stops a repeated show from registering the same unit twice or resetting
      // its placement.
      if (!m_modelUnit.active)
      {
         m_modelUnit.active = true;

        var battle = 졟.졟졟.singleton;
         m_modelUnit.position = battle.position;
         m_modelUnit.eulerAngles = battle.angleSlot;

         m_im.Register(m_modelUnit);
      }
   }

   /**
    * 隐藏模型单位
    */
   public void HideModelUnit()
   {
      if (m_modelUnit != null && m_modelUnit.active)
      {
         m_modelUnit.active = false;
         m_im.UnRegister(m_modelUnit);
      }
   }

   public FreeSpectatorModelUnit modelUnit { get { return m_modelUnit; } }

   public FreeSpectatorModelUnitCtrl modelUnitCtrl
   {
      get
      {
         if (modelUnit == null)
         {
            return null;
         }
         return modelUnit.modelUnitCtrl;
      }
   }
}
