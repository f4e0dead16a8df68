/*
 * Base class for DataGrid item renderers. SetData stores the raw data in m_renderData before
 * calling the subclass's OnSetData. Subclasses can therefore read the data later as well, as their
 * click handlers do. m_tran fetches the RectTransform on first use and caches it.
 */
using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// datagrid2.0的item渲染类基础类
/// 继承该类并出入render导datagrid的itemrender参数即可
/// </summary>
public abstract class ItemRender : MonoBehaviour
{
    public object m_renderData;

    public abstract void Awake();

    public RectTransform m_tran
    {
        get
        {
            // Lazy lookup, so subclasses can use m_tran in their own Awake.
            if (m_rectTran == null)
            {
                m_rectTran = this.GetComponent<RectTransform>();
            }
            return m_rectTran;
        }
    }

    [HideInInspector]
    public DataGrid m_owner;

    private RectTransform m_rectTran;

    /// <summary>
    /// 设置数据
    /// </summary>
    /// <param name="data"></param>
    public void SetData(object data)
    {
        // Stored first, so m_renderData is already current when OnSetData and later handlers read
        // it.
        m_renderData = data;
        OnSetData(data);
    }

    /// <summary>
    /// 在该回调中实现数据设置
    /// </summary>
    /// <param name="data"></param>
    protected abstract void OnSetData(object data);

    protected virtual void OnMouseDown()
    {
    }
}
