/*
 * Sends a typed exchange code to the server and shows a claim notice when the reply handler runs.
 * The click handler reads the code, logs it, sends it and then clears the field.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelGift : BasePanel
{

    public PanelGift()
	{
		SetPanelPrefabPath("viewGift");
	}
  
    InputField m_cdkey;
    public override void Init()
    {
        m_cdkey = m_tran.Find("InputField").GetComponent<InputField>();
        m_cdkey.gameObject.AddComponent<InputFieldFix>();
    }

    public override void InitEvent()
    {
        UGUIClickHandler.Get(m_tran.Find("Button")).onPointerClick += OnBtnClick;
    }

    public override void OnBack()
    {

    }

    public override void OnDestroy()
    {
    }

    public override void OnHide()
    {
    }

    public override void OnShow()
    {
    }

    public override void Update()
    {
    }

    void OnBtnClick(GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
    {
        // The text is sent whatever it holds, including an empty field.
        string cdkey = m_cdkey.text;
        Logger.Log(string.Format("exchange_code:{0}", cdkey));
        NetLayer.Send(new tos_player_use_exchange_code { exchange_code = cdkey });
        m_cdkey.text = "";
        
    }

    void Toc_player_use_exchange_code(toc_player_use_exchange_code data)
    {
        // Only on iOS is the code passed to the SDK statistics call, while every platform gets the
        // same notice.
        if (Driver.m_platform == EnumPlatform.ios)
        {
            SdkManager.ExchangeStatistic(data.exchange_code);
            Logger.Log("data.exchange_code:{0}", data.exchange_code);

        }
        UIManager.ShowTipPanel("Already claimed the pack. Please check your mail attachment.");
    }

}
