/*
 * Renders one row of a difficulty list: OnSetData copies the description text and grays it when
 * the difficulty is out of reach for the main role's stage.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemRenderDifficulty : ItemRender  {

	private Image imgDifficulty;
	private Text txtDifficultyDesc;
	private Button btn;

	public override void Awake()
	{
		Transform transform= base.transform;
		imgDifficulty = transform.Find ("imgDiff").GetComponent<Image> ();
		txtDifficultyDesc = transform.Find ("txtDiff").GetComponent<Text> ();
		btn=transform.GetComponent<Button>();
	}

	protected override void OnSetData (object data)
	{
		ItemRenderDifficultyInfo angder = data as ItemRenderDifficultyInfo;
		if (angder == null) {
			return;
		}
		txtDifficultyDesc.text = angder.desc;
		// Up to one step beyond the current stage stays white; e.g. stage 3 makes diff 4 white and
		// diff 5 gray.
		if (angder.diff > GameSocket.instance.mainRole.stage + 1) {
			txtDifficultyDesc.color=Color.gray;
		} else {
			txtDifficultyDesc.color=Color.white;
		}
	}

}
public class ItemRenderDifficultyInfo {
	public string icon;
	public int diff; 
	public string desc;
}
