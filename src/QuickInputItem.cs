/*
 * Controls one quick-phrase button. CreateQuickInputBox loads the phrase list for a type and, for
 * each line, instantiates the ItemQuickInput prefab under the parent, fills it, registers the
 * shared click callback and shows it. Init caches the text and icon children and hooks up the
 * Click child. Awake calls Init only when it has not run yet, which the cached transform field
 * records. A click passes the item's config to the callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// 快捷语输入面板
/// </summary>
public class QuickInputItem : MonoBehaviour
{
    /// <summary>
    /// Hides Component.transform and stays null until Init runs, which lets Awake avoid a second
    /// Init.
    /// </summary>
    private Transform transform;
    private Text m_txtText;
    private Image m_imgIcon;
    private ConfigQuickInputLine m_config;
    private Action<ConfigQuickInputLine> m_clickCallBack;

    public void Init()
    {
        transform = base.transform;
        if (transform == null)
        {
            return;
        }
        m_txtText = transform.Find("Click/Text").GetComponent<Text>();
        m_imgIcon = transform.Find("Click/Icon").GetComponent<Image>();

        // Applies a config that was set before Init; CreateQuickInputBox sets the config
        // afterwards, so this branch is skipped there.
        if (m_config != null)
        {
            SetQuickInfo(m_config);
        }
        InitEvent();
    }

    private void InitEvent()
    {
        Transform transClick = transform.Find("Click");
        transClick.gameObject.AddClick(OnQuickInfoClick);
    }

    void Awake()
    {
        if (transform == null)
        {
            Init();
        }
    }

    /// <summary>
    /// With an icon, the text drops to size 14, wraps, and moves down to y -27.8 below the icon.
    /// Without an icon, the text is size 20, unwrapped, and sits at y 0.
    /// </summary>
    public void SetQuickInfo(ConfigQuickInputLine config)
    {
        m_config = config;
        if (m_imgIcon != null)
        {
            if (!string.IsNullOrEmpty(m_config.Icon))
            {
                m_imgIcon.SetSprite(ResourceManager.LoadSprite("Battle2", m_config.Icon));
                m_imgIcon.enabled = true;
                m_txtText.transform.localPosition = new Vector3(1.4f, -27.8f, 0);
            }
            else
            {
                m_imgIcon.enabled = false;
                m_txtText.transform.localPosition = new Vector3(1.4f, 0, 0);
            }
        }
        if (m_txtText != null)
        {
            m_txtText.text = m_config.Text;
            if (!string.IsNullOrEmpty(m_config.Icon))
            {
                m_txtText.fontSize = 14;
                m_txtText.horizontalOverflow = HorizontalWrapMode.Wrap;
            }
            else
            {
                m_txtText.fontSize = 20;
                m_txtText.horizontalOverflow = HorizontalWrapMode.Overflow;
            }
        }
    }

    public void SetActive(bool isActive)
    {
        if (transform != null)
        {
            transform.gameObject.TrySetActive(isActive);
        }
    }

    private void OnQuickInfoClick(GameObject target, PointerEventData eventData)
    {
        if (m_clickCallBack != null)
        {
            m_clickCallBack(m_config);
        }
    }

    public void RegisterClickCallBack(Action<ConfigQuickInputLine> clickCallBack)
    {
        // Replaces any earlier callback, since only one is held.
        m_clickCallBack = clickCallBack;
    }

    public static QuickInputItem CreateQuickInputItem(Transform parent)
    {
        GameObject go = UIHelper.Instantiate(ResourceManager.LoadUIRef("UI/Chat/ItemQuickInput"));
        RectTransform trans = go.GetComponent<RectTransform>();
        trans.SetParent(parent, false);
        // The instance is inactive when the component is added, so Awake waits and the explicit
        // Init below runs first; when the item is later activated, Awake sees transform set and
        // skips Init.
        go.TrySetActive(false);
        QuickInputItem item = go.AddComponent<QuickInputItem>();
        item.Init();
        return item;
    }
    public static void CreateQuickInputBox(Transform parent, int type, Action<ConfigQuickInputLine> clickCallBack)
    {
        // Items are created in list order, and an empty list creates nothing.
        List<ConfigQuickInputLine> list = ConfigManager.GetConfig<ConfigQuickInput>().GetQuickInputList(type);
        for (int i = 0, count = list.Count; i < count; i++)
        {
            QuickInputItem item = CreateQuickInputItem(parent);
            item.SetQuickInfo(list[i]);
            item.RegisterClickCallBack(clickCallBack);
            item.SetActive(true);
        }
    }
}
