/*
 * Spring pad: Init attaches a scaled effect and stores the bounce settings. Trigger enter and exit
 * then dispatch "mainplayer_bounce" to start the bounce with those settings, or end it with zeroed
 * values, for the main player's CharacterController.
 */
using UnityEngine;

public class SpringEvent : MonoBehaviour {
    public float jumpHeight;
    public bool forceMove;
    public Vector3 moveDir;
    public float forceSpeed;

    public void Init(string effect, float diameter, float effectOffSet, float jumpHeight, bool forceMove, Vector3 moveDir, float forceSpeed)
    {
        string path = PathHelper.GetEffectPrefabPath(effect);
        ResourceManager.LoadBattlePrefab (path, (GameObject effectPrefab,uint resid) => {
			if(effectPrefab == null) {
				Logger.Error("Effect gameObject is null! name:" + effect);
				return;
			}
			Transform trans = effectPrefab.transform;
			// The effect goes under the first child when there is one, otherwise under this
			// object.
			trans.SetParent( transform.childCount == 0 ? transform : transform.GetChild(0) );
			trans.localEulerAngles = new Vector3(90, 0, 0);
            trans.localPosition = new Vector3(0, effectOffSet, 0);
            //为了弹簧垫大小与美术统一 特殊处理diameter缩小5倍
			trans.localScale = new Vector3(diameter/5, trans.localScale.y, diameter/5);
        }, EResType.Battle, false, false );
        // Set outside the load callback, so these settings apply even when the effect fails to
        // load.
        this.jumpHeight = jumpHeight;
        this.forceMove = forceMove;
        this.moveDir = moveDir;
        this.forceSpeed = forceSpeed;
    }

    void OnTriggerEnter(Collider other)
    {
        // Other colliders on the player layer are ignored; only the CharacterController fires the
        // event.
        if (ExtendFuncHelper.IsInLayerMask(other.gameObject, SGameSetting.LAYER_MASK_MAIN_PLAYER) && other is CharacterController)
        {
            GameDispatcher.Dispatch("mainplayer_bounce", true, jumpHeight, forceMove, moveDir, forceSpeed);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (ExtendFuncHelper.IsInLayerMask(other.gameObject, SGameSetting.LAYER_MASK_MAIN_PLAYER) && other is CharacterController)
        {
            GameDispatcher.Dispatch("mainplayer_bounce", false, 0f, false, Vector3.zero, 0f);
        }
    }

}
