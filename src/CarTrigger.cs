/*
 * Makes the car's box collider a trigger and dispatches "in_car_trigger". It sends true when a
 * bullet-layer collider whose name contains "arm" enters or stays, and false on any exit.
 * SetInTrigger dispatches only when the state changes, so repeated stay callbacks send nothing.
 */
using UnityEngine;

public class CarTrigger : MonoBehaviour
{
	private bool m_inTrigger;

	private BoxCollider m_boxCollider;

	private void Start()
	{
		// With no BoxCollider on the root, one is added and sized from the first BoxCollider found
		// among the children.
		if (base.gameObject.GetComponent<BoxCollider>() == null)
		{
			BoxCollider childCollider = base.gameObject.GetComponentInChildren<BoxCollider>();
			m_boxCollider = base.gameObject.AddComponent<BoxCollider>();
			m_boxCollider.size = childCollider.size;
			m_boxCollider.isTrigger = true;
		}
		base.gameObject.GetComponent<BoxCollider>().isTrigger = true;
	}

	private void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.layer == SGameSetting.LAYER_VALUE_BULLET && col.name.Contains("arm"))
		{
			SetInTrigger(true);
		}
	}

	private void OnTriggerStay(Collider col)
	{
		if (col.gameObject.layer == SGameSetting.LAYER_VALUE_BULLET && col.name.Contains("arm"))
		{
			SetInTrigger(true);
		}
	}

	private void OnTriggerExit()
	{
		SetInTrigger(false);
	}

	private void SetInTrigger(bool inTrigger)
	{
		if (m_inTrigger != inTrigger)
		{
			GameDispatcher.Dispatch("in_car_trigger", inTrigger);
		}
		m_inTrigger = inTrigger;
	}
}
