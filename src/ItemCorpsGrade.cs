/*
 * Displays one grade icon: OnSetData takes a GradeInfo and loads the Common2 sprite "grade" plus
 * its icon number, e.g. icon 3 gives grade3.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemCorpsGrade : ItemRender 
{
	private Image imgGrade;

	private GradeInfo m_gradeInfo;

	public override void Awake()
	{
		imgGrade = transform.Find("icon").GetComponent<Image>();
	}

	protected override void OnSetData (object data)
	{
		m_gradeInfo = data as GradeInfo;

		ExtendFuncHelper.SetSprite(this.imgGrade, ResourceManager.LoadSprite("Common2", "grade" + m_gradeInfo.icon));
	}
}
