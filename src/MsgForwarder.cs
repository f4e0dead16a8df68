/*
 * Relays the Unity OnControllerColliderHit message received by this GameObject to any number of
 * registered callbacks, in the order they were added. The list is created on first registration
 * and emptied when the component is destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

public class MsgForwarder : MonoBehaviour
{
    private List<System.Action<ControllerColliderHit>> mColliderHitListeners;

    public void Clear()
    {
        if (mColliderHitListeners != null)
        {
            mColliderHitListeners.Clear();
        }
    }

    void OnDestroy()
    {
        Clear();
    }

    public void AddOrRemoveListener_OnControllerColliderHit(System.Action<ControllerColliderHit> listener, bool addOrRemove)
    {
        // A true flag adds the listener and ignores it if it is already present; false removes it,
        // and does nothing if it was never added.
        if (addOrRemove)
        {
            if (mColliderHitListeners == null)
            {
                mColliderHitListeners = new List<System.Action<ControllerColliderHit>>();
            }
            if (mColliderHitListeners.IndexOf(listener) != -1)
            {
                return;
            }
            mColliderHitListeners.Add(listener);
        }
        else
        {
            if (mColliderHitListeners == null)
            {
                return;
            }
            int index = mColliderHitListeners.IndexOf(listener);
            if (index != -1)
            {
                mColliderHitListeners.RemoveAt(index);
            }
        }
    }

    private void OnControllerColliderHit(ControllerColliderHit hit)
    {
        // Returns early when no listener was ever added or all of them were removed.
        if (ArrayUtil.IsNullOrEmpty(mColliderHitListeners))
        {
            return;
        }
        for (int i = 0, count = mColliderHitListeners.Count; i < count; i++)
        {
            mColliderHitListeners[i].Invoke(hit);
        }
    }
}
