/*
 * Shows a fight highlight in one of two views. The interlude view is a card with the player name,
 * hero name, highlight title, label and a rendered hero model. The replay view is a strip with
 * just the names, shown alongside a skip button. The constructor registers the prefab and its
 * preloads. Init caches widgets, binds FightRolePreview's render texture to a RawImage and applies
 * the stored view choice. RefreshUI reads six positional entries from m_params each time the panel
 * shows. OnHide destroys the preview model and clears the parameters so the texts go blank.
 */
using UnityEngine;
using Lanratix;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PanelPlayOfTheGame : BasePanel
{
    private GameObject m_goInterlude;
    private Image m_interludeBackgroung;
    private Text m_interludePlayerName;
    private Text m_interludeHeroName;
    private RawImage m_interludeRoleImage;
    private GameObject m_goReplay;
    private Text m_replayPlayerName;
    private Text m_replayHeroName;
    private Text m_interludeTitle;
    private Text m_interludeLable;
    private Button m_btnSkip;
    /// <summary>
    /// ShowInterludeOrReplay may run before Init; it then only stores this flag, and Init applies
    /// it once the widgets exist.
    /// </summary>
    private bool m_showInterludeOrReplay = true;

    public PanelPlayOfTheGame()
    {
        SetPanelPrefabPath("UI/Battle/PanelPlayOfTheGame");
        AddPreLoadRes("UI/Battle/PanelPlayOfTheGame", EResType.UI);
        AddPreLoadRes("UI/Common/PanelBlack", EResType.UI);
        AddPreLoadRes("Atlas/PotG",EResType.Atlas);
    }

    public override void Init()
    {
        m_goInterlude = m_tran.Find("interlude").gameObject;
        m_interludeBackgroung = m_tran.Find("interlude/bg").GetComponent<Image>();
        m_interludePlayerName = m_tran.Find("interlude/bg/player_name").GetComponent<Text>();
        m_interludeHeroName = m_tran.Find("interlude/bg/hero_name").GetComponent<Text>();
        m_interludeTitle = m_tran.Find("interlude/bg/title").GetComponent<Text>();
        m_interludeLable = m_tran.Find("interlude/bg/lable").GetComponent<Text>();
        //初始化插入
        FightRolePreview.Init();
        m_interludeRoleImage = m_tran.Find("interlude/ModelGo/roleImage").GetComponent<RawImage>();
        m_interludeRoleImage.texture = FightRolePreview.Texture;
        // With blocksRaycasts false on its CanvasGroup, the model image lets pointer clicks pass
        // through to what lies beneath.
        m_interludeRoleImage.gameObject.AddComponent<CanvasGroup>().blocksRaycasts = false;
        m_interludeRoleImage.enabled = true;

        m_goReplay = m_tran.Find("replay").gameObject;
        m_replayPlayerName = m_tran.Find("replay/bg/player_name").GetComponent<Text>();
        m_replayHeroName = m_tran.Find("replay/bg/hero_name").GetComponent<Text>();
        m_btnSkip = m_tran.Find("btnSkip").GetComponent<Button>();

        // Applies a view choice that was made before these widgets were found.
        ShowInterludeOrReplay(m_showInterludeOrReplay);
        RefreshUI();
    }

    public override void InitEvent()
    {
        UGUIClickHandler otherButtonEvent = UGUIClickHandler.Get(m_btnSkip.gameObject);
        otherButtonEvent.onPointerClick += delegate (GameObject param0, PointerEventData param1) { OnSkipReplay(); };
    }

    public override void OnShow()
    {
        RefreshUI();
        // Also opens PanelBlack on the Chat layer every time this panel is shown.
        UIManager.PopPanel<PanelBlack>(null, false, null, false, LayerType.Chat, false, 1f);
    }

    public void RefreshUI()
    {
        // Expected order: player name, hero name, hero skin line, weapon skin line, highlight
        // type, label text. The `as` casts yield null for a wrong type instead of throwing. Null
        // or fewer than six entries take the else branch.
        if (m_params != null && m_params.Length >= 6)
        {
            string playerName = m_params[0] as string;
            string heroName = m_params[1] as string;
            ConfigItemHeroSkinLine heroSkinLine = m_params[2] as ConfigItemHeroSkinLine;
            ConfigItemWeaponSkinLine weaponSkinLine = m_params[3] as ConfigItemWeaponSkinLine;
            string highlightType = m_params[4] as string;
            string labelText = m_params[5] as string;

            m_interludePlayerName.text = playerName;
            m_interludeHeroName.text = heroName;
            // Only "hit" and "help" produce a title; any other type, including null, leaves the
            // title empty.
            string typeString = "";
            if (highlightType == "hit")
            {         
                typeString = "Marksman ";
            }
            else if (highlightType == "help")
            {             
                typeString = "Savior";
            }
            m_interludeTitle.text = typeString;
            m_replayPlayerName.text = playerName;
            m_replayHeroName.text = heroName;
            m_interludeLable.text = labelText;
            FightRolePreview.UpdateSkin(heroSkinLine, weaponSkinLine, true);
            FightRolePreview.ChangeFightPoint(new Vector3[] { new Vector3(999.25f, 1.72f, 4.36f), new Vector3(999.25f, 1.72f, 4.36f) });
            FightRolePreview.Visible = true;
        }
        else
        {
            // Only the four name texts are cleared here; the title and label keep whatever they
            // last showed.
            m_interludePlayerName.text = string.Empty;
            m_interludeHeroName.text = string.Empty;
            m_replayPlayerName.text = string.Empty;
            m_replayHeroName.text = string.Empty;
            FightRolePreview.Visible = false;
        }
    }

    public void ShowInterludeOrReplay(bool showInterludeOrReplay)
    {
        m_showInterludeOrReplay = showInterludeOrReplay;
        // Before Init these are still null, so only the flag is updated.
        if (m_goInterlude != null && m_goReplay != null)
        {
            m_goInterlude.TrySetActive(m_showInterludeOrReplay);
            m_goReplay.TrySetActive(!m_showInterludeOrReplay);
        }
    }

    public override void OnHide()
    {
        //隐藏模型
        FightRolePreview.Destroy();
        // RefreshUI writes to widgets cached in Init, so it must only run after Init. Nulling
        // m_params sends it down the blank branch, which also sets FightRolePreview.Visible to
        // false after the Destroy above.
        if (IsInited())
        {
            m_params = null;
            RefreshUI();
        }
    }

    public override void OnBack()
    {
    
    }

    public override void OnDestroy()
    {
    
    }

    public override void Update()
    {

    }

    private void OnSkipReplay()
    {
        // During local playback of a recorded battle, skip ends that playback. Otherwise a
        // tos_fight_skip_video message is sent through NetManager.
        if (BattleRecordManager.singleton.isPlaying)
        {
            BattleRecordManager.singleton.recordPlayer.End();
        }
        else
        {
            tos_fight_skip_video send_data = new tos_fight_skip_video();
            NetManager.Send(send_data);
        }
    }
}
