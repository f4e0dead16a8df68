/*
 * Moves its own GameObject along RoadDataManager's current route point while the play model's
 * current point type is car. Update computes the next position into m_curPos and dispatches the
 * step as "car_move_position". LateUpdate writes m_curPos to the transform after all Update calls
 * have run.
 */
using UnityEngine;

public class CarPostion : MonoBehaviour
{
	private OwPlayModel m_playModel;

	private Vector3 m_targetPos;

	private Vector3 m_targetDir;

	private RoutePoint m_routePoint;

	private Vector3 m_lastPos;

	private Vector3 m_curPos;

	private Vector3 m_offset;

	private void Start()
	{
		m_playModel = global::졶.WorldManager.singleton.GetPlayModel() as OwPlayModel;
	}

	private void Update()
	{
		if (m_playModel.GetCurPointType() == ADPointType.car)
		{
			m_routePoint = RoadDataManager.singleton.GetCurRoutePoint();
			if (!(m_routePoint.position == Vector3.zero))
			{
				m_targetPos = m_routePoint.position;
				m_targetDir = m_routePoint.direction;
				if (base.transform.position != m_targetPos)
				{
					if (Vector3.Distance(base.transform.position, m_targetPos) > 1f)
					{
						m_curPos = m_targetPos;
					}
					else
					{
						m_curPos = Vector3.MoveTowards(base.transform.position, m_targetPos, m_routePoint.speed * Time.deltaTime);
					}
					// On the first move m_lastPos is still zero, so the current position becomes
					// the base and the first delta covers only this step.
					if (m_lastPos == Vector3.zero)
					{
						m_lastPos = base.transform.position;
					}
					GameDispatcher.Dispatch("car_move_position", m_curPos - m_lastPos);
					m_lastPos = m_curPos;
				}
				if (base.transform.forward != m_targetPos)
				{
					base.transform.forward = m_targetDir;
				}
			}
		}
	}

	private void LateUpdate()
	{
		// A zero m_curPos means no position has been computed yet, so the transform is left alone.
		if (m_playModel.GetCurPointType() == ADPointType.car && !(m_curPos == Vector3.zero))
		{
			base.transform.position = m_curPos;
		}
	}
}
