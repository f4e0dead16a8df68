/*
 * Lists head frames from config in a grid, previews the selected one and asks the server to equip
 * it. Selection updates the preview and grays the OK button for frames not owned; equip rechecks
 * ownership before sending, and the server reply updates the main role's frame and redraws the
 * grid.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelChangeRoleIconBox : BasePanel
{
	public PanelChangeRoleIconBox()
	{
		// PanelChangeRoleIcon creates this panel with AddView and shows or hides it from its Skin
		// and Hero tabs.
		SetPanelPrefabPath("background/HeadKuangGo");
		AddPreLoadRes("Atlas/Role", EResType.Atlas);
		AddPreLoadRes("Atlas/Common2", EResType.Atlas);
	}
	
	DataGrid m_boxlist;
	private Image m_iconChoose;
	private Text m_name;
	private Text m_timelimit;

	int selectId;

	GameObject m_btnok;

	public override void Init()
	{
		m_boxlist=m_tran.Find("icon_list/content").gameObject.AddComponent<DataGrid>();
		m_boxlist.SetItemRender(m_tran.Find("icon_list/itemRender").gameObject, typeof(ItemBox));
		m_iconChoose=m_tran.Find ("icon").GetComponent<Image>();
		m_name = m_tran.Find("icon/name").GetComponent<Text>();
		m_timelimit = m_tran.Find("icon/timelimit").GetComponent<Text>();
		// Stays 0 until a grid item is selected; equip looks up this ID, so pressing OK before any
		// selection checks the config line for ID 0.
		selectId=0;
		m_btnok=m_tran.Find("btnOk").gameObject;
	}
	
	public override void InitEvent ()
	{
		m_boxlist.onItemSelected += SelectItem;
		m_tran.Find("btnOk").gameObject.Get().onClick+=delegate {
			equip();
		};
	}

	public void SelectItem(object renderdata){
		ConfigRoleIconBoxLine cir = renderdata as ConfigRoleIconBoxLine;
		selectId = cir.ID;
		m_iconChoose.SetSprite(ResourceManager.LoadSprite ("Common2", cir.Icon), "");
		m_name.text = cir.Name;
		m_timelimit.text = cir.Desc;
		if(ConfigRoleIconBox.CheckHasBox(cir)){
			m_btnok.GetComponent<Image>().SetNormalShader();
		}else{
			m_btnok.GetComponent<Image>().SetGrayShader();
		}

	}
	public void equip(){
		// Nothing is sent when CheckHasBox fails for the selected frame.
		if(ConfigRoleIconBox.CheckHasBox(ConfigManager.GetConfig<ConfigRoleIconBox>().GetLine(selectId))){
			NetClient.Send (new tos_player_equip_frame_head_data(){id=selectId,op_type=0});
		}
	}
	public override void OnBack ()
	{
	}
	
	public override void OnDestroy ()
	{
	}
	
	public override void OnHide ()
	{
	}
	public override void OnShow ()
	{
		m_boxlist.Data = ConfigManager.GetConfig<ConfigRoleIconBox>().m_dataArr;
	}
	
	public override void Update ()
	{
	}
	
	void Toc_player_equip_frame_head_data(toc_player_equip_frame_head_data data)
	{
		// The grid is redrawn whatever the result, so each row's lock and in-use markers reread
		// the current state.
		if(data.result==1){
			GameSocket.instance.mainRole.head_frame_id = data.id;
		}
		m_boxlist.UpdateView ();
	}
   public class ItemBox:ItemRender {
		private Image icon;
		private Text inuse;
		private Image lockImg;
		public override void Awake ()
		{
			icon = m_tran.Find ("icon").GetComponent<Image> ();
			inuse = m_tran.Find ("Text").GetComponent<Text> ();
			lockImg = m_tran.Find("Image").GetComponent<Image>();
		}

		protected override void OnSetData (object data)
		{
			ConfigRoleIconBoxLine configRoleIconBoxLine = data as ConfigRoleIconBoxLine;
			// The lock shows for frames not owned, and the in-use label only on the row whose ID
			// matches the main role's head_frame_id.
			this.lockImg.gameObject.TrySetActive(!ConfigRoleIconBox.CheckHasBox(configRoleIconBoxLine));
			icon.SetSprite (ResourceManager.LoadSprite ("Common2", configRoleIconBoxLine.Icon), "");
			inuse.gameObject.TrySetActive(GameSocket.instance.mainRole.head_frame_id==configRoleIconBoxLine.ID);
		}
	}
}
