/*
 * Defines rule introduction rows with title and content, keyed by the RuleTarget string.
 */
using System;
//玩法介绍 配置
[Serializable]
public class ConfigRuleIntroLine
{
	public string RuleTarget, Content, Title;
}

public class ConfigRuleIntro : ConfigBase<ConfigRuleIntroLine>
{
	private ConfigRuleIntro():base("RuleTarget"){}
}
