/*
 * Role-creation panel that asks the server for a suggested name and submits the chosen one. Update
 * counts time since OnShow and, after 30 seconds, submits once, exactly like pressing enter.
 * Submitting sends tos_login_create with the input's displayed text and clears it. On web or PC
 * with the SDK on, it also logs a line to the server. The random-name button requests a fresh
 * server name, which Toc_login_get_name writes into the field.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using 졶;

public class PanelRoleSelect : BasePanel
{
    public PanelRoleSelect()
    {
        SetPanelPrefabPath("UI/Login/PanelRoleSelect");

        AddPreLoadRes("UI/Login/PanelRoleSelect", EResType.UI);
    }
    /// <summary>
    /// Seconds, since curTime accumulates Time.deltaTime.
    /// </summary>
    private const int WAITING_TIME = 30;//角色选择界面自动创角的等待时间

    private GameObject m_goEnter,
        m_goInput,
        m_randomName;
    private Text txt_autoTime;

    private int m_selectedSex = 0;
    private ConfigRoleName m_configRoleName;

    float curTime = 0.0f;
    /// <summary>
    /// Ensures the automatic submission happens only once per OnShow.
    /// </summary>
    bool autoEnterGame = false;

    public override void Init()
    {
        m_configRoleName = ConfigManager.GetConfig<ConfigRoleName>();

        txt_autoTime = m_tran.FindChild("Center/time").GetComponent<Text>();
        
        m_goEnter = m_tran.FindChild("Center/enter").gameObject;
        m_goInput = m_tran.FindChild("Center/InputField").gameObject;
        m_goInput.AddComponent<InputFieldFix>().onEndEdit += OnSubmit;
        m_randomName = m_tran.FindChild("Center/RandomName").gameObject;
        var inputfield = m_goInput.GetComponent<InputField>();
        inputfield.keyboardType = TouchScreenKeyboardType.Default;
        GetPlayName();
    }

    private void OnSubmit(string text)
    {
    }

    public override void InitEvent()
    {
        m_goEnter.Click(OnEnterGame);
        m_randomName.Click(RandomName);
    }

    /// <summary>
    /// Restarts the countdown each time the panel opens.
    /// </summary>
    public override void OnShow()
    {
        //计时重置，自动创角的标志位置为否
        curTime = 0.0f;
        autoEnterGame = false;
    }

    public override void OnHide()
    {
    }

    public override void OnBack()
    {
    }


    public override void OnDestroy(){
    }


    public override void Update()
    {
        //自动创建角色
        curTime += Time.deltaTime;


        if(curTime >= WAITING_TIME && !autoEnterGame){
            autoEnterGame = true;
            OnEnterGame(null,null);
            return;
        }

        // The cast truncates, so at curTime 12.7 the display shows 18.
        int time = WAITING_TIME - (int)curTime;
        txt_autoTime.text = time + "Automatically enter the game in X sec";
    }

    private void OnEnterGame(GameObject go, BaseEventData eventData)
    {
        // Reads the rendered Text component rather than InputField.text.
        string name = m_goInput.GetComponent<InputField>().textComponent.text;
        NetLayer.Send(new tos_login_create { name = name });
        m_goInput.GetComponent<InputField>().textComponent.text = "";
        // Log code 1008 marks web creation and 1009 PC creation; an empty SDK user name falls back
        // to "unknow".
        if (SdkManager.Enable && Driver.m_platform == EnumPlatform.web)
        {
            Driver.SendLogServer(1008, (!string.IsNullOrEmpty(SdkManager.m_userName) ? SdkManager.m_userName : "unknow") + ": web创建角色");
        }
        if (SdkManager.Enable && Driver.m_platform == EnumPlatform.pc)
        {
            Driver.SendLogServer(1009, (!string.IsNullOrEmpty(SdkManager.m_userName) ? SdkManager.m_userName : "unknow") + ": pc创建角色");
        }
    }

    private void OnReturn(GameObject go, BaseEventData eventData)
    {
        
    }

    private void RandomName(GameObject go, BaseEventData eventData)
    {
        GetPlayName();
    }

    /// <summary>
    /// Joins three parts, each drawn from random rows until non-empty. Every part needs at least
    /// one row with a non-empty value, or that loop does not end.
    /// </summary>
    private void RandomNameFunc()
    {
        string first = "";
        while (string.IsNullOrEmpty(first))
        {
            first = m_configRoleName.m_dataArr[UnityEngine.Random.Range(0, m_configRoleName.m_dataArr.Length)].firstName;
        }
        string second = "";
        while (string.IsNullOrEmpty(second))
        {
            second = m_configRoleName.m_dataArr[UnityEngine.Random.Range(0, m_configRoleName.m_dataArr.Length)].secondName;
        }
        string third = "";
        while (string.IsNullOrEmpty(third))
        {
            third = m_configRoleName.m_dataArr[UnityEngine.Random.Range(0, m_configRoleName.m_dataArr.Length)].thirdName;
        }
        string rName = first + second + third;
        m_goInput.GetComponent<InputField>().text = rName;
    }

    private void GetPlayName()
    {
        NetLayer.Send(new tos_login_get_name());
    }

    /// <summary>
    /// Overwrites the field with the server's suggested name.
    /// </summary>
    private void Toc_login_get_name(toc_login_get_name proto)
    {
        m_goInput.GetComponent<InputField>().text = proto.name;
    }
}
