/*
 * Holds one player's row of a match result: identity, rank and score, combat stats, MVP and ace
 * flags, and rewards. PanelSettle's result handler fills some of these fields, and the settle row
 * renderers read them.
 */
using System.Collections.Generic;

public class SettlePlayerInfo
{
    public int rank;
    public int camp;
    public long userId;
    public string name;
    public int sex;
    public int level;
    public int actorId;
    public int rankValue;
    public int killNum;
    public int deathNum;
    public int score;
    public bool isMvp;
    public bool isGoldAce;
    public bool isSilverAce;
    public int icon;
    public float hitRate;
    public int headShotNum;
    public int assistNum;
    public int damage;
    public bool isWin;
    public int exp;
    public MemberManager.MEMBER_TYPE memberType;
    public p_result_item[] itemList;
    public List<p_title_result> titles;
    public int coin;
    public int medal;
}
