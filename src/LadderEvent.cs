/*
 * Dispatches "mainplayer_climb" with true when a CharacterController collider passing the
 * IsInLayerMask check for 졶.젎.젭좀 enters this trigger, and with false when it leaves, passing this
 * GameObject along.
 */
using UnityEngine;

public class LadderEvent : MonoBehaviour {

	void OnTriggerEnter(Collider other) {
		if(ExtendFuncHelper.IsInLayerMask(other.gameObject, 졶.젎.젭좀) && other is CharacterController) {
			GameDispatcher.Dispatch("mainplayer_climb",true,gameObject);
		}
	}
	
	void OnTriggerExit(Collider other){
		if(ExtendFuncHelper.IsInLayerMask(other.gameObject, 졶.젎.젭좀) && other is CharacterController) {
			GameDispatcher.Dispatch("mainplayer_climb",false,gameObject);
		}
	}
}
