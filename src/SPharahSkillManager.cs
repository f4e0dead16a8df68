/*
 * A skill manager that adds nothing of its own to SSkillManager.
 */
using UnityEngine;

public class SPharahSkillManager : SSkillManager
{
    

    public SPharahSkillManager()
    {
        

    }


}
