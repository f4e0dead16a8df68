/*
 * One player card on the settlement screen. ResetData fills it from a RaiseData with side colours,
 * hero icon, head frame, VIP level and MVP mark. UpdateRaiseCount adds incoming likes and plays
 * upgrade effects when the total reaches 4 and 8. Clicking the like icon sends one like for this
 * client across all cards, tracked by the static hasRaise, and tells PanelRaise which actor was
 * liked.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using GameCore;

public class RaiseBox : BaseGO
{

	#region
	/// <summary>
	/// Read from the last character of the GameObject's name in Init; it picks the effect position
	/// in UpdateRaiseCount.
	/// </summary>
	public int raiseBoxIndex;
	private Button likeBtn;
	private Text playerLevel;
	private Text playerNick;
	private Text corpsNameText;
	private Text dataValue;
	private Text dataName;
	private Text playerRaiseCount;
	private Image playerHeadIcon;
	private Image headBorder;
	public GameObject m_vip;
	public Text m_viplevel;
	private GameObject m_best;
	private Image bgImage;
	private Image raiseIcon;
	private Image raiseNumIcon;
	private Image mvpIcon;
	/// <summary>
	/// Blue is used for teammates, red for enemies and for actors missing from playerDic.
	/// </summary>
	private static Color blueColor = new Color(46f / 255f, 228f / 255f, 1, 1);
	private static Color redColor = new Color(237f / 255f, 45f / 255f, 67f / 255f, 1);
	private int raiseCount;
	/// <summary>
	/// Static, so a like on any card blocks likes on every card; this file never resets it.
	/// </summary>
	public static bool hasRaise = false;
	public bool hasBeReport;
	#endregion

	#region properties
	private RaiseData m_raiseData;
	public RaiseData raiseData
	{
		get
		{
			return m_raiseData;
		}
		private set
		{
			m_raiseData = value;
		}
	}

	#endregion

	public RaiseBox(GameObject go) : base(go)
	{
	}

	protected override void Init()
	{
		likeBtn = transform.Find("RaiseIcon").GetComponent<Button>();
		playerLevel = transform.Find("InfoBox/HeadBg/HeadBorder/LevelBg/Level").GetComponent<Text>();
		headBorder = transform.Find("InfoBox/HeadBg/HeadBorder").GetComponent<Image>();
		m_vip = transform.Find("InfoBox/HeadBg/HeadBorder/vip").gameObject;
		m_viplevel = transform.Find("InfoBox/HeadBg/HeadBorder/vip/Text").GetComponent<Text>();
		playerNick = transform.Find("InfoBox/NickName").GetComponent<Text>();
		corpsNameText = transform.Find("InfoBox/CorpsName").GetComponent<Text>();
		dataValue = transform.Find("DataValue").GetComponent<Text>();
		dataName = transform.Find("DataName").GetComponent<Text>();
		playerRaiseCount = transform.Find("RaiseNum").GetComponent<Text>();
		playerHeadIcon = transform.Find("InfoBox/HeadBg/HeadBorder/HeadMask/HeadIcon").GetComponent<Image>();
		m_best = transform.Find("best").gameObject;
		bgImage = this.transform.gameObject.GetComponent<Image>();
		raiseIcon = transform.Find("RaiseIcon").GetComponent<Image>();
		raiseNumIcon = transform.Find("RaiseNum/Image").GetComponent<Image>();
		mvpIcon = transform.Find("RaiseMvp").GetComponent<Image>();


		ExtendFuncHelper.TrySetActive(m_best, false);

		UIEventListener.Get(likeBtn.gameObject).AddClick(OnRaiseClick);
		// The name must end in a digit, or int.Parse throws. Example: a name ending in 3 gives
		// index 3.
		string name = gameObject.name.Substring(gameObject.name.Length - 1);
		raiseBoxIndex = int.Parse(name);
	}


	public void showBgEffect()
	{
		var data = raiseData;
	}

	/// <summary>
	/// Adds count to a total that ResetData sets to 0. The exact checks for 4 and 8 play the
	/// effects and move the icon only when the total lands on those values; a jump past them only
	/// hides the background.
	/// </summary>
	public void UpdateRaiseCount(int count)
	{
		SoundManager.Instance.PlayUISound("fps1/2D/btnClick");

		raiseCount += count;
		playerRaiseCount.text = raiseCount.ToString();

		//更换头像特效
		if (raiseCount >= 8)
		{
			this.bgImage.enabled = false;
			if (raiseCount == 8)
			{
				this.raiseIcon.transform.localPosition += new Vector3(5, -2, 0);
				this.playerRaiseCount.transform.localPosition += new Vector3(5, -2, 0);
				ExtendFuncHelper.TrySetActive(m_best, false);
				var tape = "UI4_jiesuanjiemian05_" + (raiseData.isEnemy ? "hong" : "lan");

				// Indices 0 and 1 form the top row at y 90, indices 2 and 3 the bottom row at y
				// -85, with x = -225 + column * 415. Example: index 3 is column 1, so the tape
				// appears at (190, -85).
				if(raiseBoxIndex<2)
					UIEffect.ShowEffectAfter(transform, tape, new Vector3(-225 + raiseBoxIndex * 415, 90, 0));
				else
					UIEffect.ShowEffectAfter(transform, tape, new Vector3(-225 + (raiseBoxIndex-2)* 415, -85, 0));


				// Uses a fixed name here, while the 4-like branch below picks the effect by side.
				var effect = "UI4_jiesuanjiemian05_lan_up";
				UIEffect.ShowEffect(transform, effect, false);
			}
		}
		else if (raiseCount >= 4)//更换头像特效
		{
			this.bgImage.enabled = false;
			if (raiseCount == 4)
			{
				this.raiseIcon.transform.localPosition += new Vector3(5, -2, 0);
				this.playerRaiseCount.transform.localPosition += new Vector3(5, -2, 0);
				ExtendFuncHelper.TrySetActive(m_best, false);
				var tape = "UI4_jiesuanjiemian05_" + (raiseData.isEnemy ? "hong" : "lan");
				if (raiseBoxIndex < 2)
					UIEffect.ShowEffectAfter(transform, tape, new Vector3(-225 + raiseBoxIndex * 415, 90, 0));
				else
					UIEffect.ShowEffectAfter(transform, tape, new Vector3(-225 + (raiseBoxIndex - 2) * 415, -85, 0));

				var effect = "UI4_jiesuanjiemian03_" + (raiseData.isEnemy ? "hong" : "lan") + "_up";
				UIEffect.ShowEffect(transform, effect, false);
			}
		}
	}


	/// <summary>
	/// Ignored while BattleGuard is busy, after any like has been sent, or when the actor is not in
	/// playerDic. Otherwise it marks the like as used, shows the pressed sprite for the actor's
	/// side, sends the like, and notifies PanelRaise only if it is open.
	/// </summary>
	private void OnRaiseClick(GameObject go, PointerEventData eventData)
	{
		if (BattleGuard.IsBusy())
		{
			return;
		}
		if (hasRaise)
		{
			return;
		}
		if (!BattleDataCenter.singleton.playerDic.ContainsKey(raiseData.actorId))
		{
			return;
		}
		hasRaise = true;
		if (BattleDataCenter.singleton.playerDic[raiseData.actorId].isEnemy == false)
		{
			ExtendFuncHelper.SetSprite(this.raiseIcon, ResourceManager.LoadSprite("Raise", "but_like_blue_down"));
		}
		else
		{
			ExtendFuncHelper.SetSprite(this.raiseIcon, ResourceManager.LoadSprite("Raise", "but_like_red_down"));
		}
		Logger.Log("点赞发送的player_id: {0}, actor: {1}", raiseData.playerId, raiseData.actorId);
		NetLayer.Send(new tos_player_end_settle_like() { player_id = raiseData.playerId, actor = raiseData.actorId });

		PanelRaise panel = UIManager.GetPanel<PanelRaise>();
		if (panel != null)
		{
			if (panel.IsOpen())
			{
				panel.SetUserHasPickLike(raiseData.actorId);
			}
		}
	}

	public void hideLikeButton()
	{
		ExtendFuncHelper.TrySetActive(likeBtn.gameObject, false);
	}

	/// <summary>
	/// Re-enables the background, the like button and the corps name, and zeros the running like
	/// count, so a card can be reused for another player. A null data leaves the texts and sprites
	/// from the previous player.
	/// </summary>
	public void ResetData(RaiseData data,string corpsName="")
	{
		this.bgImage.enabled = true;

		ExtendFuncHelper.TrySetActive(likeBtn.gameObject, true);
		ExtendFuncHelper.TrySetActive(corpsNameText.gameObject, true);

		raiseData = data;
		this.raiseCount = 0;
		if(raiseData != null)
		{
			playerLevel.text = raiseData.level.ToString();
			playerNick.text = raiseData.name;
			corpsNameText.text = corpsName;
			dataValue.text = raiseData.boardInfo.getData1Str();
			dataName.text = raiseData.boardInfo.getData2Str();
			playerRaiseCount.text = raiseData.raiseCount.ToString();
			ConfigHeroLine cfgMVPHero;



			if (playerHeadIcon != null)
			{
				// hero_id 0 falls back to the role icon "1001"; other ids look up the hero config
				// for the icon.
				if (raiseData.hero_id == 0)
				{
					ExtendFuncHelper.SetSprite(playerHeadIcon, ResourceManager.LoadSprite("Role", "1001"));
				}
				else
				{
					cfgMVPHero = ConfigManager.GetConfig<ConfigHero>().GetLine(raiseData.hero_id);
					ExtendFuncHelper.SetSprite(playerHeadIcon, ResourceManager.LoadSprite("Role", cfgMVPHero.Icon));
				}

			}


			// Teammate styling needs the actor in playerDic and marked as not an enemy; any other
			// case gets red.
			if (BattleDataCenter.singleton.playerDic.ContainsKey(raiseData.actorId) == true && BattleDataCenter.singleton.playerDic[raiseData.actorId].isEnemy == false)
			{
				ExtendFuncHelper.SetSprite(this.bgImage, ResourceManager.LoadSprite("Raise", "bg_card_blue_new"));
				ExtendFuncHelper.SetSprite(this.raiseIcon, ResourceManager.LoadSprite("Raise", "but_like_blue_new"));
				ExtendFuncHelper.SetSprite(this.raiseNumIcon, ResourceManager.LoadSprite("Raise", "icon_up_blue"));
				this.playerNick.color = blueColor;
				this.corpsNameText.color = blueColor;
				this.dataName.color = blueColor;
				this.playerRaiseCount.color = blueColor;
			}
			else
			{
				ExtendFuncHelper.SetSprite(this.bgImage, ResourceManager.LoadSprite("Raise", "bg_card_red_new"));
				ExtendFuncHelper.SetSprite(this.raiseIcon, ResourceManager.LoadSprite("Raise", "but_like_red_new"));
				ExtendFuncHelper.SetSprite(this.raiseNumIcon, ResourceManager.LoadSprite("Raise", "icon_up_red"));
				this.playerNick.color = redColor;
				this.corpsNameText.color = redColor;
				this.dataName.color = redColor;
				this.playerRaiseCount.color = redColor;
			}

			ConfigRoleIconBoxLine cfgIconBox = ConfigManager.GetConfig<ConfigRoleIconBox>().GetLine(data.head_frame_id);
			ExtendFuncHelper.SetSprite(this.headBorder, ResourceManager.LoadSprite("Common2", cfgIconBox.Icon));

			// The VIP badge is hidden at level 0, but the level text is still written.
			ExtendFuncHelper.TrySetActive(this.m_vip, !(data.vip_lvl == 0));
			this.m_viplevel.text = data.vip_lvl.ToString();
			
			// An MVP card shows the MVP icon and clears both stat texts set above.
			if (raiseData.isMvp())
			{
				ExtendFuncHelper.TrySetActive(this.mvpIcon.gameObject, true);
				ExtendFuncHelper.TrySetActive(m_best, false);
				dataValue.text = "";
				dataName.text = "";
			}
		}
	}
}
