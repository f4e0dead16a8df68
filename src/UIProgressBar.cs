/*
 * Fills an image from a start percent to an end percent over a duration, with a background and an
 * outlined message, then calls an optional timeout callback. play stops any run in progress, reads
 * the optional ProgressBarProp, builds or reuses child objects through UIHelper and starts. Update
 * then advances the fill each frame until the time elapses or the fill passes its target.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIProgressBar : MonoBehaviour
{ 
	public bool isPlaying;
	private float pos = 100;
	private float from = 0;
	private float time;
	private float playState;
	private event Action _ontimeout;
	private GameObject bg;
	private GameObject pro;
	private GameObject msg_text;
	private Image img;
	private Text text;

	public void play(string bgAtlas, string bg, string progressAtlas, string progress, string msg="", 
				float duration=1, ProgressBarProp prop = null)
	{
		Sprite spr_bg = ResourceManager.LoadSprite(bgAtlas, bg);
		Sprite spr_progress = ResourceManager.LoadSprite(progressAtlas, progress);
		play(spr_bg, spr_progress, msg, duration, prop);   
	}

	public void play(Sprite bg, Sprite progress, string msg="",
			     float duration=1, ProgressBarProp prop = null)
	{
		// Stopping first resets elapsed time and drops the last callback; without a prop, from and
		// pos keep the values of the previous prop, or 0 and 100 initially.
		stop();
		gameObject.TrySetActive(true);
		time = duration;
		Vector2 bgPos = Vector2.zero;
		Vector2 textPos = Vector2.zero;
		Vector2 progressPos = Vector2.zero;
		TextProp textP = null;
		RectTransformProp bgP = null;
		RectTransformProp proP = null;
		if (prop != null)
		{
			pos = prop.to;
			from = prop.from;
			bgPos = prop.bgPos;
			textPos = prop.txtPos;
			progressPos = prop.progressPos;
			textP = prop.textProp;
			bgP = prop.bgProp;
			proP = prop.progressProp;
			_ontimeout = prop.OnTimeOut;

		}
		UIHelper.ShowSprite(ref this.bg, "ProgressBarBg", bg, 
		bgPos, true, bgP, this.transform, 
		true, Image.Type.Simple);
		UIHelper.ShowSprite(ref pro, "ProgressBarImg", progress, progressPos,
		true, proP, this.transform, true, Image.Type.Filled, Image.FillMethod.Horizontal);
		UIHelper.ShowText(ref msg_text, msg, 
		true, textPos, textP, this.transform);     
		msg_text.AddMissingComponent<Outline>().effectColor = Color.black;    
		// The Image and Text are cached on the first play and reused afterwards.
		if (img == null)img = pro.GetComponent<Image>();
		if (text == null)text = msg_text.GetComponent<Text>();
		isPlaying = true;
    }  

	public void stop()
	{
		isPlaying = false;
		playState = 0;
		_ontimeout = null;
		if(bg!=null) bg.TrySetActive(false);
		if(msg_text!=null) msg_text.TrySetActive(false);
		if(pro!=null) pro.TrySetActive(false);
		if (gameObject != null) gameObject.TrySetActive(false);
	}
	void Update()
	{
		if (isPlaying)
		{
			update();
		}
	}

	private void update()
	{
		float from_num = from / 100;
		float to_num = pos / 100;
		playState += Time.deltaTime;
		// This is linear interpolation in percent, scaled to a 0-1 fill: from 20, pos 80, time 2
		// and one second elapsed give (20 + 0.5 * 60) / 100 = 0.5.
		from_num = (from + playState / time * (pos - from)) / 100;
		if (img != null)img.fillAmount = Math.Min(from_num, to_num);
		// Stop clears the callback before it runs, so it fires at most once per play; a
		// duration of zero ends on the first frame.
		if (playState > time || from_num > to_num)
		{
			Action ontimeout = _ontimeout;
			stop();
			if (ontimeout != null)ontimeout();
		}
	}

}

/// <summary>
/// Settings for one play, with from and to as percents of a full fill; to defaults to 100 and from
/// to 0.
/// </summary>
public class ProgressBarProp
{
	public float to = 100;
	public float from;
	public Vector2 bgPos = new Vector2();
	public Vector2 txtPos = new Vector2();
	public Vector2 progressPos = new Vector2();
	public TextProp textProp;
	public RectTransformProp bgProp;
	public RectTransformProp progressProp;
	public Action OnTimeOut;
}
