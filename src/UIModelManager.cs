using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows one UIEntityModel at a time: AddNewModelAction loads the slot's model and places it, the
/// loaded listeners hear when it is there, ClearActions takes it away.
/// </summary>
public class UIModelManager
{
    private static UIModelManager m_instance;

    public static UIModelManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new UIModelManager();
            }
            return m_instance;
        }
    }

    private UIEntityModel m_model;
    private List<Action<UIEntityModel>> m_loadedListeners = new List<Action<UIEntityModel>>();

    public void AddNewModelAction(UIEntityModel.UIEntityModelSlot slot)
    {
        ClearActions();
        UIEntityModel model = new UIEntityModel { slot = slot };
        m_model = model;
        ResourceManager.LoadBattlePrefab(PathHelper.GetRolePrefabPath(slot.model), (go, crc) =>
        {
            // A model replaced or cleared while loading is dropped.
            if (m_model != model || go == null)
            {
                if (go != null)
                {
                    UnityEngine.Object.Destroy(go);
                }
                return;
            }
            go.transform.position = slot.pos;
            go.transform.forward = slot.face;
            go.SetActive(slot.isShowModel);
            Animator animator = go.GetComponent<Animator>();
            if (animator != null && !string.IsNullOrEmpty(slot.animation))
            {
                animator.Play(slot.animation);
            }
            model.gameObject = go;
            slot.isLoaded = true;
            foreach (Action<UIEntityModel> listener in m_loadedListeners.ToArray())
            {
                listener(model);
            }
        });
    }

    /// <summary>A listener added after the model has loaded hears it at once.</summary>
    public void AddModelLoadedListener(Action<UIEntityModel> listener)
    {
        m_loadedListeners.Add(listener);
        if (m_model != null && m_model.slot.isLoaded)
        {
            listener(m_model);
        }
    }

    public GameObject GetGameObject()
    {
        return m_model != null ? m_model.gameObject : null;
    }

    public Transform GetTransform()
    {
        GameObject go = GetGameObject();
        return go != null ? go.transform : null;
    }

    public void ClearActions()
    {
        m_loadedListeners.Clear();
        if (m_model != null && m_model.gameObject != null)
        {
            UnityEngine.Object.Destroy(m_model.gameObject);
        }
        m_model = null;
    }
}
