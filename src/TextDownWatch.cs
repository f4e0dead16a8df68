/*
 * Each frame counts the value given to SetTime down by the frame time and shows it through
 * TimeUtil.FormatTime, truncated to an int and held at zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextDownWatch : MonoBehaviour {

	private float curTime;
	
	private Text text;

	void Start(){
		text = transform.GetComponent<Text>();
	}

	public float SetTime{
		set{ curTime = value; }
	}

	void Update(){
		if (text == null) return;
		curTime -= Time.deltaTime;
		text.text = TimeUtil.FormatTime((int)Mathf.Max(curTime, 0f));
	}
}
