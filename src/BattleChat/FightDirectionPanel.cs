/*
 * Drives an in-battle quick-order panel: the player picks one of three order groups by toggle or
 * by keys 1 to 3, then sends one of four preset order texts as a fight chat message, at most once
 * every 10 seconds. Start looks up the child objects, wires the click handlers and, on pc and web
 * only, the number-key listeners. Init and the key handlers use those fields, so Start must run
 * first. A battle parameter named FightDirection picks the layout: 0.1 turns the panel sideways at
 * the bottom left, and 0.2 anchors it at the bottom right, after which Update slides it into
 * place. BattleChatItemRender formats one chat line for each BattleChatItemData.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public partial class FightDirectionPanel : MonoBehaviour
{
    /// <summary>
    /// Current order group, holding FightDirectionEnum values 1 to 3; it is passed to
    /// OnToggleSportBut1 whenever it changes.
    /// </summary>
    private int curToggleGroup = (int)FightDirectionEnum.通用;
    private Toggle togDef;
    private Toggle togAttack;
    private Toggle togCommunicate;    
    /// <summary>
    /// Real time of the last sent order, which OnFightQuit checks for the 10-second cooldown.
    /// </summary>
    private float clickTime;
    /// <summary>
    /// bg1 with numList1 marks the group-choice stage, and bg2 with numList2 marks the order-choice
    /// stage; the key handlers read bg1 and bg2 to tell which stage is shown.
    /// </summary>
    private GameObject bg1;
    private GameObject bg2;
    private GameObject numList1;
    private GameObject numList2;
    /// <summary>
    /// The four order texts found as content0 to content3 under fram/content.
    /// </summary>
    private Text[] attackContens = new Text[4];
    private GameObject txtDef;
    private GameObject txtAttack;
    private GameObject txtCommunicate;
    /// <summary>
    /// Copy of the FightDirection battle parameter; only 0.1 and 0.2 change layout, rotation or
    /// motion.
    /// </summary>
    private float fightDirection;


    void Start()
    {
        Transform tran = gameObject.transform;
        numList1 = tran.Find("NumList1").gameObject;
        numList2 = tran.Find("NumList2").gameObject;
        // All stage objects start hidden, so on platforms other than pc and web neither background
        // nor number list shows.
        numList1.TrySetActive(false);
        numList2.TrySetActive(false);

        bg1 = tran.Find("Bg1").gameObject;
        bg2 = tran.Find("Bg2").gameObject;
        bg1.TrySetActive(false);
        bg2.TrySetActive(false);
        if (Driver.m_platform == EnumPlatform.pc || Driver.m_platform == EnumPlatform.web)
        {
            bg2.TrySetActive(false);
            bg1.TrySetActive(true);
            numList1.TrySetActive(true);
            numList2.TrySetActive(false);
        }

        togDef = tran.Find("fram/ToggleGroup/ToggleDef").GetComponent<Toggle>();
        togAttack = tran.Find("fram/ToggleGroup/ToggleAttack").GetComponent<Toggle>();
        togCommunicate = tran.Find("fram/ToggleGroup/ToggleCommunicate").GetComponent<Toggle>();

        txtDef = tran.Find("fram/ToggleGroup/ToggleDef/Label").gameObject;
        txtAttack = tran.Find("fram/ToggleGroup/ToggleAttack/Label").gameObject;
        txtCommunicate = tran.Find("fram/ToggleGroup/ToggleCommunicate/Label").gameObject;

        // Toggle clicks reach OnToggleBut through EventTriggerListener rather than through the
        // toggle's own value-changed event.
        EventTriggerListener.Get(togDef.gameObject).AddClickListener(OnToggleBut);
        EventTriggerListener.Get(togAttack.gameObject).AddClickListener(OnToggleBut);
        EventTriggerListener.Get(togCommunicate.gameObject).AddClickListener(OnToggleBut);


        // Clicking the area outside the content closes the panel without sending anything.
        EventTriggerListener.Get(tran.Find("fram/clickarea").gameObject).AddClickListener(OnContentQuit);
        for (int i = 0; i < 4; i++)
        {
            Text text = tran.Find("fram/content/content" + i).GetComponent<Text>();
            EventTriggerListener.Get(text.gameObject).AddClickListener(OnFightQuit);
            attackContens[i] = text;
        }
        OnToggleSportBut1(curToggleGroup);

        if (Driver.m_platform == EnumPlatform.pc || Driver.m_platform == EnumPlatform.web)
        {
            // Number-key listeners are added only here and only on pc and web; they stay
            // registered while the panel is hidden, which is why each handler checks that the
            // panel is active.
            GameDispatcher.AddEventListener("INPUT_KEY_1_DOWN", OnKeybroad1);
            GameDispatcher.AddEventListener("INPUT_KEY_2_DOWN", OnKeybroad2);
            GameDispatcher.AddEventListener("INPUT_KEY_3_DOWN", OnKeybroad3);
            GameDispatcher.AddEventListener("INPUT_KEY_4_DOWN", OnKeybroad4);
        }


        ApplyFightDirection();
    }

    /// <summary>
    /// Switches to the second stage; after this, keys send orders instead of picking a group.
    /// </summary>
    private void ShowContentList()
    {
        bg2.TrySetActive(true);
        bg1.TrySetActive(false);
        numList1.TrySetActive(false);
        numList2.TrySetActive(true);
    }

    /// <summary>
    /// Rotates every number image in both lists: 180 degrees for direction 0.1, otherwise 0.
    /// </summary>
    private void RefreshNumRotation()
    {
        Image[] images = numList1.GetComponentsInChildren<Image>();
        Quaternion rotation = Quaternion.Euler(0, 0, 0);
        if (fightDirection == 0.1f)
        {
            rotation = Quaternion.Euler(0, 0, 180);
        }
        else if (fightDirection == 0.2f)
        {
            rotation = Quaternion.Euler(0, 0, 0);
        }
        for (int i = 0; i < images.Length; i++)
        {
            images[i].gameObject.GetRectTransform().localRotation = rotation;
        }
        images = numList2.GetComponentsInChildren<Image>();
        for (int i = 0; i < images.Length; i++)
        {
            images[i].gameObject.GetRectTransform().localRotation = rotation;
        }
    }

    /// <summary>
    /// Reads FightDirection and places the panel. For 0.1 the panel is anchored at the bottom-left
    /// corner at (224, 112) and turned 270 degrees, while labels and number images get 90 degrees,
    /// so 270 + 90 = 360 leaves them upright on screen. For 0.2 it is anchored at the bottom-right
    /// corner at (112, 0) with nothing rotated. Any other value leaves the transform as it was.
    /// </summary>
    private void ApplyFightDirection()
    {
        fightDirection = GlobalBattleParams.singleton.GetBattleParam("FightDirection");
        if (fightDirection == 0.1f)
        {
            gameObject.GetRectTransform().anchoredPosition = new Vector2(224, 112);
            gameObject.GetRectTransform().localRotation = Quaternion.Euler(0, 0, 270);
            gameObject.GetRectTransform().anchorMax = new Vector2(0, 0);
            gameObject.GetRectTransform().anchorMin = new Vector2(0, 0);
            Quaternion labelRotation = Quaternion.Euler(0, 0, 90);
            for (int i = 0; i < attackContens.Length; i++)
            {
                attackContens[i].gameObject.GetRectTransform().localRotation = labelRotation;
            }
            txtDef.GetRectTransform().localRotation = labelRotation;
            txtAttack.GetRectTransform().localRotation = labelRotation;
            txtCommunicate.GetRectTransform().localRotation = labelRotation;
            foreach (Image image in numList1.GetComponentsInChildren<Image>())
            {
                image.gameObject.GetRectTransform().localRotation = labelRotation;
            }
            foreach (Image image in numList2.GetComponentsInChildren<Image>())
            {
                image.gameObject.GetRectTransform().localRotation = labelRotation;
            }
            return;
        }
        if (fightDirection == 0.2f)
        {
            gameObject.GetRectTransform().anchoredPosition = new Vector2(112, 0);
            gameObject.GetRectTransform().anchorMax = new Vector2(1, 0);
            gameObject.GetRectTransform().anchorMin = new Vector2(1, 0);
            gameObject.GetRectTransform().localRotation = Quaternion.Euler(0, 0, 0);
            Quaternion labelRotation = Quaternion.Euler(0, 0, 0);
            for (int i = 0; i < attackContens.Length; i++)
            {
                attackContens[i].gameObject.GetRectTransform().localRotation = labelRotation;
            }
            txtDef.GetRectTransform().localRotation = labelRotation;
            txtAttack.GetRectTransform().localRotation = labelRotation;
            txtCommunicate.GetRectTransform().localRotation = labelRotation;
            foreach (Image image in numList1.GetComponentsInChildren<Image>())
            {
                image.gameObject.GetRectTransform().localRotation = labelRotation;
            }
            foreach (Image image in numList2.GetComponentsInChildren<Image>())
            {
                image.gameObject.GetRectTransform().localRotation = labelRotation;
            }
        }
    }

    /// <summary>
    /// For direction 0.2 the panel slides up and to the left at 1000 units per second until x
    /// reaches -100 or y reaches 212. Starting from (112, 0), both limits are 212 units away, so
    /// the slide takes about 0.212 s; at 60 frames per second each step is about 16.7 units.
    /// </summary>
    void Update()
    {
        RectTransform rect = gameObject.GetRectTransform();
        if (fightDirection == 0.2f && rect.anchoredPosition.x > -100 && rect.anchoredPosition.y < 212)
        {
            float step = Time.deltaTime * 1000;
            rect.anchoredPosition = new Vector3(rect.anchoredPosition.x - step, rect.anchoredPosition.y + step, 0);
        }
    }

    /// <summary>
    /// Sends the clicked order text. Within 10 s of the last send it only shows a tip and closes
    /// the panel, and the timer is not restarted. Otherwise it records the time, sends a type-1
    /// fight chat message whose text has passed through Common.WordFilter.ReplaceWord, and closes.
    /// The pointer data is not read, so the key handlers pass null.
    /// </summary>
    private void OnFightQuit(GameObject go, PointerEventData p)
    {
        if(Time.realtimeSinceStartup - clickTime < 10)
        {
            TipsManager.Instance.showTips("Orders can be sent every 10 seconds");
            gameObject.TrySetActive(false);
            return;
        }
        clickTime = Time.realtimeSinceStartup;
        Text content = go.GetComponent<Text>();
        string fightMsg = content.text;
        NetLayer.Send(new tos_fight_chat  
        {
            type = 1,
            msg = Common.WordFilter.ReplaceWord(fightMsg),
            command_id = int.Parse(content.name),
        });
        gameObject.TrySetActive(false);
    }

    /// <summary>
    /// Resets the position to the 0.2 start point (112, 0) before hiding, so the Update slide runs
    /// again on the next open.
    /// </summary>
    private void OnContentQuit(GameObject go, PointerEventData p)
    {
        gameObject.GetRectTransform().anchoredPosition = new Vector3(112, 0, 0);
        gameObject.TrySetActive(false);
    }

    /// <summary>
    /// Picks the group by comparing object names: the default toggle gives 1, the attack toggle
    /// gives 2, and any other object gives 3.
    /// </summary>
    private void OnToggleBut(GameObject go, PointerEventData p)
    {
        if(go.name == togDef.name)
        {
            curToggleGroup = (int)FightDirectionEnum.通用;
        }
        else if (go.name == togAttack.name)
        {
            curToggleGroup = (int)FightDirectionEnum.进攻;
        }
        else
        {
            curToggleGroup = (int)FightDirectionEnum.交流;
        }
            
        // Moves the clicked toggle to the first child slot of its parent, which changes its layout
        // position and draw order among the toggles.
        go.transform.SetAsFirstSibling();
        OnToggleSportBut1(curToggleGroup);
    }

    /// <summary>
    /// Resets the panel for reuse. It reapplies the layout, turns on the default toggle, sets group
    /// 1 and, on pc and web, returns to the group-choice stage. It reads fields set in Start, so
    /// Start must have run first.
    /// </summary>
    public void Init()
    {
        ApplyFightDirection();
        togDef.isOn = true;
        curToggleGroup = 1;
        OnToggleSportBut1(curToggleGroup);
        if (Driver.m_platform == EnumPlatform.pc || Driver.m_platform == EnumPlatform.web)
        {
            bg2.TrySetActive(false);
            bg1.TrySetActive(true);
            numList1.TrySetActive(true);
            numList2.TrySetActive(false);
        }
    }

    /// <summary>
    /// On pc and web, returns to the group-choice stage whenever the panel is hidden, so keys 1 to
    /// 3 pick a group again on the next open.
    /// </summary>
    void OnDisable()
    {
        if (Driver.m_platform == EnumPlatform.pc || Driver.m_platform == EnumPlatform.web)
        {
            bg2.TrySetActive(false);
            bg1.TrySetActive(true);
            numList1.TrySetActive(true);
            numList2.TrySetActive(false);
        }
    }

    /// <summary>
    /// Group ids; the value 1 is also written literally in Init and OnKeybroad1.
    /// </summary>
    enum FightDirectionEnum
    {
        通用 = 1,
        进攻 = 2,
        交流 = 3 ,
    }

    /// <summary>
    /// Key 1 selects group 1 and opens the order list in the group-choice stage, and sends
    /// attackContens[3] in the order-choice stage. Keys 2, 3 and 4 send indexes 2, 1 and 0, so key
    /// number and text index run in opposite directions.
    /// </summary>
    void OnKeybroad1()
    {
        // Ignores presses while the panel is inactive.
        if (this.gameObject == null || !this.gameObject.activeSelf)
            return;
        if(bg1.activeSelf && !bg2.activeSelf) 
        {
            togDef.isOn = true;
            OnToggleSportBut1(1);
            ShowContentList();
            RefreshNumRotation();
        }
        else
            OnFightQuit(attackContens[3].gameObject, null);
    }

    void OnKeybroad2()
    {
        if (this.gameObject == null || !this.gameObject.activeSelf)
            return;
        if (bg1.activeSelf && !bg2.activeSelf) 
        {
            togAttack.isOn = true;
            OnToggleSportBut1(2);
            ShowContentList();
            RefreshNumRotation();
        }
        else
            OnFightQuit(attackContens[2].gameObject, null);
    }

    void OnKeybroad3()
    {
        if (this.gameObject == null || !this.gameObject.activeSelf)
            return;
        if (bg1.activeSelf && !bg2.activeSelf) 
        {
            togCommunicate.isOn = true;
            OnToggleSportBut1(3);
            ShowContentList();
            RefreshNumRotation();
        }
        else
            OnFightQuit(attackContens[1].gameObject, null);
    }

    void OnKeybroad4()
    {
        if (this.gameObject == null || !this.gameObject.activeSelf)
            return;
        if (bg1.activeSelf && !bg2.activeSelf) 
        {
            // Key 4 has no group to select, so it does nothing in the first stage.
            return;
        }
        else
            OnFightQuit(attackContens[0].gameObject, null);
    }
}

namespace BattleChat
{
    /// <summary>
    /// Renders one battle chat row: a colored line with a channel tag, sender and message, and a
    /// row height chosen from the text's height.
    /// </summary>
    class BattleChatItemRender:ItemRender
    {
        private Text text;
        private Image image;
        private UnityEngine.UI.LayoutElement layoutElement;
        private BattleChatItemData _data = null;

        public override void Awake()
        {
            text = transform.Find("name").GetComponent<Text>();
            image = transform.Find("audio").GetComponent<Image>();
            layoutElement = GetComponent<UnityEngine.UI.LayoutElement>();
        }
        protected override void OnSetData(object value)
        {
            _data = value as BattleChatItemData;
            // A null value, or one that is not a BattleChatItemData, hides the row and stops.
            this.gameObject.TrySetActive(!(_data == null));
            if (_data == null)
            {
                return;
            }
            image.gameObject.TrySetActive(false);
            text.rectTransform.anchoredPosition = new Vector2(62, 0);
            string type = "";
            // Fight, Team, None and Private each set a tag and color; any other type stays white
            // with no tag.
            string color = "#FFFFFF";
            if (_data.message.type == MessageType.Fight)
            {
                type = "[All]";
                color = "#EFB85B";
            }
            else if (_data.message.type == MessageType.Team)
            {
                type = "[Team]";
                color = "#0EF1F6";
            }
            else if (_data.message.type == MessageType.None)
            {
                type = "[Observe]";
                color = "#EFB85B";
            }
            else if (_data.message.type == MessageType.Private)
            {
                type = "[Friends]";
                color = "#FB79E1";
            }

            EntityParam tempPlayer = _data.message.player;
            if (tempPlayer != null)
            {
                // System messages are forced to white and show no channel tag.
                if(tempPlayer.name == "[System]")
                {
                    color = "#FFFFFF";
                    text.text = string.Format("<color='{0}'>{1}：{2}</color>", color, tempPlayer != null ? tempPlayer.name : "", _data.message.msg);
                }
                else
                {
                    // For other senders, a hero found by player id adds its display name. For
                    // example, a Team message from sender A with hero B gives
                    // "<color='#0EF1F6'>[Team]A(B)：text</color>".
                    HeroBase hero = global::졶.WorldManager.singleton.GetHeroByPid(tempPlayer.id);
                    if (hero != null && hero.heroCfg != null)
                    {
                        text.text = string.Format("<color='{0}'>{1}{2}({3})：{4}</color>", color, type, tempPlayer != null ? tempPlayer.name : "", hero.heroCfg.DispName, _data.message.msg);
                    }
                    else
                    {
                        text.text = string.Format("<color='{0}'>{1}{2}：{3}</color>", color, type, tempPlayer != null ? tempPlayer.name : "", _data.message.msg);
                    }
                }
            }
            else
            {
                // Without a player, only the colored message is shown.
                text.text = string.Format("<color='{0}'>{1}</color>", color, _data.message.msg);
            }
            // Text taller than 20 gets a row 50 high; otherwise the row is 25 high.
            if (text.preferredHeight > 20)
            {
                layoutElement.preferredHeight = 50;
            }
            else
            {
                layoutElement.preferredHeight = 25;
            }
        }
    }
    class BattleChatItemData
    {
        public Message message;
        public float _playTime;
    }


}
