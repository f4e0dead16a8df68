/*
 * A trigger handler on a drop's object. When a CharacterController on the main-player layer enters
 * or leaves the trigger, it dispatches the enter or leave pick-up event with that object and the
 * drop given to SetDropItem. It remembers whether the player is inside, so that disabling the
 * component sends the leave event.
 */
using UnityEngine;

public class SDropItemEvent : MonoBehaviour
{
    private SDropBase dropItem;
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer(SGameSetting.LAYER_NAME_MAIN_PLAYER) && other is CharacterController)
        {
            debugClosest = other.gameObject;
            GameDispatcher.Dispatch("dropitem_gameobject_enter_pick_up_distance", debugClosest, dropItem); // player
            aroundinEnter = true;
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer(SGameSetting.LAYER_NAME_MAIN_PLAYER) && other is CharacterController)
        {
            debugClosest = other.gameObject;
            GameDispatcher.Dispatch("dropitem_gameobject_leave_pick_up_distance", debugClosest, dropItem);
            aroundinEnter = false;
        }
    }
    void OnDisable()
    {
        // If the player is still inside when the component is disabled (as Release does), a leave
        // event is sent so listeners do not keep treating the player as in range.
        if (aroundinEnter && debugClosest.layer == LayerMask.NameToLayer(SGameSetting.LAYER_NAME_MAIN_PLAYER) && debugClosest.GetComponent<Collider>() is CharacterController)
        {
            GameDispatcher.Dispatch("dropitem_gameobject_leave_pick_up_distance", debugClosest, dropItem);
        }
        aroundinEnter = false;
    }

    public void SetDropItem(SDropBase dropItem)
    {
        this.dropItem = dropItem;
    }
    private bool aroundinEnter;
    private GameObject debugClosest;
}
