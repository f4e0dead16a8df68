/// <summary>
/// ConfigBase table of ConfigSkillEffectLine rows keyed by ID, with a public constructor.
/// </summary>
public class ConfigSkillEffect : ConfigBase<ConfigSkillEffectLine>
{
	public ConfigSkillEffect():base("ID"){}
}
