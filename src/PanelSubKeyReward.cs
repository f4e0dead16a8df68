/*
 * Panel for redeeming an exchange code. The button sends the typed code to the server and clears
 * the field. The handler for the exchange reply reports the code to SdkManager on ios and shows a
 * tip that the pack arrived by mail.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

//@debug
public class PanelSubKeyReward : BasePanel
{
	private InputField m_cdkey;
	private Button m_sendkey;

	public PanelSubKeyReward()
	{
		SetPanelPrefabPath("UI/Activity/PanelSubKey");
		
		AddPreLoadRes("UI/Activity/PanelSubKey", EResType.UI);
	}
	
	public override void Init()
	{
 		m_cdkey = transform.Find("frame/InputField").GetComponent<InputField>();
		m_sendkey = transform.Find("frame/Button").GetComponent<Button>();
		m_cdkey.gameObject.AddComponent<InputFieldFix>();
	}

    public override void InitEvent()
    {
		transform.Find("frame/Button").gameObject.Click(SendCode);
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

	void SendCode(GameObject target, PointerEventData eventData)
	{
		// The text is sent as typed, with no trimming or empty check, and the field is cleared
		// right after sending.
		string codee = m_cdkey.text;
		Logger.Log(string.Format("exchange_code:{0}",codee));
		NetLayer.Send(new tos_player_use_exchange_code()
		{
			exchange_code = codee,
		});
		m_cdkey.text = "";
	}
	void Toc_player_use_exchange_code(toc_player_use_exchange_code data){

		if(Driver.m_platform == EnumPlatform.ios)
		{
			// Only ios reports the redeemed code to the SDK. Every platform gets the tip below.
			SdkManager.ExchangeStatistic(data.exchange_code);
			Logger.Log("data.exchange_code:{0}",data.exchange_code);
		}
		UIManager.ShowTipPanel("Already claimed the pack. Please check your mail attachment.", null, null, true, false, "OK", null, 0f, 0, null);
	}

}
