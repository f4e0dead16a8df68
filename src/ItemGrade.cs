/*
 * Grade icon drawn in ItemCorpsInfo's grid: OnSetData loads the Common2 sprite grade plus the
 * GradeInfo icon number, e.g. grade2.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemGrade : ItemRender 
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
