/*
 * Fills one row of a match history list from a p_match_record: the outcome text, a kill/death
 * count, the hero head icon, a mode label with a time relative to today, and five achievement
 * icons. Awake caches the child components and a gray placeholder sprite. OnSetData first resets
 * every achievement icon to that placeholder, then lights the icons named in the gold, silver and
 * copper key arrays with tier 1, 2 or 3 sprites. ShowTime turns the record's timestamp into a
 * label measured against the current date.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemBattleHistory : ItemRender
{
    private Text txt_result;
    private Text txt_num;
    private Image img_headIcon;
    private Image icon_murder;
    private Text txt_time;
    private Image icon_cureSum;
    private Image icon_targetTime;
    private Image icon_damageSum;
    private Image icon_targetKill;


    private Sprite emptySprite;
    /// <summary>
    /// Indexed by the number of whole calendar days between the record and now, so only a
    /// difference of 0 to 5 picks a word.
    /// </summary>
    private static string[] days = new string[6] { "Today", "Yesterday", "2 days ago", "3 days ago", "4 days ago" ,"5 days ago"};

    public override void Awake()
    {
        txt_result = m_tran.Find("txt_result").GetComponent<Text>();
        txt_num = m_tran.Find("txt_num").GetComponent<Text>();
        img_headIcon = m_tran.Find("img_headIcon").GetComponent<Image>();
        icon_murder = m_tran.Find("cardLayer/icon_murder").GetComponent<Image>();
        txt_time = m_tran.Find("txt_time").GetComponent<Text>();
        icon_cureSum = m_tran.Find("cardLayer/icon_cureSum").GetComponent<Image>();
        icon_cureSum = m_tran.Find("cardLayer/icon_cureSum").GetComponent<Image>();
        icon_targetTime = m_tran.Find("cardLayer/icon_targetTime").GetComponent<Image>();
        icon_damageSum = m_tran.Find("cardLayer/icon_damageSum").GetComponent<Image>();
        icon_targetKill = m_tran.Find("cardLayer/icon_targetKill").GetComponent<Image>();

        emptySprite = ResourceManager.LoadSprite("PlayerInfo", "circle_gray");
    }


    protected override void OnSetData(object data)
    {
        p_match_record datas = data as p_match_record;
        // Leaving the match takes precedence, so a fled match shows Flee whatever is_win holds.
        if (datas.is_leave)
        {
            txt_result.text = "<color=#ff0000>Flee</color>";
        }
        else
        {
            txt_result.text = datas.is_win ? "<color=#00ff20>Win</color>" : "<color=#ff0000>Defeat</color>";
        }
        txt_num.text = datas.kill_sum + "/" + datas.dead_sum;
        ConfigHeroLine heroConfig = ConfigManager.GetConfig<ConfigHero>().GetLine(datas.hero_id);
        // With no config line for the hero, the head icon keeps whatever sprite it already had.
        if (heroConfig != null)
        {
            img_headIcon.SetSprite(ResourceManager.LoadSprite("Role", heroConfig.Icon));
        }
        // A mode other than these three leaves the time text unchanged.
        if (datas.game_mode == "quick_fight")
            txt_time.text = "Match Game" + "\n" + ShowTime(datas.time);
        else if (datas.game_mode == "ladder_fight")
            txt_time.text = "Ranking" + "\n" + ShowTime(datas.time);
        else if (datas.game_mode == "street_fight")
            txt_time.text = "Leisure Mode" + "\n" + ShowTime(datas.time);

        icon_cureSum = m_tran.Find("cardLayer/icon_cureSum").GetComponent<Image>();
        icon_targetTime = m_tran.Find("cardLayer/icon_targetTime").GetComponent<Image>();
        icon_damageSum = m_tran.Find("cardLayer/icon_damageSum").GetComponent<Image>();
        icon_targetKill = m_tran.Find("cardLayer/icon_targetKill").GetComponent<Image>();

        // Every icon returns to gray first, so only the keys in this record light up.
        icon_cureSum.SetSprite(emptySprite);
        icon_murder.SetSprite(emptySprite);
        icon_targetTime.SetSprite(emptySprite);
        icon_damageSum.SetSprite(emptySprite);
        icon_targetKill.SetSprite(emptySprite);

        // Run in gold, silver, copper order, and a later call overwrites an earlier one, so a key
        // in both the gold and copper arrays ends on the tier 3 sprite.
        LightupImage(datas.gold_keys, 1);
        LightupImage(datas.silver_keys, 2);
        LightupImage(datas.copper_keys, 3);
    }

    /// <summary>
    /// The sprite name is a prefix plus the tier, so "murder" at level 2 loads "kill2"; keys that
    /// match none of the five names are ignored.
    /// </summary>
    private void LightupImage(string[] keys, int level)
    {
        for (int i=0;i<keys.Length;i++)
        {
            if (keys[i] == "murder")
            {
                icon_murder.SetSprite(ResourceManager.LoadSprite("Raise", "kill" + level));
            }
            else if (keys[i] == "target_kill")
            {
                icon_targetKill.SetSprite(ResourceManager.LoadSprite("Raise", "ad" + level));
            }
            else if (keys[i] == "target_time")
            {
                icon_targetTime.SetSprite(ResourceManager.LoadSprite("Raise", "adt" + level));
            }
            else if (keys[i] == "damage_sum")
            {
                icon_damageSum.SetSprite(ResourceManager.LoadSprite("Raise", "damage" + level));
            }
            else if (keys[i] == "cure_sum")
            {
                icon_cureSum.SetSprite(ResourceManager.LoadSprite("Raise", "health" + level));
            }
        }
    }

    private string ShowTime(int time)
    {
        string timestr = "";
        System.DateTime temptime = TimeUtil.GetTime(time);
        System.DateTime nowtime = TimeUtil.GetNowTime();

        #region 天

        // Only the dates are compared, so a match at 23:59 seen at 00:01 counts as 1 day
        // ("Yesterday"); future times and gaps over 5 days fall back to MM-dd.
        int tempday = (int)(nowtime.Date - temptime.Date).TotalDays;
        if (tempday <= days.Length - 1 && tempday >= 0)
            timestr = days[tempday];
        else
            timestr = temptime.Month.ToString("00") + "-" + temptime.Day.ToString("00");

        #endregion

        // Appends zero-padded HH:mm, for example "Yesterday 23:59".
        timestr += " " + temptime.Hour.ToString("00") + ":" + temptime.Minute.ToString("00");
        return timestr;
    }
}
