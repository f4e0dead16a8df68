/*
 * Plays a level-up popup for the ConfigVipLine passed as the first show parameter. It sets the
 * small and large level sprites and the privilege list and plays an effect, then Update animates
 * the large number in.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class PanelVipLvlRec : BasePanel
{
    private Image biglvl;
    private Image smallLvl;
    private ConfigVipLine data;
    private DataGrid m_tequanGrid;
    /// <summary>
    /// Created on the first show and reused by later shows.
    /// </summary>
    private UIEffect lvlupeffect = null;

    bool startAni = false;
    float startTime = -1;
	public PanelVipLvlRec()
	{
		SetPanelPrefabPath("UI/Member/PanelVipLvlRec");
		AddPreLoadRes("Atlas/Icon", EResType.Atlas);
        AddPreLoadRes("Atlas/Common2", EResType.Atlas);
        AddPreLoadRes("Atlas/Common", EResType.Atlas);
		AddPreLoadRes("UI/Member/PanelVipLvlRec", EResType.UI);
	}

    public override void Init()
    {
        biglvl = m_tran.Find("bg/vipbig/lvl").GetComponent<Image>();
        smallLvl = m_tran.Find("bg/viplvl/VIP/LVL").GetComponent<Image>();
        m_tequanGrid = m_tran.Find("bg/vipinfo/ScrollDataGrid/content").gameObject.AddComponent<DataGrid>();
        m_tequanGrid.SetItemRender(m_tran.Find("bg/vipinfo/ScrollDataGrid/content/ItemTequan").gameObject, typeof(itemVipDesc));
    }

    public override void InitEvent()
    {
        m_tran.Find("bg/Button").Get().OnPointerClick((go, pointerData) =>
        {
            HidePanel();
        });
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
        // Without a parameter, nothing on the panel is refreshed.
        if (HasParams(1))
        {
            data = m_params[0] as ConfigVipLine;
            smallLvl.SetSprite(ResourceManager.LoadSprite("Common2", string.Format("vip_{0}", data.ID.ToString())));
            biglvl.SetSprite(ResourceManager.LoadSprite("Common2", string.Format("vip_lvl_{0}", data.ID.ToString())));
            m_tequanGrid.Data = data.Desc;

            if (lvlupeffect == null)
            {
                lvlupeffect = UIEffect.ShowEffectAfter(m_tran.Find("bg/vipbig"), "UI4_guizushengji", new Vector3(-226, -1, 0));
            }            
            lvlupeffect.Play(false);

            // The large number stays hidden while Update counts half a second from the time stored
            // next.
            biglvl.gameObject.TrySetActive(false);
            startTime = Time.timeSinceLevelLoad;
            startAni = false;
        }
    }

    public override void Update()
    {
        if (Time.timeSinceLevelLoad - startTime > 0.5f && !startAni)
        {
            startAni = true;
            biglvl.transform.localScale = new Vector3(8, 8, 0);
            biglvl.gameObject.TrySetActive(true);
        }

        if (startAni)
        {
            // Shrinks from 8 at 84 units per second and reaches 1 after 7/84, about 0.083 s, so
            // the number settles roughly 0.58 s after the panel shows.
            float size = 8f - 84 * (float)(Time.timeSinceLevelLoad - startTime - 0.5f);
            biglvl.transform.localScale = new Vector3(size, size, 1);
            if (size <= 1)
            {
                // Snaps to normal size and ends the shrink.
                biglvl.transform.localScale = new Vector3(1, 1, 1);
                startAni = false;
                startTime = -1;
            }
        }
    }
}
