/*
 * Binds one side of a record row. The constructor caches children of the given transform, and
 * SetData fills the head icon and the player and corps names, always showing the head and hiding
 * the logo. The win or lose badge appears only once the record's PlayerPrefs flag
 * "fightVideo_<id>" equals 1, so the results of unwatched records stay hidden.
 */
using UnityEngine.UI;
using UnityEngine;

namespace 졶
{
    internal class FightVideoTeamView
    {
        private Image m_team_icon;
        private Image m_score_icon;
        private Image m_resultImg;
        private Text m_playerName;
        private Text m_levelText;
        private Text m_corpsName;
        private GameObject m_playerHeadGo;
        private GameObject m_corpsFlagGo;
        private Image m_corpsFlagImg;
        private Image m_corpsLogoImg;

        public FightVideoTeamView(Transform transform)
        {
            m_resultImg = transform.Find("result").GetComponent<Image>();
            m_team_icon = transform.Find("head/imgIcon").GetComponent<Image>();
            m_playerName = transform.Find("playerName").GetComponent<Text>();
            m_corpsName = transform.Find("corpName").GetComponent<Text>();
            m_corpsFlagImg = transform.Find("logo/flag").GetComponent<Image>();
            m_corpsLogoImg = transform.Find("logo/biaozhi").GetComponent<Image>();
            m_playerHeadGo = transform.Find("head").gameObject;
            m_corpsFlagGo = transform.Find("logo").gameObject;
        }

        public void SetData(p_team_info data, int winner,long recordId)
        {
            m_playerHeadGo.TrySetActive(true);
            m_corpsFlagGo.TrySetActive(false);
            ExtendFuncHelper.SetSprite(m_team_icon, ResourceManager.LoadRoleIcon(data.icon));
            // The icon is resized to its sprite's own pixel size, whatever size the previous
            // record's icon had.
            m_team_icon.SetNativeSize();
            m_corpsName.text = data.corps_name;
            m_playerName.text = data.name;

            string resultName = "";
            var isPlayed = PlayerPrefs.GetInt("fightVideo_" + recordId);
            if (isPlayed == 1)
            {
                m_resultImg.gameObject.TrySetActive(true);
                // The result is decided by whether this team's camp equals the record's win_camp;
                // every other camp value shows the lose sprite.
                if (data.camp == winner)
                    resultName = "win";
                else
                    resultName = "lose";
                ExtendFuncHelper.SetSprite(m_resultImg, ResourceManager.LoadSprite("FightVideo", resultName));
            }
            else
            {
                m_resultImg.gameObject.TrySetActive(false);
            }
        }

    }
}
