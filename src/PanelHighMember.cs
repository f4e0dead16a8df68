using System;

/// <summary>
/// Premium member view of PanelRechargeMember: PanelMember for the premium membership
/// (TDRecharge.Associator 2).
/// </summary>
public class PanelHighMember : PanelMember
{
    protected override string PrefabPath { get { return "UI/Member/PanelHighMember"; } }

    protected override int MemberType { get { return 2; } }

    protected override bool IsActive() { return MemberManager.IsHighMember(); }

    protected override TimeSpan RemainTime() { return MemberManager.GetHighMemberRemainTime(); }
}
