using System.Collections.Generic;
/// <summary>
/// 活动主题
/// </summary>
public class ConfigEventTheme : ConfigBase<ConfigEventThemeLine> {

    /// <summary>
    /// 列表
    /// </summary>
    public const string PAGETYPE_LIST       = "List";
    /// <summary>
    /// 兑换码
    /// </summary>
    public const string PAGETYPE_EXCHANGE   = "Exchange";
    /// <summary>
    /// 界面
    /// </summary>
    public const string PAGETYPE_PAGE       = "Page";
    /// <summary>
    /// 邀请绑定
    /// </summary>
    public const string PAGETYPE_INVITEBIND = "InviteBind";
    /// <summary>
    /// 邀请返利
    /// </summary>
    public const string PAGETYPE_INVITEBACK = "InviteBack";
    /// <summary>
    /// 留存送钻石子活动
    /// </summary>
    public const string SUB_KEY             = "sub_key";
    /// <summary>
    /// 手机绑定
    /// </summary>
    public const string BIND_PHONE          = "bind_phone";
    /// <summary>
    /// 小字
    /// </summary>
    public const string LITTTLETEXT         = "LittleText";
    /// <summary>
    /// 引导
    /// </summary>
    public const string GUIDE               = "Guide";
    /// <summary>
    /// 大字
    /// </summary>
    public const string BIGTEXT             = "BigText";
    /// <summary>
    /// 账号绑定
    /// </summary>
    public const string BIND_ACCOUNT        = "bind_account";
    /// <summary>
    /// 评论
    /// </summary>
    public const string COMMENT             = "comment";

	/// <summary>
	/// Rows are keyed by ThemeId.
	/// </summary>
	private ConfigEventTheme() : base("ThemeId") {}
    /// <summary>
    /// 获取最大主题ID的主题
    /// </summary>
    /// <returns></returns>
    public ConfigEventThemeLine GetLineMax()
    {
        if (m_dataArr.Length > 0)
        {
            return m_dataArr[m_dataArr.Length - 1];
        }
        return null;
    }
    /// <summary>
    /// 获取指定主题
    /// </summary>
    public List<ConfigEventThemeLine> GetLineByThemeType(string themeType)
    {
        List<ConfigEventThemeLine> lines = new List<ConfigEventThemeLine>();
        for (int i = 0; i < m_dataArr.Length; i++)
        {
            if (m_dataArr[i].ThemeType == themeType)
            {
                lines.Add(m_dataArr[i]);
            }
        }
        return lines;
    }
}
