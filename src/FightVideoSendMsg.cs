/*
 * Small panel with an input field plus Send and close controls. Init caches the field and attaches
 * InputFieldFix to it, and InitEvent passes the two handlers to 젒 for the children named Send and
 * close.
 */
using 졶;
using UnityEngine.UI;
using UnityEngine;

public class FightVideoSendMsg : BasePanel
{
    private InputField inputName;

    public FightVideoSendMsg()
    {
        SetPanelPrefabPath("UI/FightVideo/PanelFightVideoMsg");
        AddPreLoadRes("UI/FightVideo/PanelFightVideoMsg", EResType.UI);
    }

    public override void Init()
    {
        inputName = m_tran.Find("InputField").GetComponent<InputField>();
        inputName.gameObject.AddComponent<InputFieldFix>();
    }

    public override void InitEvent()
    {
        젒.Get(m_tran.Find("Send")).졶(OnSendClick);
        젒.Get(m_tran.Find("close")).졶(OnCloseClick);
    }

    public override void OnShow()
    {
    }

    public override void OnHide()
    {
    }

    public override void OnBack()
    {
    }

    public override void OnDestroy()
    {
    }

    public override void Update()
    {
    }

    private void OnSendClick(GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
    {

        // Only an exact empty string triggers the prompt text passed to 젌.졶(). Any typed text,
        // including spaces, skips this branch.
        if(inputName.text == "")
        {
            젌.졶().졶("Enter the content first", default(Vector4), default(Vector2), 3, 1f);
        }

    }

    private void OnCloseClick(GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
    {
        HidePanel();
    }
}
