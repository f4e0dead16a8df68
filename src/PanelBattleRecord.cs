/*
 * Shows a live list of the current fight's players grouped by camp, or the list of its spectators,
 * chosen by m_recordType. SwitchRecord sets that type, usually from the first OnShow parameter,
 * and builds the chosen view from FightManager's battle_info. Afterwards Update rebuilds the
 * player view every 1.5 seconds, while the spectator view is rebuilt only on spectator_join and
 * spectator_leave events. Selecting a teammate's row can open the kick-reason panel when vote
 * kicking is allowed, and ShowVoteBtn shows or hides each row's vote button by the same teammate
 * rule. The four grids are static, so every instance shares whatever the last Init created.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Linq;

public class PanelBattleRecord : BasePanel {
    
    /// <summary>
    /// Static, so each call to Init replaces the grids that every instance of this panel reads.
    /// </summary>
    private static DataGrid m_jingDataGrid;
    private static DataGrid m_feiDataGrid;
    private static DataGrid m_soloDataGrid;
    private static DataGrid m_spectatorGrid;
    private GameObject m_goJing;
    private GameObject m_goFei;
    private GameObject m_goSolo;
    private GameObject m_goSpectartor;
    private GameObject m_goKick;
    private GameObject m_goSpectatorInfo;
    private Text m_spectatorInfoText;
    /// <summary>
    /// Seconds gathered since the last poll in Update; reset to 0 at each refresh.
    /// </summary>
    private float m_tick = 0f;
    /// <summary>
    /// Scratch list reused by ShowVoteBtn, filled in the same order as its data array so that index
    /// i pairs a record with its row.
    /// </summary>
    private List<ItemRender> renderArray = new List<ItemRender>();
    /// <summary>
    /// -1 matches no record type, so the polls and spectator handlers do nothing until SwitchRecord
    /// sets a real type.
    /// </summary>
    private int m_recordType = -1;


    public PanelBattleRecord() {
		this.SetPanelPrefabPath("UI/Setting/PanelBattleRecord");
		this.AddPreLoadRes("UI/Setting/PanelBattleRecord", EResType.UI);
        this.AddPreLoadRes("UI/Setting/ItemBattleRecord", EResType.UI);
        this.AddPreLoadRes("UI/Setting/ItemBattleSpectator", EResType.UI);
	}

    /// <summary>
    /// With isShow true it acts only in the battle view; with false it hides every vote button in
    /// any view. Camp 0 means the solo grid holds every player; otherwise jing rows come first and
    /// fei rows after them, in both the data and the render list. For example, 3 jing and 2 fei
    /// players give indices 0–2 for jing and 3–4 for fei.
    /// </summary>
    public void ShowVoteBtn(bool isShow = false) {
        if (isShow && m_recordType != Battle_Record_Type.battle) {
            return;
        }
        object[] data = null;
        renderArray.Clear();
        if (HeroMain.singleton.heroData.camp == 0) {
            data = m_soloDataGrid.Data;
            // The solo grid's renders are copied into a separate list, as in the team branch.
            renderArray.AddRange(m_soloDataGrid.ItemRenders);
        } else {
            data = m_jingDataGrid.Data.Concat(m_feiDataGrid.Data).ToArray();
            renderArray.AddRange(m_jingDataGrid.ItemRenders);
            renderArray.AddRange(m_feiDataGrid.ItemRenders);
        }

        if (data != null && data.Length > 0) {
            int length = data.Length;
            for (int i = 0; i < length; i++) {
                var info = data[i] as Battle_Record;
                var ren = renderArray[i] as ItemBattleRecord;
                // A button shows only for a player in the local hero's camp who is not the local
                // player.
                ren.ShowVoteBtn(isShow && info.m_iCamp == HeroMain.singleton.heroData.camp && info.m_iPlayerId != PlayerSystem.roleId);
            }
        }
    }

    /// <summary>
    /// Polled from Update. Only the battle view refreshes on a timer.
    /// </summary>
    void OnGetData() {
        if (!IsOpen()) return;
        if (m_recordType == Battle_Record_Type.battle) {
            OnGetBattleRecordData();
        }
    }

    /// <summary>
    /// Any join rebuilds the whole spectator list while that view is open.
    /// </summary>
    void OnSpectatorJoin(long pid) {
        if (!IsOpen()) return;
        if (m_recordType == Battle_Record_Type.spectator) {
            OnGetBattleSpectatorData();
        }
    }

    /// <summary>
    /// Any leave rebuilds the whole spectator list in the same way as a join.
    /// </summary>
    void OnSpectatorLeave(long pid) {
        if (!IsOpen()) return;
        if (m_recordType == Battle_Record_Type.spectator) {
            OnGetBattleSpectatorData();
        }  
    }

    /// <summary>
    /// Shows the spectator frame, hides the three player frames and rebuilds the grid from every
    /// entry in battle_info.spectators.
    /// </summary>
    void OnGetBattleSpectatorData() {
        ExtendFuncHelper.TrySetActive(m_goSpectartor, true);
        ExtendFuncHelper.TrySetActive(m_goJing, false);
        ExtendFuncHelper.TrySetActive(m_goFei, false);
        ExtendFuncHelper.TrySetActive(m_goSolo, false);

        var spectators = Singleton<Lanratix.FightManager>.Instance.battle_info.spectators;
        int count = spectators.Count;
        // Counter against a fixed cap; for example, 12 spectators show as "12/50".
        m_spectatorInfoText.text= string.Format("{0}/50", count);

        List<Battle_Spectator> datas = new List<Battle_Spectator>();
        for (int i = 0; i < count; i++) {
            var sp = spectators[i];
            var data = new Battle_Spectator();
            data.m_iPlayerId = (int)sp.id;
            data.m_strName = sp.name;
            data.m_icon = sp.icon;
            data.m_level = sp.level;
            data.m_strCampName = sp.campName;
            // Flags the local player's own row.
            data.m_bMainRole = (data.m_iPlayerId == ModelManager.Player.GetPlayerId());
            datas.Add(data);
        }
        m_spectatorGrid.autoSelectFirst = false;
        m_spectatorGrid.Data = datas.ToArray();
    }

    /// <summary>
    /// Rebuilds one grid per camp: camp 0 goes to the solo grid, HeroCamp.Jing to the jing grid and
    /// any other value to the fei grid. Frame visibility is set on each pass, so the last camp in
    /// the list decides it. Both team branches show the jing and fei frames together.
    /// </summary>
    void OnGetBattleRecordData() {

        ExtendFuncHelper.TrySetActive(m_goSpectartor, false);

        var camps = Singleton<Lanratix.FightManager>.Instance.battle_info.camps;
        for (int index = 0; index < camps.Count;index ++ ) {
            var camp = camps[index];
            int campType = camp.camp;
            DataGrid dataGrid = null;
            if (campType == 0) {
                dataGrid = m_soloDataGrid;
                ExtendFuncHelper.TrySetActive(m_goJing, false);
                ExtendFuncHelper.TrySetActive(m_goFei, false);
                ExtendFuncHelper.TrySetActive(m_goSolo, true);
            }
            else if (campType == HeroCamp.Jing) {
                dataGrid = m_jingDataGrid;
                ExtendFuncHelper.TrySetActive(m_goJing, true);
                ExtendFuncHelper.TrySetActive(m_goFei, true);
                ExtendFuncHelper.TrySetActive(m_goSolo, false);
            }
            else {
                dataGrid = m_feiDataGrid;
                ExtendFuncHelper.TrySetActive(m_goJing, true);
                ExtendFuncHelper.TrySetActive(m_goFei, true);
                ExtendFuncHelper.TrySetActive(m_goSolo, false);
            }

            List<Battle_Record> datas = new List<Battle_Record>();
            var battleInfos = camp.players;
            for (int i = 0; i < battleInfos.Count; i++) {
                var info = battleInfos[i];
                var data = new Battle_Record();
                data.m_iPlayerId = info.GetPid();
                data.m_strName = info.GetName();
                data.m_bAlive = info.IsReady(); // state 1: ready before the fight, alive in it
                data.m_level = info.GetLevel();
                data.m_icon = info.GetIcon();
                data.m_iCamp = campType;
                data.m_bMainRole = (data.m_iPlayerId == ModelManager.Player.GetPlayerId());
                // The VIP level from the player info is cast directly to a MEMBER_TYPE value.
                data.m_eType = (MemberManager.MEMBER_TYPE)info.GetVipLevel();
                datas.Add(data);
            }
            dataGrid.autoSelectFirst = false;
            dataGrid.Data = datas.ToArray();
            // The handler is attached only when none is set, so the 1.5 second refresh does not
            // replace a handler set elsewhere.
            if (dataGrid.onItemSelected == null) {
                dataGrid.onItemSelected = OnItemSelected;
            }
        }
    }

    /// <summary>
    /// Looks up children by fixed paths. If a path is missing, Find returns null and the following
    /// .gameObject access throws.
    /// </summary>
    public override void Init() {
        m_goJing = m_tran.Find("frame_jing").gameObject;
        m_goFei = m_tran.Find("frame_fei").gameObject;
        m_goSolo = m_tran.Find("frame_solo").gameObject;
        m_goSpectartor = m_tran.Find("frame_spectator").gameObject;
        m_goKick = m_tran.Find("kickout_btn").gameObject;
        m_goSpectatorInfo = m_tran.Find("spectator_info").gameObject;
        m_spectatorInfoText = m_tran.Find("spectator_info/spectator_info_text").GetComponent<Text>();

        m_jingDataGrid = m_tran.Find("frame_jing/ScrollDataGrid/content").gameObject.AddComponent<DataGrid>();
        // The three player grids share the ItemBattleRecord prefab, and the spectator grid uses
        // ItemBattleSpectator. These are the resources preloaded in the constructor.
        m_jingDataGrid.SetItemRender(ResourceManager.LoadUIRef("UI/Setting/ItemBattleRecord"), typeof(ItemBattleRecord));

        m_feiDataGrid = m_tran.Find("frame_fei/ScrollDataGrid/content").gameObject.AddComponent<DataGrid>();
        m_feiDataGrid.SetItemRender(ResourceManager.LoadUIRef("UI/Setting/ItemBattleRecord"), typeof(ItemBattleRecord));

        m_soloDataGrid = m_tran.Find("frame_solo/ScrollDataGrid/content").gameObject.AddComponent<DataGrid>();
        m_soloDataGrid.SetItemRender(ResourceManager.LoadUIRef("UI/Setting/ItemBattleRecord"), typeof(ItemBattleRecord));

        m_spectatorGrid = m_tran.Find("frame_spectator/ScrollDataGrid/content").gameObject.AddComponent<DataGrid>();
        m_spectatorGrid.SetItemRender(ResourceManager.LoadUIRef("UI/Setting/ItemBattleSpectator"), typeof(ItemBattleSpectator));
    }

    public override void InitEvent() {
        UGUIClickHandler.Get(m_tran.Find("exit_btn")).onPointerClick += (GameObject target, PointerEventData eventData) => {
			// A match channel warns of a doubled score penalty; any other channel warns of lost
			// rewards.
			var text = Singleton<Lanratix.FightManager>.Instance.battle_info.channel_type == "match" ? "You will be deducted double Score if you quit midway. Do you want to quit now?" : "You won't be able to get any reward if you quit midway. Do you want to quit now?";
			var title = "Quit";
			var btnspt = "Back";
			// When watching, when there is no battle state, or when its state is 0, a plain
			// confirmation replaces the penalty warning.
			if (global::졶.WorldManager.singleton.IsWatch() || Singleton<Lanratix.FightManager>.Instance.battle_state==null || Singleton<Lanratix.FightManager>.Instance.battle_state.state == 0) {
				text = "Confirm to quit?";
				title = "Quit";
				btnspt = "Cancel";
			}
			// On confirm, the panel hides before the leave request is sent. On cancel, the panel
			// only hides.
			UIManager.ShowTipPanel(text, () => {HidePanel();NetLayer.Send(new tos_fight_leave (){
				is_kick_out = true
				});}, HidePanel, false, true, title, btnspt);
        };

        UGUIClickHandler.Get(m_tran.Find("return_btn")).onPointerClick += (GameObject target, PointerEventData eventData) => {
            HidePanel();
        };
        UGUIClickHandler.Get(m_tran.Find("kickout_btn")).onPointerClick += (GameObject target, PointerEventData eventData) => {
            OnKickOutSb();
        };
        // These listeners are removed in OnDestroy; the two must stay paired.
        GameDispatcher.AddEventListener<long>("spectator_join", OnSpectatorJoin);
        GameDispatcher.AddEventListener<long>("spectator_leave", OnSpectatorLeave);
    }

    /// <summary>
    /// Only sends the vote-kick query. The panel changes nothing here.
    /// </summary>
    void OnKickOutSb() {
        NetLayer.Send(new tos_fight_can_vote_kick());
    }

    /// <summary>
    /// Ignores null data and does nothing unless FightManager allows vote kicking. It applies the
    /// same teammate rule as ShowVoteBtn, then hides this panel before popping the kick-reason
    /// panel with the selected record.
    /// </summary>
    void OnItemSelected(object data) {
        if (data == null) {
            return;
        }
        if (Singleton<Lanratix.FightManager>.Instance.CanVoteKick) {            
            Battle_Record info = data as Battle_Record;
            if (info.m_iCamp == HeroMain.singleton.heroData.camp && info.m_iPlayerId != PlayerSystem.roleId) {
                HidePanel();
                //kick out reason
                UIManager.PopPanel<PanelBattleKickReason>(new object[] { data }, true, null, false, LayerType.POP);
            }
        }
    }

    public override void OnShow() {
        if(this.m_params != null && this.m_params.Length > 0){
            // With no parameters, the previous record type and view are kept.
            SwitchRecord((int)this.m_params[0]);
        }
        // The kick button shows with the players of the battle, not with its spectators.
        ExtendFuncHelper.TrySetActive(m_goKick, m_recordType == Battle_Record_Type.battle);
    }

    public override void OnHide() {
    }

    public override void OnBack() {
    }

    public override void OnDestroy() {
        GameDispatcher.RemoveEventListener<long>("spectator_join", OnSpectatorJoin);
        GameDispatcher.RemoveEventListener<long>("spectator_leave", OnSpectatorLeave);
    }

    /// <summary>
    /// Refreshes once the gathered time reaches 1.5 s, then restarts from 0 without carrying the
    /// remainder. For example, 0.5 s frames refresh on every third frame.
    /// </summary>
    public override void Update() {
        m_tick += Time.deltaTime;
        if (m_tick >= 1.5f) {
            m_tick = 0f;
            OnGetData();
        }
    }

	public void SwitchRecord(int type){
        // The type is stored before the init check, so a call made before Init still steers the
        // later polls and event handlers.
        this.m_recordType = type;
        if (!this.IsInited()){
            return;
        }

        switch (m_recordType) {
            case Battle_Record_Type.battle:
                ExtendFuncHelper.TrySetActive(m_goSpectatorInfo, false);
                OnGetBattleRecordData();
                break;
            case Battle_Record_Type.spectator:
                // Only the spectator view shows the n/50 counter.
                ExtendFuncHelper.TrySetActive(m_goSpectatorInfo, true);
                OnGetBattleSpectatorData();
                break;
            default:
               break;
        }	
	}
}
