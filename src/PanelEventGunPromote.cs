/*
 * Shows a configured promotion page inside the event window. OnShow takes the ConfigEvent id given
 * as the first parameter and fills the description, background and optional icon from that line's
 * Params. The action button closes the surrounding PanelEvent if it is open.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

class PanelEventGunPromote : BasePanel
{
	public Image bg_img;
	public Image icon_img;
	public Text desc_txt;
	public Transform action_btn;
	
	public PanelEventGunPromote()
	{
        SetPanelPrefabPath("UI/Event/PanelEventGunPromote");

        AddPreLoadRes("Atlas/EventDynamic", EResType.Atlas);
		AddPreLoadRes("UI/Event/PanelEventGunPromote", EResType.UI);
	}

	public override void Init()
	{
		// Widgets are found once under frame, and the later OnShow calls reuse them.
		bg_img = transform.Find("frame/Image").GetComponent<Image>();
		icon_img = transform.Find("frame/Icon").GetComponent<Image>();
		desc_txt = transform.Find("frame/desc_txt").GetComponent<Text>();
		action_btn = transform.Find("frame/btn_go");
	}
	
	public override void InitEvent ()
	{
		UGUIClickHandler.Get(action_btn.gameObject).onClick = OnActionBtnClick;
	}

    void OnActionBtnClick(GameObject target, PointerEventData eventData)
	{
		// Closes the event window only when it exists and is open. The promote panel itself is not
		// hidden here.
		PanelEvent pnl_event = UIManager.GetPanel<PanelEvent>();
		if (pnl_event != null && pnl_event.IsOpen())
		{
			pnl_event.HidePanel();
		}
	}
	
	public override void OnShow ()
	{
        // With no parameter or an unknown id, OnShow returns and the widgets keep whatever they
        // showed before.
        ConfigEventLine line_event = HasParams(1) ? ConfigManager.GetConfig<ConfigEvent>().GetLine(m_params[0]) : null;
        if (line_event == null)
            return;

        // Params layout: index 0 is the text, 1 the background sprite and 2 the icon, both sprites
        // from the EventDynamic atlas. For example, two entries set the text and background and
        // hide the icon.
        string[] params_array = line_event.Params != null && line_event.Params.Length > 0 ? line_event.Params : null;

        if (params_array != null && params_array.Length > 0)
            desc_txt.text = params_array[0];
        else
            desc_txt.text = "";

        if (params_array != null && params_array.Length > 1)
        {
            ExtendFuncHelper.SetSprite(bg_img, ResourceManager.LoadSprite("EventDynamic", params_array[1]));
            // Resizes the image to the loaded sprite's own pixel size.
            bg_img.SetNativeSize();
        }

        if (params_array != null && params_array.Length > 2)
        {
            ExtendFuncHelper.TrySetActive(icon_img.gameObject, true);
            ExtendFuncHelper.SetSprite(icon_img, ResourceManager.LoadSprite("EventDynamic", params_array[2]));
            icon_img.SetNativeSize();
        }
        else
        {
            ExtendFuncHelper.TrySetActive(icon_img.gameObject, false);
        }
	}

	public override void OnHide()
	{
		
	}

	public override void OnBack()
	{
		
	}

	public override void OnDestroy ()
	{
		
	}

	public override void Update ()
	{
		
	}	
}
