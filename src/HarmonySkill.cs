/// <summary>
/// Casts only at the friend the owning Zenyatta hero has assist-selected, replacing any passed
/// targets with that friend's id; with no friend selected it dispatches a UI tip instead of
/// casting.
/// </summary>
class HarmonySkill : SkillBase
{
    public const int ZENY_BUFFID = 10091;
    private HeroMainZenyatta m_zenyattaMain;
    public override void Init(int skillID, HeroBase hero, TDSSKillInfo info)
    {
        base.Init(skillID, hero, info);
        m_zenyattaMain = hero as HeroMainZenyatta;
    }

    public override void CastSkill(int[] target = null, CDict param = null)
    {
        if (m_zenyattaMain.AssistSelectFriend != null)
        {
            target = new int[] { m_zenyattaMain.AssistSelectFriend.id };
            base.CastSkill(target, param);
        }
        else
        {
            GameDispatcher.Dispatch<string>("ui_show_tip", "Not locked on friendly target");
        }
    }
}
