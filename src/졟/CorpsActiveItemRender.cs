/*
 * Renders one corps activity entry: OnSetData takes a CDCorpsActive, sets its icon, title sprites,
 * description and availability, then UpdateDataView picks a per-activity refresher by Uid to fill
 * fun_txt. Guard-task and shop entries keep their text current with MonoBehaviour Invoke timers.
 * OnDisable cancels every pending invoke, and OnSetData calls it before refreshing, so timers from
 * a previous record stop. Clicking fun_btn opens the panel matching the Uid unless Status is -1.
 */
namespace 졟
{
	internal class CorpsActiveItemRender : ItemRender
	{
		/// <summary>
		/// Set by OnSetData. It is null when the data passed in is not a CDCorpsActive, and then
		/// UpdateDataView and WakeupTimer return early.
		/// </summary>
		CDCorpsActive corpsActive;
		/// <summary>
		/// Shop refresh time. It is 0 when there is no mall data, so the remaining time goes
		/// negative and the countdown shows zero.
		/// </summary>
		int nextFlushTimestamp;

		public UnityEngine.UI.Image item_img, name_txt, title_txt, status_img;
		public UnityEngine.UI.Text desc_txt, fun_txt;
		public UnityEngine.UI.Image bubble_img;
		public UnityEngine.UI.Button fun_btn;


		public UnityEngine.GameObject notAvailableImage;

		/// <summary>
		/// Each child must exist under these exact names, because a missing one makes Find return
		/// null and the chained GetComponent call throw.
		/// </summary>
		public override void Awake()
		{
			item_img = transform.Find("item_img").GetComponent<UnityEngine.UI.Image>();
			status_img = transform.Find("status_img").GetComponent<UnityEngine.UI.Image>();
			name_txt = transform.Find("name_txt").GetComponent<UnityEngine.UI.Image>();
			title_txt = transform.Find("title_txt").GetComponent<UnityEngine.UI.Image>();
			desc_txt = transform.Find("desc_txt").GetComponent<UnityEngine.UI.Text>();
			fun_txt = transform.Find("fun_txt").GetComponent<UnityEngine.UI.Text>();

			bubble_img = transform.Find("Bubble").GetComponent<UnityEngine.UI.Image>();
			bubble_img.gameObject.TrySetActive(false);
			fun_btn = transform.Find("fun_btn").GetComponent<UnityEngine.UI.Button>();

			notAvailableImage = transform.Find("not_available").gameObject;

			global::졶.젒.Get(fun_btn.gameObject).졶(onfun_btnClick);
		}

		public CDCorpsActive GetCorps()
		{
			return corpsActive;
		}

		public void UpdateDataView()
		{
			// Status -1 marks the activity as unavailable, so no per-activity text or timers are
			// set up.
			if (corpsActive == null || corpsActive.Status == -1)
				return;

			if (corpsActive.Uid == ECorpsActiveUID.COOPERATE_TASK)
				CheckForCooperateData();
			else if (corpsActive.Uid == ECorpsActiveUID.GUARD_TASK)
				time_corps_guard_task();
			else if (corpsActive.Uid == ECorpsActiveUID.DRAW)
				check_corps_dray();
			else if (corpsActive.Uid == ECorpsActiveUID.SHOP)
				check_corps_shop();
			else if (corpsActive.Uid == ECorpsActiveUID.MATCH)
				fun_txt.text = "Available from 18:00 to 20:00 on each Saturday and Sunday";
		}

		void onfun_btnClick(UnityEngine.GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
		{
			if (corpsActive.Status == -1)
				return;
			if (corpsActive.Uid == ECorpsActiveUID.COOPERATE_TASK)
				UIManager.ShowPanel<PanelCorpsTask>();
			else if (corpsActive.Uid == ECorpsActiveUID.SHOP)
				UIManager.ShowPanel<PanelCropsShop>();
			else if (corpsActive.Uid == ECorpsActiveUID.MATCH)
			{
				Singleton<global::졶.졒>.Instance.졶();
				UIManager.ShowPanel<PanelCorpsMatch>();
			}
			else
				UIManager.ShowTipPanel("Haven't set the function");
		}

		protected override void OnSetData(object o)
		{
			corpsActive = o as CDCorpsActive;
			if (corpsActive == null)
				return;

			item_img.SetSprite(ResourceManager.LoadSprite("Icon", corpsActive.Icon));
			item_img.SetNativeSize();

			// Style 1 shows only the icon. Otherwise two sprites are named from Icon, e.g. icon
			// "abc" loads "abc_title" and "abc_txt" from Common2.
			if (corpsActive.style == 1)
			{
				name_txt.enabled = false;
				title_txt.enabled = false;
			}
			else
			{
				name_txt.enabled = true;
				title_txt.enabled = true;
				name_txt.SetSprite(ResourceManager.LoadSprite("Common2", corpsActive.Icon + "_title"));
				name_txt.SetNativeSize();

				title_txt.SetSprite(ResourceManager.LoadSprite("Common2", corpsActive.Icon + "_txt"));
				title_txt.SetNativeSize();
			}

			desc_txt.text = corpsActive.Desc;
			status_img.gameObject.TrySetActive(false);
			if (corpsActive.Status == -1)
			{
				fun_btn.gameObject.TrySetActive(false);
				notAvailableImage.TrySetActive(true);
			}
			else
			{
				fun_btn.gameObject.TrySetActive(true);
				notAvailableImage.TrySetActive(false);
			}

			// Clears the text and cancels invokes left from earlier data before UpdateDataView may
			// start new ones on this reused item.
			fun_txt.text = "";
			OnDisable();

			UpdateDataView();
		}

		void WakeupTimer()
		{
			if (corpsActive == null)
				return;
			// Status 1 redraws the countdown each time the repeating invoke fires. Status 2 or 3
			// rebuilds through time_corps_guard_task, which cancels this timer.
			if (corpsActive.Uid == ECorpsActiveUID.GUARD_TASK)
			{
				int status = CorpsDataManager.GetGuardStatus();
				if (status == 1)
					fun_txt.text = "Start Countdown:" + TimeUtil.FormatTime(CorpsDataManager.GedtGuardCD(1));
				else if (status == 2 || status == 3)
					time_corps_guard_task();
			}
		}
		void time_corps_guard_task()
		{
			// Cancelling first keeps repeated calls from stacking timers. Returning while inactive
			// keeps a hidden item from scheduling any.
			CancelInvoke("WakeupTimer");
			if (!isActiveAndEnabled)
				return;

			int status = CorpsDataManager.GetGuardStatus();
			bubble_img.gameObject.TrySetActive(status == 2);
			status_img.gameObject.TrySetActive(false);
			if (status == 2)
			{
				fun_btn.gameObject.TrySetActive(true);
				notAvailableImage.TrySetActive(false);
				Util.SetNormalShader(fun_btn);
				int cd = CorpsDataManager.GedtGuardCD(0);
				// Wakes 1.5 s after the cooldown ends to re-evaluate, e.g. cd 10 fires WakeupTimer
				// after 11.5 s.
				if (cd > 0)
					Invoke("WakeupTimer", cd + 1.5f);
			}
			else if (status == 3)
			{
				fun_btn.gameObject.TrySetActive(false);
				notAvailableImage.TrySetActive(true);
			}
			else
			{
				fun_btn.gameObject.TrySetActive(false);
				notAvailableImage.TrySetActive(true);
				int cd = CorpsDataManager.GedtGuardCD(1);
				if (cd > 0)
					InvokeRepeating("WakeupTimer", 0f, 1f);
			}
		}
		void CheckForCooperateData()
		{
			if (!isActiveAndEnabled)
				return;
			bubble_img.gameObject.TrySetActive(global::졶.젿.졟("CorpsTaskReward"));
			toc_corps_mission_data info = Singleton<global::졶.졒>.Instance.좂졂;
			// The star name is empty when there is no mission data or no last star.
			fun_txt.text = "Corps Star:" + ((info != null && info.last_star != null) ? info.last_star.name : "");
		}
		void check_corps_dray()
		{
			toc_corps_getlotterycounts info = Singleton<global::졶.졒>.Instance.좂젞;
			if (info != null)
				fun_txt.text = string.Format("Remaining: {0}", info.total_counts - info.cur_counts);
			else
				fun_txt.text = "";
		}
		void check_corps_shop()
		{
			toc_corps_enter_mall info = Singleton<global::졶.졒>.Instance.좂졢;
			nextFlushTimestamp = info != null ? info.next_flush_timestamp : 0;
			WakeupShopTimer();
		}
		void WakeupShopTimer()
		{
			if (!isActiveAndEnabled)
			{
				// An inactive item stops all its timers and leaves the text unchanged.
				CancelInvoke();
				return;
			}
			int Remian = corpsActive != null ? nextFlushTimestamp - TimeUtil.GetNowTimeStamp() : 0;

			// Once the countdown runs out while invoking, the repeat stops and the singleton's 젣
			// callback runs 3 s later. A positive remainder with nothing invoking starts a 1 s
			// repeat, e.g. 60 left ticks down to 0.
			if (IsInvoking() && Remian <= 0)
			{
				CancelInvoke("WakeupShopTimer");
				TimerManager.SetTimeOut(3f, Singleton<global::졶.졒>.Instance.젣);
			}
			else if (!IsInvoking() && Remian > 0)
				InvokeRepeating("WakeupShopTimer", 1, 1);
			// Clamped so an expired or missing refresh time shows zero instead of a negative
			// value.
			fun_txt.text = string.Format("Countdown to refresh: {0}", TimeUtil.FormatTime(UnityEngine.Mathf.Max(Remian, 0)));
		}
		/// <summary>
		/// Cancels both guard and shop timers. OnSetData also calls it directly.
		/// </summary>
		void OnDisable()
		{
			CancelInvoke();
		}
	}
}
