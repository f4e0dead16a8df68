using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The donate button of a donation row: asks the server to donate by the row's ConfigCorpsDonate id.
/// </summary>
public partial class ItemDonate
{
    void OnPointerClick(GameObject target, PointerEventData eventData)
    {
        if (m_line == null)
        {
            return;
        }
        NetClient.Send(new tos_corps_donate_tribute { type = m_line.ID });
    }
}
