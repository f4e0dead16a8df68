/*
 * Fills one chat-message row prefab from a ChatRecord and handles the clicks on it. Data must run
 * first: it stores the record, finds the child widgets by path, sets the sprites and text, sizes
 * the bubble and the row, and mirrors the layout when the message is the player's own. After that,
 * a click on the head opens a player popup menu whose choice is routed by item name to friend,
 * team or panel calls. A click on the audio button starts or stops a voice clip. While a clip
 * plays, Update cycles the speaker icon until OnSpeechPlayEnd resets it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace ChatUI
{
    class ItemChat : MonoBehaviour
    {
        /// <summary>
        /// Root transform of the row, set near the end of Data; it is read when the row is
        /// positioned in a list and when the head popup walks up its parents.
        /// </summary>
        public RectTransform m_rect;
        /// <summary>
        /// Row height from the last Data call: 37 plus the text's preferred height plus 17.
        /// </summary>
        public float m_itemHeight;
        private ChatRecord m_chat;
        /// <summary>
        /// Speaker icon, found only when the record carries audio; it stays null otherwise, which
        /// keeps the Update animation and the reset in OnSpeechPlayEnd idle.
        /// </summary>
        private Image m_imgSpeechIcon;

        /// <summary>
        /// Menu used for the CC_LOCALSERVER and CC_LABA channels; it adds PM and Mute to the other
        /// list.
        /// </summary>
        private readonly PopMenuItem[] POP_MENU_ITEMS_EXCEPT_WORLD = new[]
        {
             new PopMenuItem { Name = "INVITE",    Label = "Corps" },
            new PopMenuItem { Name = "ADDFRIEND", Label = "Add as a friend" },
            new PopMenuItem { Name = "LOOKUP",    Label = "View Info" },
            new PopMenuItem { Name = "PRIVATE",   Label = "PM" },
            new PopMenuItem { Name = "BLACK",     Label = "Block" },
            new PopMenuItem { Name = "SILENT",    Label = "Mute" },
        };

        /// <summary>
        /// Default head-click menu for every other channel, without PM and Mute.
        /// </summary>
        private readonly PopMenuItem[] POP_MENU_WITHOUT_SILENT = new[]
        {
            new PopMenuItem { Name = "INVITE",    Label = "Corps" },
            new PopMenuItem { Name = "ADDFRIEND", Label = "Add as a friend" },
            new PopMenuItem { Name = "LOOKUP",    Label = "View Info" },
            new PopMenuItem { Name = "BLACK",     Label = "Block" },
        };

        /// <summary>
        /// Requires the prefab children named in the Find paths below; a null record leaves the row
        /// untouched apart from clearing m_chat.
        /// </summary>
        public void Data(ChatRecord rcd, float width)
        {
            m_chat = rcd;

            if (m_chat == null)
            {
                return;
            }

            if (m_chat.m_strChatInfo != null)
            {
                // Rewrites the colour code inside the record's own text, so the stored record is
                // changed and a later call sees the new value.
                m_chat.m_strChatInfo = m_chat.m_strChatInfo.Replace("00EAFF", "503C64");//修改聊天富文本的蓝色字体
            }

            RectTransform rect = GetComponent<RectTransform>();
            Image img_head = rect.Find("head").GetComponent<Image>();

            m_vip = rect.Find("head/vip").gameObject;
            m_viplevel = rect.Find("head/vip/Text").GetComponent<Text>();

            var vip_boundBorder = rect.Find("head/bound").GetComponent<Image>(); //vip头像边框
            var vip_chatbg = rect.Find("headVipBg").GetComponent<Image>();          //vip聊天气泡
            Text txt_content = rect.Find("chat").GetComponent<Text>();

            Image img_bg = rect.Find("chatBg").GetComponent<Image>();
            var group = rect.Find("info").GetComponent<HorizontalLayoutGroup>();
            Text txt_channel = rect.Find("info/channel/Text").GetComponent<Text>();
            Image img_channel = rect.Find("info/channel").GetComponent<Image>();
            Image img_sex = rect.Find("info/sex").GetComponent<Image>();
            Image img_title = rect.Find("info/title").GetComponent<Image>();
            Text txt_name = rect.Find("info/name").GetComponent<Text>();
            var img_chatmask = rect.Find("chatBg").GetComponent<Image>();

            // The border is shown only for a non-zero frame id, but the config line is still
            // looked up and its icon applied in every case.
            ExtendFuncHelper.TrySetActive(vip_boundBorder.gameObject, m_chat.head_frame_id != 0);
            ConfigRoleIconBoxLine lineboundborder = ConfigManager.GetConfig<ConfigRoleIconBox>().GetLine(m_chat.head_frame_id);
            vip_boundBorder.SetSprite(ResourceManager.LoadSprite("Common2", lineboundborder.Icon));

            // VIP level 0 always uses the plain bubble; a VIP level whose config row has an empty
            // ChatBg falls back to the same sprite.
            if (m_chat.vip_level == 0)
            {
                img_chatmask.SetSprite(ResourceManager.LoadSprite("Common2", "speak_kuang"));
            }
            else
            {
                var linevip = ConfigManager.GetConfig<ConfigVip>().GetLine(m_chat.vip_level);
                if (!string.IsNullOrEmpty(linevip.ChatBg))
                {
                    img_chatmask.SetSprite(ResourceManager.LoadSprite("Common2", linevip.ChatBg));
                }
                else
                {
                    img_chatmask.SetSprite(ResourceManager.LoadSprite("Common2", "speak_kuang"));
                }
            }

            ExtendFuncHelper.TrySetActive(m_vip, m_chat.vip_level != 0);
            m_viplevel.text = m_chat.vip_level.ToString();

            // A width of 0 keeps the text box width from the prefab; any other value replaces it
            // and caps the bubble width below.
            if (width != 0)
            {
                txt_content.rectTransform.sizeDelta = new Vector2(width, txt_content.rectTransform.sizeDelta.y);
            }

            // Minimum bubble width: 0 for plain text, 105 when an audio button must fit inside the
            // bubble.
            var maxWidth = 0;
            if (HasAudio())
            {
                var audioObj = rect.Find("btnAudio").GetComponent<RectTransform>();
                var audioObjTxt = rect.Find("btnAudio/Text").GetComponent<Text>();
                m_imgSpeechIcon = rect.Find("imgAudioIcon").GetComponent<Image>();
                // For the player's own message, the audio button moves to the right and the icon
                // is mirrored to face it.
                if (m_chat.m_isMyself)
                {
                    SetRightLayout(audioObj);
                    SetLeftLayout(m_imgSpeechIcon.rectTransform);
                }
                ExtendFuncHelper.TrySetActive(audioObj.gameObject, true);
                ExtendFuncHelper.TrySetActive(m_imgSpeechIcon.gameObject, true);
                audioObjTxt.text = m_chat.m_audio.duration + "\"";
                maxWidth = 105;

                UGUIClickHandler.Get(audioObj).onClick = OnSpeechClick;
            }

            m_rect = rect;
            #region 刷新数据部分
            img_head.SetSprite(ResourceManager.LoadRoleIcon(m_chat.m_iHead, 0));

            // A null or empty area adds nothing; otherwise, for example, area "S1" turns "Bob"
            // into "Bob(S1)".
            var area = (m_chat.m_area == null || m_chat.m_area == "")
                ? "" : "(" + m_chat.m_area + ")";
            txt_name.text = string.Format("<color='#898989'>{0}</color>", m_chat.m_strName + area);
            RefreshChannelIcon(txt_channel, img_channel);
            img_sex.SetSprite(ResourceManager.LoadSprite("Common2", m_chat.m_iSex == 0 ? "sexMale" : "sexFemale"));
            UGUIClickHandler.Get(img_head.gameObject).onClick = OnHeadClick;

            if (m_chat.m_eChannel == CHAT_CHANNEL.CC_LABA)
            {
                img_bg.color = new Color32(255, 255, 255, 255);
            }

            img_title.enabled = false;
            string prefix = null;

            string suffix = string.Empty;
            suffix = string.Format("<color='#FFFFFF'>{0}</color>", m_chat.m_strChatInfo);
            // With audio, a leading line break starts the text on the line below the audio button.
            txt_content.text = HasAudio() ? "\n" + suffix : suffix;

            // 自动转图片
            MotionText mt = txt_content.gameObject.AddComponent<MotionText>();
            mt.MaxImageSize = 40;
            mt.Create(global::졶.ChatHandler.DoSpecialCommand, prefix);

            // Example: preferred width 60, audio minimum 105 and box width 400 give 105 + 18 = 123
            // wide; preferred height 30 gives 37 high.
            img_bg.rectTransform.sizeDelta = new Vector2(Mathf.Clamp(txt_content.preferredWidth, maxWidth, txt_content.rectTransform.sizeDelta.x)  + 18, txt_content.preferredHeight + 7);

            //vip聊天气泡遮罩
            ExtendFuncHelper.TrySetActive(vip_chatbg.gameObject, false);

            // Example: a text preferred height of 30 gives a row height of 37 + 30 + 17 = 84.
            m_itemHeight = 37 + txt_content.preferredHeight + 17;

            rect.sizeDelta = new Vector2(rect.sizeDelta.x, m_itemHeight);

            // Own messages are mirrored: head, info bar and text move to the right edge and the
            // bubble is flipped to the left side.
            if (m_chat.m_isMyself)
            {
                SetRightLayout(img_head.rectTransform);
                SetRightLayout(vip_chatbg.rectTransform); //vip聊天气泡遮罩，vipitem专用
                SetLeftLayout(img_bg.rectTransform);
                SetRightLayout(group.GetComponent<RectTransform>());
                group.childAlignment = TextAnchor.MiddleRight;
                SetRightLayout(txt_content.rectTransform);
                Vector2 anchoredPosition = txt_content.rectTransform.anchoredPosition;
                float width1 = txt_content.rectTransform.sizeDelta.x;
                // Shifts the box by the width its text leaves unused. For example, box 400 and
                // text 120 move it 280; text wider than the box moves it 0.
                anchoredPosition.x += width1 - Mathf.Min(txt_content.preferredWidth, width1);
                txt_content.rectTransform.anchoredPosition = anchoredPosition;
            }
            #endregion
        }

        /// <summary>
        /// Overload taking two images: loads both sprites by name from the "HeroCard" atlas.
        /// </summary>
        private void SetRightLayout(Image img_head, Image img_bg, string headIcon, string bgIcon)
        {
            img_head.SetSprite(ResourceManager.LoadSprite("HeroCard", headIcon));
            img_bg.SetSprite(ResourceManager.LoadSprite("HeroCard", bgIcon));
        }

        /// <summary>
        /// Re-anchors the item to the parent's top-right corner and negates x, so an offset from
        /// the left edge becomes the same offset from the right. Example: (20, -10) becomes (-20,
        /// -10).
        /// </summary>
        private void SetRightLayout(RectTransform item)
        {
            var pos = item.anchoredPosition;
            item.pivot = Vector2.one;
            item.anchorMin = Vector2.one;
            item.anchorMax = Vector2.one;
            item.anchoredPosition = new Vector2(-pos.x, pos.y);
        }

        /// <summary>
        /// After the right re-anchoring, scale x = -1 mirrors the graphic about its right-edge
        /// pivot, which makes it extend rightwards. Subtracting its width moves it back. Example:
        /// width 50, (20, -10) ends at (-70, -10).
        /// </summary>
        private void SetLeftLayout(RectTransform item)
        {
            SetRightLayout(item);
            item.localScale = new Vector3(-1, 1, 1);
            var pos = item.anchoredPosition;
            pos.x -= item.rect.width;
            item.anchoredPosition = pos;
        }

        private void RefreshChannelIcon(Text channel, Image icon)
        {
            if (m_chat.m_eChannel == CHAT_CHANNEL.CC_LOCALSERVER)
            {
                // The cross-server flag swaps labels: when it is set, the local channel reads
                // "Server" and the cross-server channel reads "World".
                channel.text = global::졶.ChatHandler.isWorldChannelCrossServerOpen ? "Server" : "World";
                icon.SetSprite(ResourceManager.LoadSprite("Common2", "world_channel"));
            } if (m_chat.m_eChannel == CHAT_CHANNEL.CC_CRSSERVER)
            {
                channel.text = global::졶.ChatHandler.isWorldChannelCrossServerOpen ? "World" : "Cross-server";
                icon.SetSprite(ResourceManager.LoadSprite("Common2", "world_channel"));
            }
            else if (m_chat.m_eChannel == CHAT_CHANNEL.CC_LABA)
            {
                channel.text = "Loudspeaker";
                icon.SetSprite(ResourceManager.LoadSprite("Common2", "world_channel"));
            }
            else if (m_chat.m_eChannel == CHAT_CHANNEL.CC_FRIEND)
            {
                channel.text = "Friends";
                icon.SetSprite(ResourceManager.LoadSprite("Common2", "friend_channel"));
            }
            else if (m_chat.m_eChannel == CHAT_CHANNEL.CC_CORPS)
            {
                channel.text = "Corps";
                icon.SetSprite(ResourceManager.LoadSprite("Common2", "team_channel"));
            }
            else if (m_chat.m_eChannel == CHAT_CHANNEL.CC_PRIVATE)
            {
                channel.text = "PM";
                icon.SetSprite(ResourceManager.LoadSprite("Common2", "friend_channel"));
            }
            else if (m_chat.m_eChannel == CHAT_CHANNEL.CC_LEGION)
            {
                channel.text = "Legion";
                icon.SetSprite(ResourceManager.LoadSprite("Common2", "legion_channel"));
            }
            else if (m_chat.m_eChannel == CHAT_CHANNEL.CC_CORPS_TEAM)
            {
                channel.text = "Team";
                icon.SetSprite(ResourceManager.LoadSprite("Common2", "world_channel"));
            }
            else if (m_chat.m_eChannel == CHAT_CHANNEL.CC_TEAM)
            {
                channel.text = "Corps";
                icon.SetSprite(ResourceManager.LoadSprite("Common2", "world_channel"));
            }
            else if (m_chat.m_eChannel == CHAT_CHANNEL.CC_ROOM)
            {
                channel.text = "Room";
                icon.SetSprite(ResourceManager.LoadSprite("Common2", "world_channel"));
            }
        }

        /// <summary>
        /// Time the current clip started; 0 means nothing is playing and also serves as the
        /// play/stop toggle.
        /// </summary>
        private float m_lastTime;
        /// <summary>
        /// Speaker sprite index currently shown, 1 to 3 while playing and 0 after reset; it avoids
        /// reloading the same sprite every frame.
        /// </summary>
        private int frame;
        public GameObject m_vip;//聊天vip图标，主入口专用
        public Text m_viplevel;

        /// <summary>
        /// 每帧调用检测当前是否在说话
        /// </summary>
        private void Update()
        {
            if (m_lastTime > 0f && m_imgSpeechIcon != null)
            {
                // Advances three steps per second and wraps into 1..3. Example: 0.5 s elapsed
                // gives floor(1.5) = 1, then 1 % 3 + 1 = 2, so "voice_2" is shown.
                var frameIndex = (int)Mathf.Floor((Time.time - m_lastTime) * 3);
                frameIndex = frameIndex % 3 + 1;
                if (frameIndex != frame)
                {
                    frame = frameIndex;
                    m_imgSpeechIcon.SetSprite(ResourceManager.LoadSprite("Common", "voice_" + frame));
                }
            }
        }

        private void OnHeadClick(GameObject obj, PointerEventData evt)
        {
            // Own messages open no menu.
            if (m_chat.m_isMyself)
            {
                return;
            }

            var menuItems = POP_MENU_WITHOUT_SILENT;
            if (m_chat.m_eChannel == CHAT_CHANNEL.CC_LOCALSERVER || m_chat.m_eChannel == CHAT_CHANNEL.CC_LABA)
            {
                menuItems = POP_MENU_ITEMS_EXCEPT_WORLD;
            }

            var parentRt = m_rect.parent.parent.parent as RectTransform;
            float delta = parentRt.InverseTransformPoint(obj.GetComponent<RectTransform>().position).y;
            // The drop list opens at the head's world position and calls OnMenuItemClick with the
            // chosen entry.
            PopMenu.CreateDropList(145, OnMenuItemClick, obj.GetComponent<RectTransform>().position, new Vector3(280, 40, 0), menuItems);

            TaskGraphHelper.CheckLookPlayer(m_chat.m_iPlayerId);
        }

        /// <summary>
        /// 菜单选项回调
        /// </summary>
        /// <param name="menu"></param>
        private void OnMenuItemClick(PopMenuItem menu)
        {
            // Refreshes the cached friend flag on the sender's player record before any action;
            // the PM branch passes that record on.
            if (FriendModel.IsFriend(m_chat.m_playerRcd.m_iPlayerId))
            {
                m_chat.m_playerRcd.m_isFriend = true;
            }
            else
            {
                m_chat.m_playerRcd.m_isFriend = false;
            }
            // Actions are dispatched by the item's Name string, so names must match those in the
            // menu arrays exactly.
            if (menu.Name == "ADDFRIEND")
            {
                FriendModel.AddFriend(m_chat.m_iPlayerId);
            }
            else if (menu.Name == "BLACK")
            {
                FriendModel.AddBlackList(m_chat.m_iPlayerId);
            }
            else if (menu.Name == "LOOKUP")
            {
                FriendModel.GetViewPlayerById(m_chat.m_iPlayerId);
            }
            else if (menu.Name == "PRIVATE")
            {
                PanelChatSmall pcs = UIManager.GetPanel<PanelChatSmall>();
                // PM switches the chat only if the small chat panel exists and is open; otherwise
                // the choice has no effect.
                if (pcs != null && pcs.IsOpen())
                {
                    pcs.SwitchPersonChat(m_chat.m_playerRcd);
                }
            }
            else if (menu.Name == "INVITE")
            {
                var ids = new List<long>();
                ids.Add(m_chat.m_iPlayerId);
                if (ids.Count > 0)
                {
                    TeamModel.InvitePlayers(ids.ToArray(), (int)TeamModel.GetInviteType("invite"));
                }
            }
            else if (menu.Name == "SILENT")
            {
                //禁言
                UIManager.PopPanel<PanelBanChat>(new object[] { m_chat.m_iPlayerId, m_chat.m_strName }, true, null, false, LayerType.Laba);
            }

        }

        private bool HasAudio()
        {
            // Audio counts as present only when the record has an audio object with a non-zero id.
            return m_chat.m_audio != null && m_chat.m_audio.audio_id != 0;
        }

        private void OnSpeechClick(GameObject arg1, PointerEventData arg2)
        {
            if (!HasAudio())
            {
                return;
            }

            // Playback needs the SDK to support at least one of the two speaker functions;
            // otherwise the "no such function" notice is shown.
            if (!SdkManager.IsSupportFunction("showSpeaker2") && !SdkManager.IsSupportFunction("showSpeaker"))
            {
                UIManager.ShowNoThisFunc();
                return;
            }
            
            // First click records the start time, which starts the icon animation, and plays the
            // clip with OnSpeechPlayEnd as the finish callback; a click while playing stops it and
            // resets at once.
            if (m_lastTime <= 0)
            {
                m_lastTime = Time.time;
                global::졶.ChatHandler.playSpeech(m_chat.m_audio.audio_id, OnSpeechPlayEnd,
                    m_chat.m_audio.content,
                    m_chat.m_audio.duration);
            }
            else
            {
                global::졶.ChatHandler.stopSpeech(false);
                OnSpeechPlayEnd();
            }
        }

        private void OnSpeechPlayEnd()
        {
            // Zeroing the start time stops the Update animation; the icon goes back to its idle
            // sprite at native size.
            m_lastTime = 0;
            frame = 0;
            if (m_imgSpeechIcon != null)
            {
                m_imgSpeechIcon.SetSprite(ResourceManager.LoadSprite("Common", "voice_0"));
                m_imgSpeechIcon.SetNativeSize();
            }
        }
    }
}
