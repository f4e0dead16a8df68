/*
 * Skill manager type that adds nothing to SSkillManager and behaves as its base.
 */
using UnityEngine;

public class SReaperSkillManager : SSkillManager
{
       
}
