/*
 * Shows hero degree promotions one at a time from a static queue that outlives any single showing
 * of the panel. OnShow appends every HeroDegree in an array passed as the first parameter, takes
 * the next entry, sets its hero icon and degree name, and plays the promotion effect created in
 * Init. When the OK button hides the panel, OnHide pops it again while entries remain, so a batch
 * of three entries plays as three showings in a row.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using GameCore;
using UnityEngine.EventSystems;


class PanelDegreeLevelUp : BasePanel
{
	//队列控制
	static Queue<HeroDegree> queueHero = new Queue<HeroDegree>();
	Image cur_img;
	Text cur_txt;
	UIEffect m_effect;
	HeroDegree m_itemInfo;
	GameObject m_effectPoint;
	public PanelDegreeLevelUp()
	{
		SetPanelPrefabPath("UI/Raise/PanelDegreeLevelUp");

		AddPreLoadRes("Atlas/Raise", EResType.Atlas);
		AddPreLoadRes("Atlas/Icon", EResType.Atlas);
		AddPreLoadRes("Atlas/Role", EResType.Atlas);
		AddPreLoadRes("UI/Raise/PanelDegreeLevelUp", EResType.UI);
	}
    public override void Init()
    {
		cur_img = m_tran.Find("frame/icon").GetComponent<Image>();
		cur_txt = m_tran.Find("frame/name").GetComponent<Text>();
		m_effectPoint = m_tran.Find("frame").gameObject;
		m_effect = UIEffect.ShowEffectAfter(m_effectPoint.transform, "UI4_yingxiongdengjitisheng", new Vector3(0, 68, 0));
    }
    public override void InitEvent()
    {
		UGUIClickHandler.Get(transform.Find("frame/ok_btn")).AddClick((target, eventData) => {
			HidePanel();
		});
    }
    public override void OnShow()
    {
		if (HasParams(1))
		{
			HeroDegree[] listHero = m_params[0] as HeroDegree[];
			if (listHero.Length == 0)
			{
				HidePanel();
				return;
			}
			foreach (HeroDegree tempHero in listHero)
			{
				queueHero.Enqueue(tempHero);
			}
		}
		if(queueHero.Count == 0)
        {
			return ;
        }
		else
        {
			m_itemInfo = queueHero.Dequeue();
		}

		if(m_itemInfo != null)
        {
			var cfg = ConfigManager.GetConfig<ConfigHero>().GetCfgByHeroRankName(m_itemInfo.heroName);
			if (cfg != null)
			{
				ExtendFuncHelper.SetSprite(cur_img, ResourceManager.LoadSprite("Role", cfg.Icon));
			}
			cur_txt.text = m_itemInfo.degreeName;
		}
		m_effect.Play();
    }

    public override void OnHide()
    {
		// Shows this panel again so the next queued entry gets its turn.
		if(queueHero.Count > 0)
        {
			UIManager.PopPanel<PanelDegreeLevelUp>();
        }
    }

    public override void OnBack()
    {
    }

    public override void OnDestroy()
	{
		if (m_effect != null)
		{
			m_effect.Destroy();
			m_effect = null;
		}


	}

    public override void Update()
    {
    }
}
