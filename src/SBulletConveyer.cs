/*
 * Parabola bullet whose motion end only runs and clears updatePos, with no hit or reclaim;
 * children use the bullet layer.
 */
using UnityEngine;

public class SBulletConveyer : SBulletParabola
{
	protected override void OnMotionComplete(SMotionParam param)
	{
		if (m_fireParam.updatePos != null)
		{
			m_fireParam.updatePos();
		}
		m_fireParam.updatePos = null;
	}

	protected override void HandleGOChild(GameObject child)
	{
		base.HandleGOChild(child);
		child.layer = (isEnemy ? SGameSetting.LAYER_VALUE_BULLET : SGameSetting.LAYER_VALUE_BULLET);
	}
}
