/*
 * A timed scene item: Init reads ValidTime from its config row, and Update counts it down and
 * destroys the item once it reaches zero or below.
 */
using UnityEngine;

public class SSceneItem : SSceneItemBase
{
    float m_validTime;
    public override void Update()
    {
        base.Update();

        m_validTime -= UnityEngine.Time.deltaTime;
        if (m_validTime <= 0)
        {
            Destory();
        }
    }
    public override void Init(int uid, int itemId, Vector3 pos, int ownerId)
    {
        base.Init(uid, itemId, pos, ownerId);
        m_validTime = m_itemCfg.ValidTime;
    }
}
