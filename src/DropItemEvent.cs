/*
 * Sits on a drop's model and turns trigger enter and exit by the main player's
 * `CharacterController` into enter/leave pick-up-distance events carrying the player object and
 * the `DropItem`. `OnDisable` sends a leave event if the player was still inside, so disabling on
 * `Release` cannot leave listeners thinking the player is in range.
 */
using UnityEngine;
using GameLogic;

public class DropItemEvent : MonoBehaviour
{
	private DropItem m_dropItem;

	private bool m_inRange;

	private GameObject m_other;

	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.layer == LayerMask.NameToLayer(SGameSetting.LAYER_NAME_MAIN_PLAYER) && other is CharacterController)
		{
			m_other = other.gameObject;
			GameDispatcher.Dispatch("dropitem_gameobject_enter_pick_up_distance", m_other, m_dropItem);
			m_inRange = true;
		}
	}

	private void OnTriggerExit(Collider other)
	{
		if (other.gameObject.layer == LayerMask.NameToLayer(SGameSetting.LAYER_NAME_MAIN_PLAYER) && other is CharacterController)
		{
			m_other = other.gameObject;
			GameDispatcher.Dispatch("dropitem_gameobject_leave_pick_up_distance", m_other, m_dropItem);
			m_inRange = false;
		}
	}

	private void OnDisable()
	{
		if (m_inRange && m_other.layer == LayerMask.NameToLayer(SGameSetting.LAYER_NAME_MAIN_PLAYER) && m_other.GetComponent<Collider>() is CharacterController)
		{
			GameDispatcher.Dispatch("dropitem_gameobject_leave_pick_up_distance", m_other, m_dropItem);
		}
		m_inRange = false;
	}

	/// <summary>
	/// Until this is called, events carry a null `DropItem`.
	/// </summary>
	public void SetDropItem(DropItem dropItem)
	{
		m_dropItem = dropItem;
	}
}
