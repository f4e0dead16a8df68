/*
 * Shows a panel for choosing between two firing modes, stored as the battle parameter "Fire": 0
 * for moving shot and 1 for stationary shot. Init loads the default config and builds a user copy
 * whose array comes from GlobalBattleParams. It then finds the UI objects and maps each parameter
 * key to its array index. InitEvent wires the close buttons, plus both mode containers and their
 * inner buttons, to OnClickShotTog. That handler writes the value, flips the toggles and check
 * marks, and plays a click sound. Update slides a hint image back and forth.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using GameCore;

public class PanelGuideSetting : BasePanel
{
    GameObject m_moveImage;
    GameObject m_moveShop, m_nomoveShop;
    GameObject m_nomoveCheck, m_moveCheck;

    GameObject m_btnReturn;

    public PanelGuideSetting()
    {
        // Registers the prefab path and the UI and atlas resources to preload.
        SetPanelPrefabPath("UI/Setting/PanelGuideSetting");
        AddPreLoadRes("UI/Setting/PanelGuideSetting", EResType.UI);
        AddPreLoadRes("Atlas/Setting", EResType.Atlas);
    }

    private Dictionary<string, int> m_dicDefaultKeyToIndex;
    private Dictionary<string, int> m_dicUserKeyToIndex;
    private ConfigBattleParamSetting m_defaultParamSetting;
    private ConfigBattleParamSetting m_userParamSetting;

    public override void Init()
    {
        
        m_defaultParamSetting = ConfigManager.GetConfig<ConfigBattleParamSetting>();
        m_userParamSetting = ScriptableObject.CreateInstance<ConfigBattleParamSetting>();
        // This must run before BuildKeyToIndex on the user copy, because it replaces m_dataArr and
        // the indices must match the new array.
        ReadUserBattleParamSetting();

        m_nomoveShop = m_tran.Find("frame/shotSetGroup/noMovingshot").gameObject;
        m_moveShop = m_tran.Find("frame/shotSetGroup/Movingshot").gameObject;
        m_moveCheck = m_tran.Find("frame/shotSetGroup/Movingshot/Image").gameObject;
        m_nomoveCheck = m_tran.Find("frame/shotSetGroup/noMovingshot/Image").gameObject;

        m_moveImage = m_tran.Find("frame/shotSetGroup/Movingshot/image/right/Image").gameObject;
        m_btnReturn = m_tran.Find("frame/return").gameObject;
        initpos = m_moveImage.transform.localPosition;
        m_dicDefaultKeyToIndex = new Dictionary<string, int>();
        m_dicUserKeyToIndex = new Dictionary<string, int>();

        // Only the user map is read later, by SetUserParamValueByKey.
        BuildKeyToIndex(m_userParamSetting, m_dicUserKeyToIndex);
        BuildKeyToIndex(m_defaultParamSetting, m_dicDefaultKeyToIndex);
    }

    public override void InitEvent()
    {
        UGUIClickHandler.Get(m_btnReturn).AddClick(delegate(GameObject param0, PointerEventData param1) { HidePanel(); });
        UGUIClickHandler.Get(m_tran.Find("btnClose").gameObject).AddClick(delegate(GameObject param0, PointerEventData param1)
        {
            HidePanel();
        });
        // The containers pass themselves as target, and the inner buttons pass their container
        // explicitly, because OnClickShotTog branches on target.name.
        UGUIClickHandler.Get(m_moveShop).AddClick(this.OnClickShotTog);
        UGUIClickHandler.Get(m_nomoveShop).AddClick(this.OnClickShotTog);
        UGUIClickHandler.Get(m_tran.Find("frame/shotSetGroup/noMovingshot/Button")).AddClick(delegate(GameObject param0, PointerEventData param1) { OnClickShotTog(m_nomoveShop, null);});
        UGUIClickHandler.Get(m_tran.Find("frame/shotSetGroup/Movingshot/Button")).AddClick(delegate(GameObject param0, PointerEventData param1) { OnClickShotTog(m_moveShop, null);});
    }

    private void OnClickShotTog(GameObject target, PointerEventData eventData)
    {
        // The names must match the hierarchy names "Movingshot" and "noMovingshot"; any other
        // target does nothing.
        if (target.name == "Movingshot")
        {
            //设置移动射击为默认
            SetUserParamValueByKey("Fire", 0.0f);
            m_nomoveShop.GetComponent<Toggle>().isOn = false;
            m_moveShop.GetComponent<Toggle>().isOn = true;

            ExtendFuncHelper.TrySetActive(m_nomoveCheck, false);
            ExtendFuncHelper.TrySetActive(m_moveCheck, true);
            UISoundPlayer.Play(201);
        }
        else if (target.name == "noMovingshot")
        {
            // The battle-only event is dispatched before the parameter changes.
            if (UIManager.IsBattle())
            {
                GameDispatcher.Dispatch("ui_click_stable");
            }

            //设置移动射击为稳态
            SetUserParamValueByKey("Fire", 1.0f);
            m_nomoveShop.GetComponent<Toggle>().isOn = true;
            m_moveShop.GetComponent<Toggle>().isOn = false;
            
            ExtendFuncHelper.TrySetActive(m_nomoveCheck, true);
            ExtendFuncHelper.TrySetActive(m_moveCheck, false);
            UISoundPlayer.Play(202);
        }
    }

    private void SetUserParamValueByKey(string key, float newValue)
    {
        // The dictionary indexer throws if the key is missing; an index past the array end returns
        // without changing anything.
        int index = m_dicUserKeyToIndex[key];
        if (index >= m_userParamSetting.m_dataArr.Length)
        {
            return;
        }

        ConfigBattleParamSettingLine configUser = m_userParamSetting.m_dataArr[index];
        configUser.value = newValue;
        // Writes both to the panel's copy and to GlobalBattleParams, which holds the runtime
        // value.
        GlobalBattleParams.singleton.SetBattleParam(key, newValue);
    }

    private void BuildKeyToIndex(ConfigBattleParamSetting source, Dictionary<string, int> to)
    {
        for (int i = 0; i < source.m_dataArr.Length; i++)
        {
            // If a key appears twice, the later index overwrites the earlier one.
            to[source.m_dataArr[i].Key] = i;
        }
    }

    public override void OnShow()
    {
        
    }

    private int movingTime = 0;
    private int upordown = -1;
    private Vector3 initpos;
    public override void Update()
    {
        // Calls 1 to 300 move the image by (0.15, 0.15)*upordown, which is 45 units per leg, and
        // then the direction flips. The motion is counted in frames, so its speed follows the
        // frame rate.
        if (movingTime >= 300)
        {
            movingTime = 0;
            upordown *= -1;
        }
        movingTime++;
        m_moveImage.transform.localPosition += new Vector3(0.15f, 0.15f, 0) * upordown;
    }

    private void ReadUserBattleParamSetting()
    {
        // Loads from the defaults first, then replaces the array with
        // GlobalBattleParams.SaveArray, so the runtime values take precedence.
        m_userParamSetting.Load(m_defaultParamSetting);
        // 合并默认运行时设置
        m_userParamSetting.m_dataArr = GlobalBattleParams.singleton.SaveArray();
    }

    public override void OnBack()
    {
        
    }

    public override void OnHide()
    {
    }

    public override void OnDestroy()
    {
    }
}
