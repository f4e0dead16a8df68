/*
 * Fills one corps mission row. OnSetData takes a p_corps_mission and looks up its TDCorpsMission
 * config line by id. From the pair it sets the icon, type badge, description, reward text,
 * progress and go button. Awake binds the child widgets by name and hooks the button. A click
 * looks up the same config line and opens the panel named by its GoSystem.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

class CorpsMissionRender : ItemRender
{
    /// <summary>
    /// Replaced on every OnSetData call. OnFunBtnClick shows a data error tip while it is null.
    /// </summary>
    p_corps_mission _mission;
    public Image item_img;
    public Image type_img;
    public Text desc_txt;
    public Text reward_txt;
    public Text info_txt;
    public Image status_img;
    public Text status_txt;
    public Button fun_btn;
    public Image m_point;

    public override void Awake()
    {
        this.item_img = base.transform.Find("item_img").GetComponent<Image>();
        this.type_img = base.transform.Find("type_img").GetComponent<Image>();
        this.desc_txt = base.transform.Find("desc_txt").GetComponent<Text>();
        this.reward_txt = base.transform.Find("reward_txt").GetComponent<Text>();
        this.info_txt = base.transform.Find("info_txt").GetComponent<Text>();
        this.status_img = base.transform.Find("status_img").GetComponent<Image>();
        this.status_txt = base.transform.Find("status_txt").GetComponent<Text>();
        this.fun_btn = base.transform.Find("fun_btn").GetComponent<Button>();
        UGUIClickHandler.Get(this.fun_btn.gameObject).onPointerClick += this.OnFunBtnClick;
    }

    void OnFunBtnClick(GameObject target, PointerEventData eventData)
    {
        if (this._mission == null)
        {
            UIManager.ShowTipPanel("Data error");
            return;
        }
        TDCorpsMission info = ConfigManager.GetConfig<ConfigCorpsMission>().GetLine(this._mission.id);
        if (info != null)
        {
            UIManager.GotoPanel(info.GoSystem, null);
        }
    }

    protected override void OnSetData(object a)
    {
        this._mission = (a as p_corps_mission);
        if (this._mission == null)
        {
            return;
        }
        TDCorpsMission taskInfo = ConfigManager.GetConfig<ConfigCorpsMission>().GetLine(this._mission.id);
        this.fun_btn.gameObject.TrySetActive(!string.IsNullOrEmpty(taskInfo.GoSystem));
        this.item_img.SetSprite(ResourceManager.LoadIcon(taskInfo.Icon));
        this.item_img.SetNativeSize();
        // Type 2 loads the "multi" sprite from Common2, and every other type loads "personal".
        this.type_img.SetSprite(ResourceManager.LoadSprite("Common2", (this._mission.type != 2) ? "personal" : "multi"));
        this.type_img.SetNativeSize();
        this.desc_txt.text = taskInfo.Desc;
        // Each part appears only when its amount is positive. For example, CorpsCoin 50 and
        // Activeness 0 give " C-Coin +50", and both zero give an empty string.
        this.reward_txt.text = ((taskInfo.CorpsCoin <= 0) ? "" : (" C-Coin +" + taskInfo.CorpsCoin)) + ((taskInfo.Activeness <= 0) ? "" : (" Activity +" + taskInfo.Activeness));
        // Open type 1 missions show partake, while finished missions and other types show
        // progress.
        int pg = (this._mission.type == 1 && this._mission.status != 2) ? this._mission.partake : this._mission.progress;
        if (this._mission.status == 2)
        {
            // A finished type 1 mission shows its finisher name, and other types show a blank
            // line.
            this.info_txt.text = ((this._mission.type == 1) ? this._mission.finisher : "");
            this.status_img.gameObject.TrySetActive(true);
            this.fun_btn.gameObject.TrySetActive(false);
        }
        else
        {
            this.info_txt.text = "Total Progress:" + pg + "/" + taskInfo.Count;
            this.status_img.gameObject.TrySetActive(false);
            this.fun_btn.gameObject.TrySetActive(true);
            // Type 2 fills the format, so partake 1 and Limits 3 give "Go to (1/3)". "Go" has no
            // placeholders, so the arguments are ignored.
            this.fun_btn.transform.Find("Text").GetComponent<Text>().text = string.Format((this._mission.type == 2) ? "Go to ({0}/{1})" : "Go", this._mission.partake, taskInfo.Limits);
        }
    }
}
