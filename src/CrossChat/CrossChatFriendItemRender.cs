/*
 * Draws one row of the cross-chat friend list and handles its clicks. A row can be filled from
 * three data kinds: p_friend_data, p_corps_member_toc or 졶.젘. Awake caches the child widgets by
 * name and wires the arrow and back clicks. OnSetData then fills the labels by data kind, and the
 * click handlers branch on the same kinds in m_renderData. The back click opens a person chat in
 * PanelChatSmall when that panel is open. The arrow click shows a popup menu. The bubble starts
 * hidden on each fill and only updateBubble turns it on.
 */
namespace CrossChat
{
    public class CrossChatFriendItemRender : ItemRender
    {
        private UnityEngine.UI.Image m_imgHead;

        private UnityEngine.UI.Text m_txtName;

        private UnityEngine.UI.Text m_txtLevel;

        private UnityEngine.UI.Text m_txtOnline;

        private UnityEngine.UI.Image m_imgHonor;

        /// <summary>
        /// Shown for friend and corps rows and hidden for 졶.젘 rows, so only the first two kinds
        /// offer the popup menu.
        /// </summary>
        private UnityEngine.GameObject m_goArrow;

        /// <summary>
        /// May be null when the prefab has no "bubble" child; every use checks for null first.
        /// </summary>
        private UnityEngine.Transform m_tranBubble;

        // Методы
        public override void Awake()
        {
            // Every child except "bubble" must exist: Find returns null for a missing name, and
            // the following GetComponent or gameObject access then throws.
            m_imgHead = m_tran.Find("img_head").GetComponent<UnityEngine.UI.Image>();
            m_txtName = m_tran.Find("txt_name").GetComponent<UnityEngine.UI.Text>();
            m_txtLevel = m_tran.Find("txt_level").GetComponent<UnityEngine.UI.Text>();
            m_txtOnline = m_tran.Find("txt_online").GetComponent<UnityEngine.UI.Text>();
            m_imgHonor = m_tran.Find("img_honor").GetComponent<UnityEngine.UI.Image>();
            m_goArrow = m_tran.Find("arrow").gameObject;
            m_tranBubble = m_tran.Find("bubble");
            // Until Awake has run, clicks on the arrow and on "back" reach neither handler.
            졶.젒.Get(m_goArrow).졶(new 졶.젒.ep(this.OnClickArrow));
            졶.젒.Get(m_tran.Find("back").gameObject).졶(new 졶.젒.ep(this.OnClickBack));
        }

        private void OnClickBack(UnityEngine.GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
        {
            // A fresh 졶.젘 is built on every click, but it is only filled, through Init, in the
            // friend branch.
            졶.젘 playerRecord = new 졶.젘();
            if (m_renderData is p_friend_data)
            {
                p_friend_data p_friend_data = m_renderData as p_friend_data;
                playerRecord.Init(p_friend_data);
                ExtendFuncHelper.SetSprite(m_imgHead, ResourceManager.LoadRoleIcon(p_friend_data.icon, 0));
                m_txtName.text = p_friend_data.name;
                m_txtLevel.text = p_friend_data.level.ToString();
                // Unlike OnSetData, this repaint has no Fighting state: handle 0 reads as Offline
                // and any other value as Online.
                m_txtOnline.text = ((p_friend_data.handle == 0) ? "<color=#c8c8c8>Offline</color>" : "<Color=#00FF00>Online</Color>");
                TDScoreTitle tDScoreTitle = ConfigManager.GetConfig<ConfigScoreTitle>().졶(p_friend_data.honor);
                ExtendFuncHelper.SetSprite(m_imgHonor, (tDScoreTitle == null) ? null : ResourceManager.LoadSprite("Common2", tDScoreTitle.IconKey));

                ExtendFuncHelper.TrySetActive(m_goArrow, true);
                // The chat is switched only when the panel exists and is open; otherwise the click
                // only repaints the row.
                PanelChatSmall panel = UIManager.GetPanel<PanelChatSmall>();
                if (panel != null && panel.IsOpen())
                {
                    panel.SwitchPersonChat(playerRecord);
                }
                if (m_tranBubble != null)
                {
                    // The bubble is hidden even when no chat was opened.
                    m_tranBubble.gameObject.SetActive(value: false);
                }
                return;
            }
            // A 졶.젘 row only switches the chat, with no repaint, and a corps member row does
            // nothing on this click.
            if (m_renderData is 졶.젘)
            {
                PanelChatSmall panel2 = UIManager.GetPanel<PanelChatSmall>();
                if (panel2 != null && panel2.IsOpen())
                {
                    panel2.SwitchPersonChat(m_renderData as 졶.젘);
                }
            }
        }

        private void OnClickArrow(UnityEngine.GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
        {
            if (m_renderData is p_friend_data)
            {
                p_friend_data p_friend_data = m_renderData as p_friend_data;
                // Friends get two entries, LookCareer and AddTeam, anchored at the row's position.
                PopMenu.ShowPopMenu(p_friend_data.player_id, p_friend_data.name, base.transform.position, PopMenuItem.LookCareer, PopMenuItem.AddTeam);
            }
            else if (m_renderData is p_corps_member_toc)
            {
                p_corps_member_toc p_corps_member_toc = m_renderData as p_corps_member_toc;
                // No menu is shown when the member's id equals 졶.젟.젮졥; otherwise four entries are
                // offered.
                if (p_corps_member_toc.id != 졶.젟.젮졥)
                {
                    PopMenu.ShowPopMenu(p_corps_member_toc.id, base.transform.position, PopMenuItem.AddTeam, PopMenuItem.AddFriend, PopMenuItem.LookCareer, PopMenuItem.AddBlack);
                }
            }
        }

        protected override void OnSetData(object data)
        {
            // The bubble is cleared first so that one shown for an earlier friend in this row does
            // not remain, since updateBubble never hides it.
            if (m_tranBubble != null)
            {
                m_tranBubble.gameObject.SetActive(value: false);
            }
            if (data is p_friend_data)
            {
                p_friend_data p_friend_data = data as p_friend_data;
                ExtendFuncHelper.SetSprite(m_imgHead, ResourceManager.LoadRoleIcon(p_friend_data.icon, 0));
                m_txtName.text = p_friend_data.name;
                m_txtLevel.text = p_friend_data.level.ToString();
                // The fight flag wins over handle, so a fighting player shows Fighting even when
                // handle is 0.
                if (p_friend_data.fight)
                {
                    m_txtOnline.text = "<color=#00ff00>" + "Fighting" + "</color>";
                }
                else
                {
                    m_txtOnline.text = ((p_friend_data.handle == 0) ? "<color=#c8c8c8>Offline</color>" : "<Color=#00FF00>Online</Color>");
                }
                TDScoreTitle tDScoreTitle = ConfigManager.GetConfig<ConfigScoreTitle>().졶(p_friend_data.honor);
                // When no score title matches the honor value, null is passed and the honor image
                // gets no sprite.
                ExtendFuncHelper.SetSprite(m_imgHonor, (tDScoreTitle == null) ? null : ResourceManager.LoadSprite("Common2", tDScoreTitle.IconKey));
                ExtendFuncHelper.TrySetActive(m_goArrow, true);
                // updateBubble reads m_renderData rather than data, so it relies on m_renderData
                // already holding this friend.
                updateBubble();
                return;
            }
            if (data is p_corps_member_toc)
            {
                p_corps_member_toc p_corps_member_toc = data as p_corps_member_toc;
                ExtendFuncHelper.SetSprite(m_imgHead, ResourceManager.LoadRoleIcon(p_corps_member_toc.icon, 0));
                m_txtName.text = p_corps_member_toc.name;
                m_txtLevel.text = p_corps_member_toc.level.ToString();
                if (p_corps_member_toc.fight)
                {
                    m_txtOnline.text = "<color=#00ff00>" + "Fighting" + "</color>";
                }
                else
                {
                    m_txtOnline.text = ((p_corps_member_toc.handle == 0) ? "<color=#c8c8c8>Offline</color>" : "<Color=#00FF00>Online</Color>");
                }
                TDScoreTitle tDScoreTitle2 = ConfigManager.GetConfig<ConfigScoreTitle>().졶(p_corps_member_toc.honor);
                ExtendFuncHelper.SetSprite(m_imgHonor, (tDScoreTitle2 == null) ? null : ResourceManager.LoadSprite("Common2", tDScoreTitle2.IconKey));
                // Corps rows never call updateBubble, so their bubble stays hidden.
                ExtendFuncHelper.TrySetActive(m_goArrow, true);
                return;
            }
            // Data of any other type leaves the widgets as they were, apart from the bubble hidden
            // above.
            if (data is 졶.젘)
            {
                졶.젘 p = data as 졶.젘;
                m_txtName.text = p.m_strName;
                if (p.m_bOnline)
                {
                    m_txtOnline.text = $"<color='#00FF00'>{"Online"}</color>";
                }
                else
                {
                    m_txtOnline.text = $"<color='#A0A0A0'>{"Offline"}</color>";
                }
                ExtendFuncHelper.SetSprite(m_imgHead, ResourceManager.LoadRoleIcon(p.m_iHead, 0));
                // Only this branch resizes the head image to the sprite's native size.
                m_imgHead.SetNativeSize();
                ExtendFuncHelper.TrySetActive(m_goArrow, false);
                m_txtLevel.text = p.m_iLevel.ToString();
            }
        }

        public void updateBubble()
        {
            if (m_renderData is p_friend_data)
            {
                p_friend_data p_friend_data = m_renderData as p_friend_data;
                // IndexOf above -1 means the friend's player_id is in 졶.졮.졫좆. The bubble is only
                // ever switched on here, never off.
                if (졶.졮.졫좆.IndexOf(p_friend_data.player_id) > -1 && m_tranBubble != null)
                {
                    m_tranBubble.gameObject.SetActive(value: true);
                }
            }
        }
    }
}
