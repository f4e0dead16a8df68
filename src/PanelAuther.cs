using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Assigns a position to a corps member (params: member id, current member_type): one toggle per
/// position below the leader (PanelCorps.m_strPosition, 1-based types); confirming sends
/// tos_corps_change_member_type.
/// </summary>
public class PanelAuther : BasePanel
{
    Toggle[] m_togPositions;
    long m_memberId;

    public PanelAuther()
    {
        SetPanelPrefabPath("UI/Corps/PanelAuther");
        AddPreLoadRes("UI/Corps/PanelAuther", EResType.UI);
    }

    public override void Init()
    {
        // Leader (type 1) is handed over by transfer, so the toggles start at type 2.
        m_togPositions = new Toggle[PanelCorps.m_strPosition.Length - 1];
        ToggleGroup group = m_tran.Find("positions").GetComponent<ToggleGroup>();
        for (int i = 0; i < m_togPositions.Length; i++)
        {
            // Children are named by member_type, and m_strPosition is 0-based. Toggle 0 is
            // "position2", type 2, labelled m_strPosition[1].
            m_togPositions[i] = m_tran.Find("positions/position" + (i + 2)).GetComponent<Toggle>();
            m_togPositions[i].group = group;
            m_togPositions[i].transform.Find("Label").GetComponent<Text>().text = PanelCorps.m_strPosition[i + 1];
        }
    }

    public override void InitEvent()
    {
        m_tran.Find("close_btn").AddClick(delegate(GameObject target, PointerEventData arg)
        {
            HidePanel();
        });
        m_tran.Find("confirm_btn").AddClick(OnConfirmBtnClick);
    }

    void OnConfirmBtnClick(GameObject target, PointerEventData eventData)
    {
        for (int i = 0; i < m_togPositions.Length; i++)
        {
            if (m_togPositions[i].isOn)
            {
                // Sends the type of the first toggle that is on; index 0 sends type 2.
                NetClient.Send(new tos_corps_change_member_type { member_id = m_memberId, member_type = i + 2 });
                return;
            }
        }
        TipsManager.Instance.ShowTips("Please select a position");
    }

    void Toc_corps_change_member_type(toc_corps_change_member_type data)
    {
        p_corps_member_toc member = CorpsDataManager.GetMemberById(data.member_id);
        if (member != null)
        {
            // The local member takes the type from the answer. An unknown id skips this but still
            // closes the panel.
            member.member_type = data.member_type;
        }
        TipsManager.Instance.ShowTips("Position assigned");
        HidePanel();
    }

    public override void OnShow()
    {
        if (!HasParams(2))
        {
            return;
        }
        m_memberId = (long)m_params[0];
        int type = (int)m_params[1];
        for (int i = 0; i < m_togPositions.Length; i++)
        {
            // A type of 1, or one past the toggles, leaves them all off, so confirming asks for a
            // choice.
            m_togPositions[i].isOn = i + 2 == type;
        }
    }

    public override void OnHide()
    {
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
}
