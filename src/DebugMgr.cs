/*
 * A persistent object carrying this component is created, and it then watches keyboard input for
 * debug tools in the editor or in development builds only: Delete opens the GM panel and the
 * back-quote key toggles the message-flow panel.
 */
using UnityEngine;

public class DebugMgr : MonoBehaviour
{
    public static void Init()
    {
        GameObject obj = new GameObject();
        DontDestroyOnLoad(obj);
        obj.name = "DebugMgr";
        obj.AddComponent<DebugMgr>();
    }

    private float option1Width = 80;
    private float buttonHeight = 20;

    private GUILayoutOption option1;
    private GUILayoutOption button1;

    void Awake()
    {
        // Sizes are given in development pixels and are converted to device pixels once, before
        // the layout options are built from them.
        option1Width = ScreenUtil.ConvertDevPixelsToDevicePixels(option1Width);
        buttonHeight = ScreenUtil.ConvertDevPixelsToDevicePixels(buttonHeight);

        option1 = GUILayout.Width(option1Width);
        button1 = GUILayout.Height(buttonHeight);
    }

    void Update()
    {
        if (!Input.anyKey)
        {
            return;
        }
        EnterDebugCmd();
    }

    void EnterDebugCmd()
    {
        if (!Application.isEditor && !Debug.isDebugBuild)
        {
            return;
        }
        if (Input.GetKeyDown(KeyCode.Delete))
        {
            GMPanel.Create();
        }
        if (Input.GetKeyDown(KeyCode.BackQuote))
        {
            MsgFlowPanel.instance.enabled = !MsgFlowPanel.instance.enabled;
        }
    }
}
