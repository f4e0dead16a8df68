/// <summary>
/// Uses SSkillManager's skill handling unchanged, adding no members.
/// </summary>
public class SAngelSkillManager : SSkillManager
{ 
}
