/*
 * Renders one voice-chat entry as a button with a duration label and a speaker icon. A click
 * starts playback through the chat handler when the SDK supports a speaker function, or stops it
 * if already playing. While playing, Update cycles the icon through three frames until OnPlayEnd
 * resets it.
 */
using UnityEngine;
using UnityEngine.UI;
using GameCore;

namespace GameUI
{
	class AudioChatItemRender : ItemRender
	{
		p_audio_chat m_data;

		/// <summary>
		/// Zero means not playing; it doubles as the play/stop toggle flag.
		/// </summary>
		float m_playStartTime;

		Button m_button;
		Image m_statusImg;


		public override void Awake()
		{
			m_button = transform.GetComponent<Button>();
			m_statusImg = transform.Find("status_img").GetComponent<Image>();

			UGUIClickHandler.Get(m_button.gameObject).onPointerClick += OnClick;
		}

		void OnClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
		{
			if (m_data == null || m_data.audio_id == 0)
			{
				return;
			}
			if (SdkManager.IsSupportFunction(EFunctionName.showSpeaker2) || SdkManager.IsSupportFunction(EFunctionName.showSpeaker))
			{
				if (m_playStartTime == 0)
				{
					m_playStartTime = Time.time;
					global::졶.ChatHandler.playSpeech(m_data.audio_id, OnPlayEnd, m_data.content, m_data.duration);
				}
				else
				{
					// Stopping calls OnPlayEnd directly to reset the timer and icon.
					global::졶.ChatHandler.stopSpeech(false);
					OnPlayEnd();
				}
			}
			else
			{
				UIManager.ShowNoThisFunc();
			}
		}

		void OnPlayEnd()
		{
			m_playStartTime = 0;
			if (m_statusImg != null)
			{
				m_statusImg.SetSprite(ResourceManager.LoadSprite(AtlasName.Common, "voice_0"));
				m_statusImg.SetNativeSize();
			}
		}

		protected override void OnSetData(object data)
		{
			m_data = data as p_audio_chat;
			if (m_data == null)
			{
				return;
			}
			transform.Find("Text").GetComponent<Text>().text = m_data.duration + " sec";
			m_statusImg.SetSprite(ResourceManager.LoadSprite(AtlasName.Common, "voice_0"));
			m_statusImg.SetNativeSize();
		}

		void Update()
		{
			if (m_playStartTime == 0)
			{
				return;
			}
			// Three frames per second cycle 1..3: after 1.4 s, floor(4.2)=4, then 4%3+1=2, giving
			// "voice_2".
			float frame = Mathf.Floor((Time.time - m_playStartTime) * 3 / 1f);
			frame = frame % 3 + 1;
			m_statusImg.SetSprite(ResourceManager.LoadSprite(AtlasName.Common, "voice_" + frame));
		}
	}
}
