/*
 * Head widget that counts down a cooldown. SetCd resets both the maximum and the current value.
 * Each Update lowers the current value by frame time, stops it at zero, sets the icon fill to the
 * remaining fraction and shows the whole seconds, cut down rather than rounded.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeadCD : HeadBase {

	private float maxCD = 1;
	private float curCD = 1;
	private Text m_cdText;
	private Image m_cdIcon;

	public static HeadCD CreateHeadCD(Transform target, Vector3 offset)
	{
		GameObject go = ResourceManager.LoadUI("UI/Head/headCD");
		HeadCD ui = ExtendFuncHelper.AddMissingComponent<HeadCD>(go);
		ui.Init (target, offset);
		return ui;
	}

	override protected void Init()
	{
		base.Init();
		m_cdText = m_tran.Find ("cd").GetComponent<Text>();
		m_cdIcon = m_tran.Find ("Image").GetComponent<Image>();
	}

	public override void SetTextColor (Color color)
	{
		m_cdText.color = color;
	}
	public void SetCd(int cd)
	{
		maxCD = curCD = cd;
	}

	override protected void Update()
	{
		base.Update ();
		curCD -= Time.deltaTime;
		if (curCD < 0)
		{
			curCD = 0;
		}
		// Example: after SetCd(5) and 1.3 s, the fill is 3.7 / 5 = 0.74 and the text shows 3.
		m_cdIcon.fillAmount = curCD / maxCD;
		m_cdText.text = ((int)curCD).ToString ();
	}
}
