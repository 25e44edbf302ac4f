/*
 * Drives one Unity game scene: it boots shared services, runs the per-frame production loop over
 * every farm slot and its tomato slots, and turns taps, swipes, purchases and timed events into
 * counter changes, visual effects and saves. Update runs GameProp and then TouchHitTest each
 * frame. GameProp keeps a one-second accumulator; on each tick it adds every open farm's output,
 * runs EventTest for unlocks and the ending, and saves. External callers route actions through the
 * GameUpdate overloads, which set deferred state that GameProp shows later. ReStartAPP credits
 * production for time away, and EndTitle plays the ending once, guarded by m_EndingFg.
 */
#pragma warning disable 0414

using System;
using UnityEngine;

public class GameSceneManager : MonoBehaviour {

    public static bool m_TestModeFg = false;        // テストモード起動
    /// <summary>
    /// Static flags are shared across instances and scene loads. In Awake, m_DebugFg decides
    /// whether the DebugDraw component stays enabled, and in OnDebug whether it can be toggled at
    /// all.
    /// </summary>
    public static bool m_DebugFg = false;           // デバッグモード起動
	/// <summary>
	/// Copied from m_DebugFg once, when the type is initialised; it does not follow later changes
	/// to m_DebugFg.
	/// </summary>
	public static bool m_DebugDrawFg = m_DebugFg;		// デバッグモード起動
	public static bool m_DebugPCFg = false;		// PCでのデバッグ

    /// <summary>
    /// When on, every touch spawns an EF_TOUCH_POINT unit, even while a menu, pause or production
    /// blocks the tap itself.
    /// </summary>
    public bool m_TouchEffectFg = false;            //  タッチエフェクトのオンオフ

    // debug用
    public GameObject[] m_ActiveTestObjetc;         // シーンスタート直後に有効化するオブジェクト

    // オブジェクトの参照
    public GameObject m_TomatObject = null;    // 食べる野菜オブジェクト参照用

    /// <summary>
    /// Its ImageType is kept equal to the saved m_SpecialCurrent; GameProp re-syncs it on any frame
    /// where the two differ.
    /// </summary>
    public SpriteAnimation m_SpriteAnimation = null;

    // インタフェースの参照
    private UICtrl			UICtrlData = null;	// UI参照用
    private SoundCtrl		SoundCtrlData = null;	// ソウンド参照用
	private InputCtrl		InputCtrlData = null;	// 入力参照用

	private Camera			MainCamera = null;
	private Camera 			TomatCamera = null;
	private Camera  		UICamera = null;

    /// <summary>
    /// Amount credited by ReStartAPP for time away. GameProp shows it as a value effect once play
    /// is running and no menu is open, then sets it to 0.
    /// </summary>
    private ulong           m_ValueEffectReserv = 0;
    /// <summary>
    /// Seconds accumulated since the last one-second tick. GameProp resets it to 0 after each tick,
    /// and ReStartAPP resets it on resume.
    /// </summary>
    private float           m_last_time = 0.0f; //前の時間
    /// <summary>
    /// Counts EventTest calls that get past its menu and production checks; every 60th call rolls
    /// for bonus characters.
    /// </summary>
    private int             m_bonus_test_cnt = 0;

    //エンディングフラグ
    private bool            m_EndingFg = false;

    //メッセージ演出予約
    private string          m_MassageEffectReserv = string.Empty;

    /// <summary>
    /// 操作可能かどうか
    /// </summary>
    public bool GetOperateFg()
    {
        // Returns true unconditionally, so callers are never blocked by this check.
        return true;
    }

    /// <summary>
    /// Runs before Start. It disables debug drawing, fixes the frame rate, makes sure the fade
    /// singleton exists, arranges the hierarchy and caches controller references that TouchHitTest
    /// and the sound calls use later.
    /// </summary>
    void Awake()
    {
        // Requires a DebugDraw component on this object; GetComponent would return null otherwise.
        if(!m_DebugFg)
            GetComponent<DebugDraw>().enabled = false;

        // The one-second tick in GameProp sums Time.deltaTime, so the tick timing does not depend
        // on this rate; the rate only sets how often frames run.
        Application.targetFrameRate = 30;
        GameData.SceneInit(GameSceneType.INIT);

        // GameObject.Find only sees active objects. If no active SingletonManager exists, a new
        // one is built holding a FadeManager, which EndTitle later reaches through
        // SingletonMonoBehaviour<FadeManager>.Instance.
        if (!GameObject.Find("SingletonManager"))
        {
            var go = new GameObject("SingletonManager");
            go.AddComponent<FadeManager>();
        }

        SoundCtrlData = GameData.GetSoundCtrl ();
 	
        // シーンスタート直後に有効化するオブジェクトをここで有効化
        if (m_ActiveTestObjetc != null)
        {
            // Null entries in the inspector array are skipped. Objects already active stay active.
            for(int lop= 0; lop< m_ActiveTestObjetc.LongLength; lop++)
            {
                if (m_ActiveTestObjetc[lop])
                {
                    m_ActiveTestObjetc[lop].SetActive(true);
                }
            }
        }

        // Called before any CreateUnit call, because CreateUnit needs these group parents to exist
        // and returns null when its parent is missing.
        HierarchySetup();		// ヒエラルキーの整理

        UICtrlData = GameData.GetUICtrl();
        InputCtrlData = GameData.GetInputCtrl();

        TomatCamera = GameData.GetTomatoCamera();
        UICamera = GameData.GetUICamera();
    }

	/// <summary>
	/// 初期化
	/// </summary>
    void Start()
    {
        //共通
        StartCoroutine(GetPriceDataIE());

        //タイトルからゲームまでの待機時間
        GameData.SetOperationWaitTime(1f);
        //生産物の生成前の待機時間
        GameData.SetProductionWaitTime(1f);

        //シーンイニッシャライズ
        GameUpdate(GameUpdateType.START, 0, 0);

        // Both present icons start hidden. Each GameProp frame with play running and no menu open
        // then shows or hides them from the movie-ad reserves. The 1-second operation wait set
        // above is replaced at once by the 10-second wait in the START case of GameUpdate.
        GameData.Present00Object().SetActive(false);
        GameData.Present01Object().SetActive(false);
    }

	/// <summary>
	/// ゲームを更新
	/// </summary>
    void Update()
    {
        // On Android, holding the back key skips the whole frame, including the wait-timer updates
        // below.
        if (Application.platform == RuntimePlatform.Android)
        {
             if (Input.GetKey(KeyCode.Escape))
             {
                 return;
             }
        }

        // The wait timers advance before the pause check, so they keep counting down while the
        // game is paused.
        GameData.UpdateOpeWaitTime();
        GameData.UpdateProductionWaitTime();

        //ポーズ中
        if (GameData.IsPause())
        {
            // While paused, neither production nor touch handling runs.
            return;
        }

        // Production runs before touch handling, so a tap's counter change lands after this
        // frame's tick.
        GameProp();

        //  タッチ判定
        TouchHitTest();
    }

    /// <summary>
    /// マップ状態を更新
    /// </summary>
    public void GameProp()
    {
        // Nothing in GameProp runs while the operation wait is active, so production does not tick
        // during the title or after the ending.
        if (!GameData.IsOperation())
        {
            return;
        }

        //エンディング
        if (GetEndingFg())
        {
            // During the ending sequence production, unlocks and saves are frozen.
            return;
        }

        //１秒更新
        bool updateOneSec_fg = false;
        m_last_time += Time.deltaTime;
        if (m_last_time > 1.0f)
        {
            updateOneSec_fg = true;
        }
       
        // counts is the same object that AddTomat updates throughout this method, so per-second
        // totals and storage stay consistent within one frame.
        SaveLoadData save_data = GameData.GetSaveLoadData();
        SaveLoadData.CCountData counts = save_data.GetCountData();

        //時間リセット
        if (updateOneSec_fg)
        {
           counts.m_SecTomat = 0;
        }

        int open_farm_cnt = 0;
        // Only the currently selected farm (m_UpgradeCurrent) runs the visible tomato cycle. Every
        // other open farm harvests silently on a timer based on m_HarvestTime.
        int farm_id = save_data.GetSystemData().m_UpgradeCurrent;
        //畑毎に回収判定を調べる
        for (int lop = 0; lop < SaveLoadData.GetUpgradeCntMax(); lop++)
        {
            SaveLoadData.CUpgradeData upgread_data = save_data.GetUpgradeData(lop);

            // Farms that are locked, or unlocked but still at level 0, neither produce nor count
            // toward open_farm_cnt, which drives background unlocks in EventTest.
            if (!upgread_data.m_Fg)
            {
                continue;
            }

            if (upgread_data.m_Level == 0)
            {
                continue;
            }

            //開かれた畑をカウント
            open_farm_cnt++;

            int reset_cnt = 0;
            // Snapshot of the harvest count before the slot loop, used after the loop to tell
            // whether any slot was harvested on this pass.
            int last_harvest_cnt = upgread_data.m_LastHarvestCnt;
            //トマト毎に回収判定を調べる
            for (int lop2 = 0; lop2 < upgread_data.m_TomatoStatus.Length; lop2++)
            {
                // Per-slot state machine. On the selected farm, NULL becomes AppearanceReserv and
                // Wait becomes DisappearReserv, here. GetResult and AutoResult are set outside
                // this method and are harvested here, returning the slot to NULL.
                switch (upgread_data.m_TomatoStatus[lop2])
                {
                    //---トマト判定
                    case SaveLoadData.CUpgradeData.STTYPE.NULL:
                        {
                            DateTime time;
                            // Selected farm: each slot waits GetFAPWait seconds from its own
                            // timestamp, then is queued to appear, and its timestamp is reset so
                            // the appearance is timed from now.
                            if (farm_id == lop)
                            {
                                time = upgread_data.m_TomatoTime[lop2].AddSeconds(GameParameter.GetFAPWait(lop, upgread_data.m_Level));
                                if (time < GameData.GetNowDayTime())
                                {
                                    upgread_data.m_TomatoTime[lop2] = GameData.GetNowDayTime();
                                    upgread_data.m_TomatoStatus[lop2] = SaveLoadData.CUpgradeData.STTYPE.AppearanceReserv;
                                }
                            }
                            else
                            {
                                // Non-selected farm: slots share m_HarvestTime. The first slot to
                                // expire resets it to now, so any later slot in the same pass
                                // compares against the new time and, with a positive wait, will
                                // not also expire.
                                time = upgread_data.m_HarvestTime.AddSeconds(GameParameter.GetFAPWait(lop, upgread_data.m_Level));
                                if (time < GameData.GetNowDayTime())
                                {
                                    upgread_data.m_LastHarvestCnt++;
                                    // Keeps m_LastHarvestCnt at most one less than the slot count.
                                    // Example: with 5 slots, a count of 5 is pulled back to 4.
                                    if (upgread_data.m_TomatoTime.Length - 1 < upgread_data.m_LastHarvestCnt)
                                    {
                                        upgread_data.m_LastHarvestCnt = upgread_data.m_TomatoTime.Length - 1;
                                    }

                                    upgread_data.m_HarvestTime = GameData.GetNowDayTime();
                                    upgread_data.m_TomatoTime[lop2] = GameData.GetNowDayTime();
                                    upgread_data.m_TomatoStatus[lop2] = SaveLoadData.CUpgradeData.STTYPE.Wait;
                                }
                            }
                        }
                        break;

                    //---トマト待機
                    case SaveLoadData.CUpgradeData.STTYPE.Wait:
                        {
                            // Wait slots only expire on the selected farm. On other farms they
                            // stay in Wait, because nothing in this loop moves them on.
                            DateTime time = upgread_data.m_TomatoTime[lop2];

                            if (farm_id == lop)
                            {
                                // A slot that has been visible longer than GetFAPLifeTime is
                                // queued to disappear; one still inside its lifetime only bumps
                                // reset_cnt.
                                if (time.AddSeconds(GameParameter.GetFAPLifeTime(lop, upgread_data.m_Level)) < GameData.GetNowDayTime())
                                {
                                    upgread_data.m_TomatoStatus[lop2] = SaveLoadData.CUpgradeData.STTYPE.DisappearReserv;
                                }
                                else
                                {
                                    reset_cnt++;
                                }
                            }
                        }
                        break;

                    //---トマトリザルト登録
                    case SaveLoadData.CUpgradeData.STTYPE.GetResult:
                        // A harvest triggered by the player shows the value effect. The AutoResult
                        // branch below credits the same amount through DoHarvest without the
                        // effect.
                        DoHarvest(lop, lop2, true);
                        // Each harvested slot decrements the count that the silent timer path
                        // increments, so the count tracks slots harvested but not yet consumed.
                        upgread_data.m_LastHarvestCnt--;
                        upgread_data.m_TomatoStatus[lop2] = SaveLoadData.CUpgradeData.STTYPE.NULL;
                        upgread_data.m_TomatoTime[lop2] = GameData.GetNowDayTime();
                        break;

                    //---トマトリザルト登録
                    case SaveLoadData.CUpgradeData.STTYPE.AutoResult:
                        DoHarvest(lop, lop2, false);
                        upgread_data.m_LastHarvestCnt--;
                        upgread_data.m_TomatoStatus[lop2] = SaveLoadData.CUpgradeData.STTYPE.NULL;

                        upgread_data.m_TomatoTime[lop2] = GameData.GetNowDayTime();
                        break;
                    //---トマト登場
                    case SaveLoadData.CUpgradeData.STTYPE.AppearanceReserv:
                    case SaveLoadData.CUpgradeData.STTYPE.Appearance:
                    case SaveLoadData.CUpgradeData.STTYPE.DisappearReserv:
                    case SaveLoadData.CUpgradeData.STTYPE.Disappear:
                        // If the selected farm changed while a slot was mid-animation, the slot on
                        // the now-unselected farm is reset to NULL and restarts its timer.
                        if (farm_id != lop)
                        {
                            upgread_data.m_TomatoTime[lop2] = GameData.GetNowDayTime();
                            upgread_data.m_TomatoStatus[lop2] = SaveLoadData.CUpgradeData.STTYPE.NULL;
                        }
                        break;

                    default:
                        break;
                }
            }

            //ハーベストカウントを加算したら
            if (last_harvest_cnt != upgread_data.m_LastHarvestCnt)
            {
                // Only the selected farm has its shared harvest timer restarted when a harvest
                // happened on this pass; non-selected farms already reset it in the NULL branch.
                if (farm_id == lop)
                {
                    upgread_data.m_HarvestTime = GameData.GetNowDayTime();
                }
            }

            //リセット処理
            if (updateOneSec_fg)
            {
                    ulong add_value = CallAddTomato(lop);
                    counts.AddTomat(add_value, 1);
                    counts.m_SecTomat += add_value;
            }
        }

        //期限切れ
        if (updateOneSec_fg)
        {
            // Starts the next one-second window. Any time past 1.0 is discarded.
            m_last_time = 0.0f;

            //1秒あたりのトマト数
            if (counts.m_OldStorageTomat < counts.GetStorageTomat())
            {
                // When storage grew over the last second, the measured growth replaces the summed
                // farm output, so taps, bonuses and purchases also count. Example: old storage
                // 100, new 130 gives 30. The strict < check keeps the unsigned subtraction from
                // going below zero.
                counts.m_SecTomat = counts.GetStorageTomat() - counts.m_OldStorageTomat;
            }

            //イベント判定
            EventTest(open_farm_cnt);

            // Records this tick's storage as the baseline for the next tick's growth check.
            counts.m_OldStorageTomat = counts.GetStorageTomat();
        }

        //キャラクターの更新
        if (m_SpriteAnimation.ImageType != save_data.GetSystemData().m_SpecialCurrent)
        {
            // Any out-of-range saved character index, negative or at least GetSpecialCntMax, is
            // forced to 0 before it is used as the image type.
            if (save_data.GetSystemData().m_SpecialCurrent < 0 || save_data.GetSystemData().m_SpecialCurrent >= SaveLoadData.GetSpecialCntMax())
            {
                save_data.GetSystemData().m_SpecialCurrent = 0;
            }
            m_SpriteAnimation.ImageType = save_data.GetSystemData().m_SpecialCurrent;
        }

        // Deferred effects run only while play is active and no UI menu is open, so values queued
        // in a menu show once it closes.
        if (GameData.IsOperation() && !GameData.IsUIMenu())
        {
            //復帰演出
            if (m_ValueEffectReserv > 0)
            {                
                // Shows the away-time credit that ReStartAPP already added to the counters; this
                // only displays it.
                Debug.Log("m_ValueEffectReserv " + m_ValueEffectReserv.ToString());
                SetValueEffect(m_ValueEffectReserv, false, 1);
                m_ValueEffectReserv = 0;
            }

            //課金購入
            ulong purchaseM = GameData.GetSaveLoadData().GetEventData().m_PurchaseMReserv00;
            // Each of the six purchase reserves is filled by GameUpdate(ItemPurchaseM). Here the
            // amount is shown with the alternate effect style, credited with tag 4, and set back
            // to 0, so each purchase is credited once.
            if (purchaseM > 0)
            {
                SetValueEffect(purchaseM, false, 1);

                // 99 is passed as the particle index for every purchase credit.
                GameData.PlayParticle(99);                
                GameData.GetSaveLoadData().GetCountData().AddTomat(purchaseM, 4);
                GameData.GetSaveLoadData().GetEventData().m_PurchaseMReserv00 = 0;
            }
            //課金購入
            purchaseM = GameData.GetSaveLoadData().GetEventData().m_PurchaseMReserv01;
            if (purchaseM > 0)
            {
                SetValueEffect(purchaseM, false, 1);

                GameData.PlayParticle(99);
                GameData.GetSaveLoadData().GetCountData().AddTomat(purchaseM, 4);
                GameData.GetSaveLoadData().GetEventData().m_PurchaseMReserv01 = 0;
            }
            //課金購入
            purchaseM = GameData.GetSaveLoadData().GetEventData().m_PurchaseMReserv02;
            if (purchaseM > 0)
            {
                SetValueEffect(purchaseM, false, 1);
                GameData.PlayParticle(99);
                GameData.GetSaveLoadData().GetCountData().AddTomat(purchaseM, 4);
                GameData.GetSaveLoadData().GetEventData().m_PurchaseMReserv02 = 0;
            }
            //課金購入
            purchaseM = GameData.GetSaveLoadData().GetEventData().m_PurchaseMReserv03;
            if (purchaseM > 0)
            {
                SetValueEffect(purchaseM, false, 1);
                GameData.PlayParticle(99);
                GameData.GetSaveLoadData().GetCountData().AddTomat(purchaseM, 4);
                GameData.GetSaveLoadData().GetEventData().m_PurchaseMReserv03 = 0;
            }
            //課金購入
            purchaseM = GameData.GetSaveLoadData().GetEventData().m_PurchaseMReserv04;
            if (purchaseM > 0)
            {
                SetValueEffect(purchaseM, false, 1);
                GameData.PlayParticle(99);
                GameData.GetSaveLoadData().GetCountData().AddTomat(purchaseM, 4);
                GameData.GetSaveLoadData().GetEventData().m_PurchaseMReserv04 = 0;
            }
            //課金購入
            purchaseM = GameData.GetSaveLoadData().GetEventData().m_PurchaseMReserv05;
            if (purchaseM > 0)
            {
                SetValueEffect(purchaseM, false, 1);
                GameData.PlayParticle(99);
                GameData.GetSaveLoadData().GetCountData().AddTomat(purchaseM, 4);
                GameData.GetSaveLoadData().GetEventData().m_PurchaseMReserv05 = 0;
            }
            //プレゼント
            ulong moviead = GameData.GetSaveLoadData().GetEventData().m_MovieAdReserv00;
            // A non-zero movie-ad reserve means bonus characters are waiting to be claimed through
            // OnPresentButton(6); the icon stays visible until that button clears the reserve.
            if (moviead > 0)
            {
                GameData.Present00Object().SetActive(true);                 
            }
            else
            {
                GameData.Present00Object().SetActive(false);
            }
            //プレゼント
            moviead = GameData.GetSaveLoadData().GetEventData().m_MovieAdReserv01;
            if (moviead > 0)
            {
                GameData.Present01Object().SetActive(true);
            }
            else
            {
                GameData.Present01Object().SetActive(false);
            }
            //メッセージ演出           
            if (m_MassageEffectReserv != string.Empty)
            {
                // Shows a message queued by GameUpdate(MASSAGE_EFFECT) and clears it. Only the
                // last message queued before this frame is shown.
                SetMassageEffect(m_MassageEffectReserv, false);
                m_MassageEffectReserv = string.Empty;
            }
        }

        if (updateOneSec_fg)
        {
            // Saves once per one-second tick, but only on ticks that pass the operation and ending
            // checks at the top.
            GameData.SaveData();
        }

    }

    /// <summary>
    /// Credits production for time spent away from the game. It is called when the START case runs
    /// and whenever the app resumes from pause.
    /// </summary>
    void ReStartAPP()
    {
        // Restarts the tick window so the first tick after resume is not cut short by time left
        // over from before.
        m_last_time = 0;

        //差分時間を測ってトマト数加算
        SaveLoadData save_data = GameData.GetSaveLoadData ();        

        //差分時間測定
        System.TimeSpan diff = System.DateTime.Now.Subtract(save_data.GetSystemData().m_SaveTime);
        // Time away is measured from the saved m_SaveTime against the device's local clock.
        float totalsec = (float)diff.TotalSeconds;
        // Caps the offline credit. Example: if the cap is 3600 and the app was away for 10000
        // seconds, only 3600 seconds are credited.
        if (totalsec > GameParameter.GetSleepWaitMax())
        {
            totalsec = GameParameter.GetSleepWaitMax();
        }

        SaveLoadData.CCountData counts = save_data.GetCountData ();
        // Per-second total output times elapsed seconds, truncated to whole units. Example: 5 per
        // second for 120.5 seconds gives 602.
        ulong add_value = (ulong)((float)GameData.GetSECTotalTomatoValue() * totalsec);
        counts.AddTomat(add_value, 2);
        // The credited amount is displayed later by GameProp instead of here, so the effect only
        // appears once play is running and no menu is open.
        m_ValueEffectReserv = add_value;
        Debug.Log(" ReStartAPP() " + m_ValueEffectReserv.ToString());

        //起動時の景色変更
        GameObject obj = GameData.GetFarObject(save_data.GetSystemData().m_UpgradeCurrent);
        // Farms without a scenery object are skipped.
        if (obj != null)
        {
            obj.GetComponent<FarCtrlBase>().ChangeFar();
        }

        // Saves right after crediting, so the new save time and counters are stored together.
        GameData.SaveData();
    }

    /// <summary>
    /// Credits one harvested slot with the farm's per-second value, tagged 1. When effect_fg is
    /// set, a value effect is also spawned. lop2 is not used.
    /// </summary>
    private void DoHarvest(int f_id, int lop2, bool effect_fg)
    {
        SaveLoadData save_data = GameData.GetSaveLoadData();
        SaveLoadData.CCountData counts = save_data.GetCountData();

        ulong add_value = CallAddTomato(f_id);
        counts.AddTomat(add_value, 1);

        if (effect_fg)
        {
            SetValueEffect(add_value, true);
        }
    }

    /// <summary>
    /// Returns the value for farm f_id. fg 1 gives the tap value at that farm's level; any other fg
    /// gives the farm's per-second value. The result is not added to the counters here.
    /// </summary>
    ulong CallAddTomato(int f_id, int fg = 0)
    {
        SaveLoadData save_data = GameData.GetSaveLoadData();
        SaveLoadData.CCountData counts = save_data.GetCountData();
        SaveLoadData.CUpgradeData upgread_data = save_data.GetUpgradeData(f_id);

        ulong ret_num = 0;

        if (fg == 1)
        {
            ret_num = GameData.GetFarTapTomatoValue(upgread_data.m_Level);
        }
        else
        {
            ret_num = GameData.GetFarSECTomatoValue(f_id, upgread_data.m_Level, true);
        }

        return ret_num;
    }
   
	/// <summary>
	/// Pausing saves immediately, and resuming credits the time spent paused through ReStartAPP.
	/// </summary>
	void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus)
		{
			GameData.SaveData();
			Debug.Log("applicationWillResignActive or onPause");
		}
		else
		{
			ReStartAPP();
		}
	}

    /// <summary>
    /// Saves one last time when the application quits.
    /// </summary>
    void OnApplicationQuit()
    {
        GameData.SaveData();
    }

    /// <summary>
    /// ゲーム状態更新
    /// </summary>
    public void GameUpdate(GameUpdateType fg)
    {
        // Convenience overloads all forward to the four-argument GameUpdate with 0 and an empty
        // string as defaults.
        GameUpdate(fg, 0, 0, string.Empty);
    }

    /// <summary>
    /// ゲーム状態更新
    /// </summary>
    public void GameUpdate(GameUpdateType fg, int param00, int param01 = 0)
    {
        GameUpdate(fg, param00, param01, string.Empty);
    }

    /// <summary>
    /// ゲーム状態更新
    /// </summary>
    public void GameUpdate(GameUpdateType fg, string param_str00)
    {
        GameUpdate(fg, 0, 0, param_str00);
    }

    /// <summary>
    /// ゲーム状態更新
    /// </summary>
    public void GameUpdate(GameUpdateType fg, int param00, int param01, string param_str00)
    {
        // Central dispatcher for scene and game events. Unknown types, and the types with empty
        // cases, do nothing.
        switch (fg)
        {
            case GameUpdateType.FORMAT:
                break;

            case GameUpdateType.NULL:
                break;

            // Boot sequence: load title data, hold input for 10 seconds, sync the character image,
            // start the title coroutine, which switches to GAME after about 7.5 seconds, and
            // credit the time away.
            case GameUpdateType.START:
                
                //次のデータ取り込み
                GameData.SceneInit(GameSceneType.TITLE);

                //タイトルからゲームまでの待機時間
                GameData.SetOperationWaitTime(10f);
                
                // Set directly here because GameProp, which keeps this in sync, does not run until
                // the operation wait ends.
                m_SpriteAnimation.ImageType = GameData.GetSaveLoadData().GetSystemData().m_SpecialCurrent;
                //おもてなし
                StartCoroutine(StartTitle());
                ReStartAPP();

                // ヒエラルキーに配置されたUNITを検索
                GameObject FieldObject = GameData.GetFieldObject();
                Transform FieldTransform = FieldObject.transform;
                // Searches inactive children too, so disabled placed units are also found.
                UnitCtrl[] UnitObjetc = FieldTransform.GetComponentsInChildren<UnitCtrl>(true);
                foreach (UnitCtrl UnitData in UnitObjetc)
                {
                    // Each placed unit that has not been initialised is configured from its kind's
                    // parameters and then replaced by a new prefab instance with the same position
                    // and scale.
                    if (!UnitData.m_InitFg)
                    {
                        CUnitParamData unit_param = GameParameter.GetUnitParamData(UnitData.m_UnitKind);
                        UnitData.m_SpriteType = unit_param.m_PType;

						// Activated before GetActiveFg is checked, so the unit's own active flag
						// decides whether UnitSetUp runs.
						UnitData.gameObject.SetActive(true);
						if (UnitData.GetActiveFg()) {
							UnitData.UnitSetUp (unit_param.m_Type, unit_param.m_Kind, true);
						}

						// The copy is made through CreateUnit, so it is parented under the group
						// for its kind, with z taken from that group.
						GameObject UnitCopydata = CreateUnit(UnitData.transform.position, UnitData.transform.localScale, unit_param.m_Kind);

                        UnitCtrl UnitCopyCtrl = UnitCopydata.GetComponent<UnitCtrl>();					
                        UnitCopyCtrl.m_ImageAnimeTim = 1f;
	
	                }
                }

                // Every unit found, initialised or not, is destroyed, so only the copies made
                // above remain.
                foreach (UnitCtrl UnitData in UnitObjetc)
                {
                    UnityEngine.Object.DestroyObject(UnitData.gameObject);
                }

                break;

            case GameUpdateType.GAME:
                // Ends the operation wait at once so play can start.
                GameData.SetOperationWaitTime(0);  //ゲームにスキップ

                //次のデータ取り込み
                GameData.SceneInit(GameSceneType.FIELD);
                break;

            case GameUpdateType.SCORE:
                //次のデータ取り込み
                GameData.SceneInit(GameSceneType.SCORE);
                break;

            case GameUpdateType.ENDING:
                // Once the ending has finished, m_PlayStatus is 999 and this case does nothing.
                // EventTest can still request the ending every tick while its condition holds.
                if (GameData.GetSaveLoadData().GetSystemData().m_PlayStatus != 999)
                {
                    StartCoroutine(EndTitle());
                }
                break;

            case GameUpdateType.HOME:
                break;

            case GameUpdateType.TAP_TOMAT:
                SaveLoadData data_save = GameData.GetSaveLoadData();
                SaveLoadData.CCountData tap_count = data_save.GetCountData();
                // A tap credits the tap value at farm 0's level, tagged 0, and increases the saved
                // tap count and the static face tap count.
                tap_count.AddTomat(CallAddTomato(0, 1), 0);
                tap_count.m_TapCount++;
                GameData.m_FaceTapCnt++;
                break;

            case GameUpdateType.MASSAGE_EFFECT:
                // Stored only; GameProp shows it on the next frame with play running and no menu
                // open.
                m_MassageEffectReserv = param_str00;
                break;

            case GameUpdateType.TAP_BONUS:
                SaveLoadData.CCountData bounus_count = GameData.GetSaveLoadData().GetCountData();
                // Bonus is the per-second total times the bonus rate, with a minimum of 1.
                // Example: 12 per second times a rate of 30 gives 360; with 0 per second the bonus
                // is 1.
                ulong add_num = GameData.GetSECTotalTomatoValue() * GameParameter.GetBonusRa();
                if (add_num == 0)
                {
                    add_num = 1;
                }
                bounus_count.AddTomat(add_num, 3);
                GameData.GetGameSceneManager().SetValueEffect(add_num, false);
                GameData.GetTomatObject().GetComponent<TomatoCtrl>().DoParticle();
                break;

            case GameUpdateType.FARM_LEVELUP:
                // Called after the level change, so a level of 1 means the farm has just been
                // opened; analytics receives the 1-based farm index.
                if (GameData.GetSaveLoadData().GetUpgradeData(param00).m_Level == 1)
                {
                    GameData.SetAnalyticsData(6, (param00 + 1));
                }
                break;

            case GameUpdateType.BG_CHENGE:                                
                GameData.GetSoundCtrl().PlaySE(GameSEType.ChengeBG);
                GameData.GetTomatObject().GetComponent<TomatoCtrl>().ChangeBG(param00);
                break;

            case GameUpdateType.CHARA_CHENGE:
                // GameProp sets ImageType back to the saved m_SpecialCurrent on the next frame if
                // the two differ, so this value only lasts if it matches the save.
                if (m_SpriteAnimation.ImageType != param00)
                {
                    m_SpriteAnimation.ImageType = param00;
                }
                break;

            case GameUpdateType.ItemPurchase:
                //畑ブーストの初期化＆アイテムによる効果代入
                for(int lop= 0; lop < SaveLoadData.GetUpgradeCntMax(); lop++)
                {
                    // Boosts are rebuilt from scratch on every call, so repeated purchases never
                    // count an item twice.
                    GameData.GetSaveLoadData().GetUpgradeData(lop).m_AccumulationEffect = 0;
                }
                for (int lop = 0; lop < SaveLoadData.GetItemCntMax(); lop++)
                {
                    if (!GameData.GetSaveLoadData().GetItemData(lop).m_UseFg)
                    {
                        continue;
                    }
                    ExcelData_BodyParam.ItemParam param = GameData.GetShopItemPrameter(lop);
                    // Each item in use adds its EffectContents to its farm. Example: two items in
                    // use on farm 2 with 5 and 10 give farm 2 a boost of 15.
                    GameData.GetSaveLoadData().GetUpgradeData(param.FarmID).m_AccumulationEffect += param.EffectContents;                
                }
                break;
            case GameUpdateType.ItemPurchaseM:
                // param00 selects the purchase row: 0 to 2 grant a fixed amount, 3 to 5 grant
                // hours of production, and 6 and 7 queue movie-ad bonus characters. Indexes
                // outside 0 to 7 change nothing.
                ulong add_num2 = 60;
                ExcelData_BodyParam.AccountingParam param2 = GameData.GetAccountingPrameter(param00);

                //課金アイテムの購入
                switch (param00)
                {
                    //プラチナプレミアムパス
                    case 0:
                        // Fixed grants store EffectContents as the reserve that GameProp credits,
                        // and set the matching purchased flag used by achievement condition 17.
                        add_num2 = (ulong)param2.EffectContents;
                        GameData.GetSaveLoadData().GetEventData().m_PurchaseMReserv00 = add_num2;
                        GameData.GetSaveLoadData().GetCountData().m_PurchaseM00 = true;
                        break;
                    case 1:
                        add_num2 = (ulong)param2.EffectContents;
                        GameData.GetSaveLoadData().GetEventData().m_PurchaseMReserv01 = add_num2;
                        GameData.GetSaveLoadData().GetCountData().m_PurchaseM01 = true;
                        break;
                    case 2:
                        add_num2 = (ulong)param2.EffectContents;
                        GameData.GetSaveLoadData().GetEventData().m_PurchaseMReserv02 = add_num2;
                        GameData.GetSaveLoadData().GetCountData().m_PurchaseM02 = true;
                        break;
                    case 3:
                        // Hours of production: EffectContents hours times 3600, truncated, times
                        // the current per-second total. Example: 2 hours at 5 per second gives
                        // 7200 * 5 = 36000.
                        add_num2 = (ulong)((param2.EffectContents * 3600f)) * GameData.GetSECTotalTomatoValue();
                        GameData.GetSaveLoadData().GetEventData().m_PurchaseMReserv03 = add_num2;
                        GameData.GetSaveLoadData().GetCountData().m_PurchaseM03 = true;
                        break;
                    case 4:
                        add_num2 = (ulong)((param2.EffectContents * 3600f)) * GameData.GetSECTotalTomatoValue();
                        GameData.GetSaveLoadData().GetEventData().m_PurchaseMReserv04 = add_num2;
                        GameData.GetSaveLoadData().GetCountData().m_PurchaseM04 = true;
                        break;
                    case 5:
                        add_num2 = (ulong)((param2.EffectContents * 3600f)) * GameData.GetSECTotalTomatoValue();
                        GameData.GetSaveLoadData().GetEventData().m_PurchaseMReserv05 = add_num2;
                        GameData.GetSaveLoadData().GetCountData().m_PurchaseM05 = true;
                        break;

                    //ムービー広告を見て応援
                    case 6:
                        // Characters are granted only if more than two hours have passed since the
                        // last watch of this slot.
                        if (GameData.GetSaveLoadData().GetEventData().m_MovieAdTime00.AddHours(2) < GameData.GetNowDayTime())
                        {
                            GameData.GetSaveLoadData().GetEventData().m_MovieAdReserv00 = (ulong)(param2.EffectContents);
                        }
                        // The watch time is updated even when nothing was granted, so watching
                        // again inside the two hours restarts the two-hour window.
                        GameData.GetSaveLoadData().GetEventData().m_MovieAdTime00 = GameData.GetNowDayTime(); 
                        GameData.GetSaveLoadData().GetCountData().m_MovieAd00 = true;
                        break;
                    case 7:
                        if (GameData.GetSaveLoadData().GetEventData().m_MovieAdTime01.AddHours(2) < GameData.GetNowDayTime())
                        {
                            GameData.GetSaveLoadData().GetEventData().m_MovieAdReserv01 = (ulong)(param2.EffectContents);
                        }
                        GameData.GetSaveLoadData().GetEventData().m_MovieAdTime01 = GameData.GetNowDayTime();
                        GameData.GetSaveLoadData().GetCountData().m_MovieAd01 = true;
                        break;
                    default:
                        break;

                }
                break;

            case GameUpdateType.SNSFEED:
                //ツイッター・FBイベント
                if (GameData.GetSaveLoadData().GetEventData().m_LastSNSFeedTime.AddHours(24) < GameData.GetNowDayTime())
                {
                }
                // The SNS feed timestamp is updated on every call, whatever the 24-hour check
                // gives.
                GameData.GetSaveLoadData().GetEventData().m_LastSNSFeedTime = GameData.GetNowDayTime();
                break;

            case GameUpdateType.FIRSTPLAY_TEST:
                //初回起動なら初回起動カウントを設定
                if (GameData.GetSaveLoadData().GetSystemData().m_PlayCount == 0)
                {
                   // Achievement condition 0 checks m_PlayCount > 0, so this marks the first play
                   // for it.
                   GameData.GetSaveLoadData().GetSystemData().m_PlayCount = 1;
                }
                break;

            case GameUpdateType.URL:
                break;
            
            case GameUpdateType.TEST:
                // Starts the ending directly, skipping the m_PlayStatus check of the ENDING case;
                // the m_EndingFg guard in EndTitle still applies.
                StartCoroutine(EndTitle());
                break;

            case GameUpdateType.TEST2:
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// ヒエラルーキーの整理
    /// </summary>
    static public bool HierarchySetup()
    {
        bool in_fg = false;
        GameObject main_obj = null;

        // The root's name comes from the unit path for UNITKIND.NULL. GameObject.Find only sees
        // active objects, so an inactive root leads to a second one being created.
        string path = GameParameter.GetUnitSetPath(UNITKIND.NULL);
        GameObject obj = GameObject.Find(path);
        if (obj == null)
        {
            obj = new GameObject(path);
        }
        Vector3 vec_temp = obj.transform.position;
        main_obj = obj;

        // オブジェクトを配置
        path = "MapObjeBack";
        obj = GameObject.Find(path);
        if (obj == null)
        {
            obj = new GameObject(path);
        }
        vec_temp = obj.transform.position;
        // Only z is taken from the root; x and y keep the group's existing world position, because
        // position is set after parenting.
        vec_temp.z = main_obj.transform.position.z;
        obj.transform.parent = main_obj.transform;
        obj.transform.position = vec_temp;

        // オブジェクトを配置
        path = "MapObje";
        obj = GameObject.Find(path);
        if (obj == null)
        {
            obj = new GameObject(path);
        }
        vec_temp = obj.transform.position;
        vec_temp.z = main_obj.transform.position.z;
        obj.transform.parent = main_obj.transform;
        obj.transform.position = vec_temp;

        // オブジェクトを配置
        path = "Gimic";
        obj = GameObject.Find(path);
        if (obj == null)
        {
            obj = new GameObject(path);
        }
        vec_temp = obj.transform.position;
        vec_temp.z = main_obj.transform.position.z;
        obj.transform.parent = main_obj.transform;
        obj.transform.position = vec_temp;

        // オブジェクトを配置
        path = "Chara";
        obj = GameObject.Find(path);
        if (obj == null)
        {
            obj = new GameObject(path);
        }
        vec_temp = obj.transform.position;
        vec_temp.z = main_obj.transform.position.z;
        obj.transform.parent = main_obj.transform;
        obj.transform.position = vec_temp;

        // オブジェクトを配置
        path = "Cursor";
        obj = GameObject.Find(path);
        if (obj == null)
        {
            obj = new GameObject(path);
        }
        vec_temp = obj.transform.position;
        vec_temp.z = main_obj.transform.position.z;
        obj.transform.parent = main_obj.transform;
        obj.transform.position = vec_temp;

        // オブジェクトを配置
        path = "Effect";
        obj = GameObject.Find(path);
        if (obj == null)
        {
            obj = new GameObject(path);
        }
        vec_temp = obj.transform.position;
        // Effect sits 5 units lower in z than the other groups, so depth-sorted rendering can
        // place effects in front of units.
        vec_temp.z = main_obj.transform.position.z - 5;
        obj.transform.parent = main_obj.transform;
        obj.transform.position = vec_temp;

        return in_fg;
    }

    /// <summary>
    /// Dispatches the current input state: swipes and touches on the tomato layer go to TomatoCtrl,
    /// and other states do nothing. The result is always false.
    /// </summary>
    private bool TouchHitTest()
	{
		bool touch_fg = false;

		// Swipes are ignored while a menu is open, during pause or production, or while the
		// operation wait is active.
		if (InputCtrlData.GetTouchStatus () == InputCtrl.TouchStatus.SWAIP) {

            if (GameData.IsUIMenu())
            {
                return touch_fg;
            }

            //ポーズ中
            if (GameData.IsPause() || GameData.IsProduction() || !GameData.IsOperation())
            {
                return touch_fg;
            }         

            Vector2 vec = InputCtrlData.GetToutchPos ();

			// The ray is cast from the tomato camera, so hits are only found on objects that
			// camera sees.
			Ray ray = TomatCamera.ScreenPointToRay (new Vector3 (vec.x, vec.y, 0.0f));
			RaycastHit raycastHit = new RaycastHit ();

			if(Physics.Raycast(ray,out raycastHit)){
				GameObject Target_obj = raycastHit.collider.gameObject;
				// Only the tomato layer counts. Whatever was hit, the action goes to the
				// TomatoCtrl on m_TomatObject, not to the object hit.
				if (Target_obj.layer == LayerMask.NameToLayer ("tomato")) {
					TomatoCtrl tomat_ctrl = m_TomatObject.GetComponent<TomatoCtrl> ();
					// The horizontal swipe movement decides the swipe; its result is not used.
					if (tomat_ctrl.SwipeTomat (InputCtrlData.GetMoveVec().x)) {
					}
				}
			}

		} else if (InputCtrlData.GetTouchStatus () == InputCtrl.TouchStatus.TOUCH) {

            Vector3 world_vec = InputCtrlData.GetWoldToutchPos();
            Vector2 vec = InputCtrlData.GetToutchPos ();

            // The touch effect is spawned before the menu and pause checks, so it also shows on
            // blocked touches.
            if(m_TouchEffectFg)
                CreateUnit(world_vec, UNITKIND.EF_TOUCH_POINT);

            if (GameData.IsUIMenu())
            {
                return touch_fg;
            }

            //ポーズ中
            if (GameData.IsPause() || GameData.IsProduction() || !GameData.IsOperation())
            {
                return touch_fg;
            }

            bool doHit_fg = false;
            
            if(!doHit_fg)
            {
                Ray ray = TomatCamera.ScreenPointToRay(new Vector3(vec.x, vec.y, 0.0f));
                RaycastHit raycastHit = new RaycastHit();

                if (Physics.Raycast(ray, out raycastHit))
                {
                    GameObject Target_obj = raycastHit.collider.gameObject;

                    if (Target_obj.layer == LayerMask.NameToLayer("tomato"))
                    {
                        TomatoCtrl tomat_ctrl = m_TomatObject.GetComponent<TomatoCtrl>();
                        // The tap sound plays only when TouchTomat reports that the tap took
                        // effect.
                        if (tomat_ctrl.TouchTomat())
                        {
                            SoundCtrlData.PlaySE(GameSEType.TomatTap);
                        }
                    }
                }
            }

        } else if (InputCtrlData.GetTouchStatus () == InputCtrl.TouchStatus.TOUCHUP) {

		} else if (InputCtrlData.GetTouchStatus () == InputCtrl.TouchStatus.DOUBLETAP) {
		}

		// TOUCHUP and DOUBLETAP have no handling, so they fall through to this result.
		return touch_fg;
    }

    /// <summary>
    /// プレハブからオブジェクトを作成
    /// </summary>
    public GameObject CreateUnit(Vector3 vec, UNITKIND kind)
    {
        // Default scale is (1, 1, 1).
        return CreateUnit(vec, new Vector3(1,1,1), kind);
    }

    /// <summary>
    /// プレハブからオブジェクトを作成
    /// </summary>
    public GameObject CreateUnit(Vector3 vec, Vector3 scale, UNITKIND kind)
    {
        GameObject ret_obj = null;
        
		CUnitParamData unit_param = GameParameter.GetUnitParamData(kind);        
		// The parent group is looked up by kind. If it is missing or inactive, its path is logged
		// and null is returned.
		GameObject root_parent = GameObject.Find(GameParameter.GetUnitSetPath(kind));
        if (root_parent == null)
        {
			Debug.Log(GameParameter.GetUnitSetPath(kind));
            return ret_obj;
        }

        // The prefab is loaded from Resources by prefab type; a missing prefab logs the path and
        // returns null.
        GameObject prefab_obj = Resources.Load(GameParameter.GetUnitPrefabPath(unit_param.m_PrefabType)) as GameObject;
        if (prefab_obj == null)
        {
            Debug.Log(GameParameter.GetUnitPrefabPath(unit_param.m_PrefabType));
            return ret_obj;
        }
        // z is taken from the parent group, so the depth comes from the group, not from the z the
        // caller passed.
        vec.z = root_parent.transform.position.z;

		ret_obj = Instantiate(prefab_obj, vec, Quaternion.identity) as GameObject;
        ret_obj.transform.localScale = scale;

		if (ret_obj == null) {
			return ret_obj;
		}

        UnitCtrl unitCtrl = ret_obj.gameObject.GetComponent<UnitCtrl>();
        unitCtrl.m_TypeLabel = unit_param.m_Label;
        unitCtrl.m_SpriteType = unit_param.m_PType;
        unitCtrl.m_ChangePram = unit_param.m_ChangePram;
        // Label, sprite type and change parameter are copied before UnitSetUp, so setup sees the
        // configured values.
        unitCtrl.UnitSetUp(GameParameter.GetUnitType(kind), kind, true);

		// Instances are named after the enum value, so several units of the same kind share a
		// name.
		ret_obj.name = kind.ToString();
		
        // Water gimmicks go on the Effect layer.
        if (unit_param.m_Type == UNITTYPE.GIMMICK_WATER)
        {
            //  水はイベントをカウントしない
            ret_obj.layer = LayerMask.NameToLayer("Effect"); ;
        }

		Rigidbody rigidbody = ret_obj.GetComponent<Rigidbody>();
		if (rigidbody) {
			// A kind flagged m_Kinematic gets isKinematic = false, so physics moves it; any other
			// kind is kinematic.
			rigidbody.isKinematic = !unit_param.m_Kinematic;
		}
		
		if (unit_param.m_ReverseFg) {
		}

        // Parented last, after the world position is set, so the position stays the same.
        ret_obj.transform.parent = root_parent.transform;

		return ret_obj;
	}

    /// <summary>
    /// Spawns a floating number under the value effect anchor. fg 1 selects the VALUE_EFFECT2
    /// prefab with 10 as SetData's third argument; any other fg uses VALUE_EFFECT with 5.
    /// </summary>
    public void SetValueEffect(ulong value, bool rand_fg, int fg = 0)
    {
        GameObject obj = null;
        if (fg == 1)
        {
            obj = Resources.Load(GameParameter.GetUnitPrefabPath(PREFABTYPE.VALUE_EFFECT2)) as GameObject;
        }
        else
        {
            obj = Resources.Load(GameParameter.GetUnitPrefabPath(PREFABTYPE.VALUE_EFFECT)) as GameObject;
        }
        
        GameObject retObj = Instantiate(obj, GameData.ValueEffectObject().transform.position, Quaternion.identity) as GameObject;
        retObj.transform.parent = GameData.ValueEffectObject().transform;
        retObj.transform.localScale = new Vector3(1, 1, 1);
        if (fg == 1)
        {
            retObj.GetComponent<ValueTextCtrl>().SetData(value, rand_fg ,10);
        }
        else
        {
            retObj.GetComponent<ValueTextCtrl>().SetData(value, rand_fg, 5);
        }
        
    }

    /// <summary>
    /// Same as SetValueEffect but for text, always with the VALUE_EFFECT prefab and SetData's
    /// default for the third argument.
    /// </summary>
    public void SetMassageEffect(string value, bool rand_fg)
    {
        GameObject obj = Resources.Load(GameParameter.GetUnitPrefabPath(PREFABTYPE.VALUE_EFFECT)) as GameObject;
       
        GameObject retObj = Instantiate(obj, GameData.ValueEffectObject().transform.position, Quaternion.identity) as GameObject;
        retObj.transform.parent = GameData.ValueEffectObject().transform;
        retObj.transform.localScale = new Vector3(1,1,1);    
        retObj.GetComponent<ValueTextCtrl>().SetData(value, rand_fg);
    }
    
    //ボーナスキャラ生成
    public void CreateBonusChara()
    {
        // Spawns one bonus character under the bonus anchor at half size in x and y. Each call
        // adds another one.
        GameObject obj = Resources.Load(GameParameter.GetUnitPrefabPath(PREFABTYPE.BONUS_CHARA)) as GameObject;
        
        GameObject retObj = Instantiate(obj, GameData.BonusObject().transform.position, Quaternion.identity) as GameObject;
        retObj.transform.parent = GameData.BonusObject().transform;
        retObj.transform.localScale = new Vector3(0.5f, 0.5f, 1);
        retObj.GetComponent<BonusCharaCtrl>().SetData();
    }

    //イベント判定
    private void EventTest(int farm_cnt)
    {
        // Called once per one-second tick from GameProp. Returning here also skips the bonus
        // counter, so menu and production time does not move the next bonus roll closer.
        if (GameData.IsUIMenu())
        {
            return;
        }
        if (GameData.IsProduction())
        {
            return;
        }

        //背景開放イベント
        if (farm_cnt > 0)
        {
            // Maps the number of open farms to a background index. It runs only when the
            // background is newly reached and is not the current one.
            int bg_no = GameParameter.GetBgChengeNo(farm_cnt);
            if (GameData.GetSaveLoadData().GetSystemData().m_BgRelease < bg_no && bg_no != GameData.GetSaveLoadData().GetSystemData().m_BgCurrent )
            {
                GameData.GetSoundCtrl().PlaySE(GameSEType.ChengeBG);                
                // m_BgRelease is only updated when ChangeBG reports success; otherwise the change
                // is tried again on the next tick.
                if (GameData.GetTomatObject().GetComponent<TomatoCtrl>().ChangeBG(bg_no, true))
                {
                    GameData.GetSaveLoadData().GetSystemData().m_BgRelease= bg_no;
                }               
            }
        }

        //エンディング終了条件
        if (GameData.GetSaveLoadData().GetCountData().GetProfitTomat() >= GameParameter.GetValueMax() 
            && GameData.GetSaveLoadData().GetCountData().GetStorageTomat() >= GameParameter.GetValueMax())
        {
            // Both total profit and storage must reach GetValueMax. GameUpdate then blocks repeats
            // once the ending has finished, and EndTitle blocks repeats while it is running.
            GameUpdate(GameUpdateType.ENDING);
        }

        //ボーナスキャラチャレンジ条件
        m_bonus_test_cnt++;
        if (m_bonus_test_cnt >= 60)
        {
            m_bonus_test_cnt = 0;
            // Random.Range with int bounds excludes the maximum, so rand runs from 1 to 100. The
            // strict < gives a chance of (ra - 1) percent: ra 11 succeeds for 1 to 10, which is
            // 10%.
            int rand = UnityEngine.Random.Range(1, 101);

            int ra = GameParameter.FaceIconBonusRate(GameData.GetSaveLoadData().GetSystemData().m_FaceFg);

            if(rand < ra)
            {
                GameData.GetSoundCtrl().PlaySE(GameSEType.OmenBonus);               
                // Spawns 1 to GetBonusCntMax characters inclusive, because of the +1 on the
                // exclusive maximum.
                int max = UnityEngine.Random.Range(1, GameParameter.GetBonusCntMax()+1);
                for(int lop= 0; lop < max; lop++)
                {
                    CreateBonusChara();
                }
            }
        }
        
        //称号確認  条件は総売り上げ
        int playertitle_counts = 0;
        for (int lop = 0; lop < SaveLoadData.GetPlayerTitleCntMax(); lop++)
        {            
            // Counted before this pass's unlocks, so titles unlocked on this tick count toward
            // achievement 16 only on the next tick.
            if (GameData.GetSaveLoadData().GetPlayerTitleData(lop).m_Fg)
                playertitle_counts++;
            

            if (!GameData.GetSaveLoadData().GetPlayerTitleData(lop).m_Fg)
            {
                // A title unlocks when total profit reaches its ReleaseCondition. Several titles
                // can unlock on one tick, each with its own news message.
                if (GameParameter.m_BodyParam.PlayerTitmelist[lop].ReleaseCondition <= GameData.GetSaveLoadData().GetCountData().GetProfitTomat())
                {
                    GameData.GetSaveLoadData().GetPlayerTitleData(lop).m_Fg = true;
                    GameData.GetSaveLoadData().GetPlayerTitleData(lop).m_NewFg = 0;
                    GameData.GetDispTextCtrl().DoNewsMassage(DispTextCtrl.MassageType.PlayerTitale);
                }
            }
        }
        //Petイベント　条件は称号解放
        int pet_counts = 0;
        for (int lop = 0; lop < SaveLoadData.GetSpecialCntMax(); lop++)
        {
            if (GameData.GetSaveLoadData().GetSpecialData(lop).m_Fg)
                pet_counts++;

            if (!GameData.GetSaveLoadData().GetSpecialData(lop).m_Fg)
            {
                // A pet's ReleaseCondition is a title index. Titles unlocked earlier on this same
                // tick already count, because their flags are written immediately.
                int id = GameParameter.m_BodyParam.Petslist[lop].ReleaseCondition;
                if (GameData.GetSaveLoadData().GetPlayerTitleData(id).m_Fg)
                {
                    GameData.GetSaveLoadData().GetSpecialData(lop).m_Fg = true;
                    GameData.GetSaveLoadData().GetSpecialData(lop).m_NewFg = 0;
                    GameData.GetDispTextCtrl().DoNewsMassage(DispTextCtrl.MassageType.Pet);
                }
            }
        }

        //アイテムイベント　条件は畑のランクアップ
        int item_counts = 0;
        for (int lop = 0; lop < SaveLoadData.GetItemCntMax(); lop++)
        {
            if (GameData.GetSaveLoadData().GetItemData(lop).m_Fg)
                item_counts++;

            if (!GameData.GetSaveLoadData().GetItemData(lop).m_Fg)
            {
                ExcelData_BodyParam.ItemParam param = GameData.GetShopItemPrameter(lop);
                // A condition level below 1 is treated as 1, so an item never unlocks while its
                // farm is at level 0.
                int id = param.ConditionLevel;
                if (id < 1)
                {
                    id = 1;
                }

                if (id <= GameData.GetSaveLoadData().GetUpgradeData(param.FarmID).m_Level)
                {
                    GameData.GetSaveLoadData().GetItemData(lop).m_Fg = true;
                    GameData.GetSaveLoadData().GetItemData(lop).m_NewFg = 0;
                    GameData.GetDispTextCtrl().DoNewsMassage(DispTextCtrl.MassageType.Item);
                }
            }
        }


        //実績解放
        //実績称号に応じて条件分岐
        for (int lop = 0; lop < SaveLoadData.GetAchievementCntMax(); lop++)
        {
            // Achievements already unlocked are skipped, so each one unlocks and notifies once.
            if (GameData.GetSaveLoadData().GetAchievementData(lop).m_Fg)
                continue;

            bool test_fg = false;
            // ConditionID selects the test. IDs 3 to 15 check the levels of farms 0 to 12 in
            // order, and ID 20 or any unlisted ID never unlocks.
            switch (GameParameter.m_BodyParam.Achievementlist[lop].ConditionID)
            {
                    //プレイ回数
                case 0:
                    if (GameData.GetSaveLoadData().GetSystemData().m_PlayCount > 0)
                        test_fg = true;
                    break;

                    //総売上の値を超える
                case 1:
                    if (GameData.GetSaveLoadData().GetCountData().GetProfitTomat() >= GameParameter.m_BodyParam.Achievementlist[lop].ReleaseCondition)
                        test_fg = true;
                    break;

                    //自動売上の値を超える
                case 2:
                    // Compared as floats against the current per-second total, so a high rate
                    // counts even if it later drops.
                    if ((float)GameData.GetSECTotalTomatoValue() >= (float)GameParameter.m_BodyParam.Achievementlist[lop].ReleaseCondition)
                    {
                            Debug.Log(GameParameter.m_BodyParam.Achievementlist[lop].ReleaseCondition.ToString() + " - " + GameData.GetSECTotalTomatoValue().ToString());
                            test_fg = true;
                    }
                    else
                    {
                        test_fg = false;
                        GameData.GetSaveLoadData().GetAchievementData(lop).m_Fg = test_fg;
                    }
                        
                    break;

                    //SupplyMethodレベルを超える
                case 3:
                    // The casts let the int farm level be compared with the unsigned
                    // ReleaseCondition.
                    if ((ulong)GameData.GetSaveLoadData().GetUpgradeData(0).m_Level >= GameParameter.m_BodyParam.Achievementlist[lop].ReleaseCondition)
                        test_fg = true;
                    break;

                    //Marketing
                case 4:
                    if ((ulong)GameData.GetSaveLoadData().GetUpgradeData(1).m_Level >= GameParameter.m_BodyParam.Achievementlist[lop].ReleaseCondition)
                        test_fg = true;
                    break;

                    //Brand
                case 5:
                    if ((ulong)GameData.GetSaveLoadData().GetUpgradeData(2).m_Level >= GameParameter.m_BodyParam.Achievementlist[lop].ReleaseCondition)
                        test_fg = true;
                    break;

                    //Soil
                case 6:
                    if ((ulong)GameData.GetSaveLoadData().GetUpgradeData(3).m_Level >= GameParameter.m_BodyParam.Achievementlist[lop].ReleaseCondition)
                        test_fg = true;
                    break;
                case 7:
                    if ((ulong)GameData.GetSaveLoadData().GetUpgradeData(4).m_Level >= GameParameter.m_BodyParam.Achievementlist[lop].ReleaseCondition)
                        test_fg = true;
                    break;
                case 8:
                    if ((ulong)GameData.GetSaveLoadData().GetUpgradeData(5).m_Level >= GameParameter.m_BodyParam.Achievementlist[lop].ReleaseCondition)
                        test_fg = true;
                    break;
                case 9:
                    if ((ulong)GameData.GetSaveLoadData().GetUpgradeData(6).m_Level >= GameParameter.m_BodyParam.Achievementlist[lop].ReleaseCondition)
                        test_fg = true;
                    break;
                case 10:
                    if ((ulong)GameData.GetSaveLoadData().GetUpgradeData(7).m_Level >= GameParameter.m_BodyParam.Achievementlist[lop].ReleaseCondition)
                        test_fg = true;
                    break;
                case 11:
                    if ((ulong)GameData.GetSaveLoadData().GetUpgradeData(8).m_Level >= GameParameter.m_BodyParam.Achievementlist[lop].ReleaseCondition)
                        test_fg = true;
                    break;
                case 12:
                    if ((ulong)GameData.GetSaveLoadData().GetUpgradeData(9).m_Level >= GameParameter.m_BodyParam.Achievementlist[lop].ReleaseCondition)
                        test_fg = true;
                    break;
                case 13:
                    if ((ulong)GameData.GetSaveLoadData().GetUpgradeData(10).m_Level >= GameParameter.m_BodyParam.Achievementlist[lop].ReleaseCondition)
                        test_fg = true;
                    break;
                case 14:
                    if ((ulong)GameData.GetSaveLoadData().GetUpgradeData(11).m_Level >= GameParameter.m_BodyParam.Achievementlist[lop].ReleaseCondition)
                        test_fg = true;
                    break;
                case 15:
                    if ((ulong)GameData.GetSaveLoadData().GetUpgradeData(12).m_Level >= GameParameter.m_BodyParam.Achievementlist[lop].ReleaseCondition)
                        test_fg = true;
                    break;

                    //称号
                case 16:
                    // Uses the title count taken before this tick's unlocks.
                    if ((ulong)playertitle_counts >= GameParameter.m_BodyParam.Achievementlist[lop].ReleaseCondition)
                        test_fg = true;
                    break;

                    //ペット
                case 18:
                    if ((ulong)pet_counts >= GameParameter.m_BodyParam.Achievementlist[lop].ReleaseCondition)
                        test_fg = true;
                    break;

                    //課金プレゼント
                case 17:
                    // ReleaseCondition picks a group: 0 is any of purchases 0 to 2, 1 is any of
                    // purchases 3 to 5, and 2 is either movie ad.
                    if (GameParameter.m_BodyParam.Achievementlist[lop].ReleaseCondition == 0)
                    {
                        if (GameData.GetSaveLoadData().GetCountData().m_PurchaseM00 || GameData.GetSaveLoadData().GetCountData().m_PurchaseM01 || GameData.GetSaveLoadData().GetCountData().m_PurchaseM02)
                            test_fg = true;
                    }
                    else if (GameParameter.m_BodyParam.Achievementlist[lop].ReleaseCondition == 1)
                    {
                        if (GameData.GetSaveLoadData().GetCountData().m_PurchaseM03 || GameData.GetSaveLoadData().GetCountData().m_PurchaseM04 || GameData.GetSaveLoadData().GetCountData().m_PurchaseM05)
                            test_fg = true;
                    }
                    else if (GameParameter.m_BodyParam.Achievementlist[lop].ReleaseCondition == 2)
                    {
                        if (GameData.GetSaveLoadData().GetCountData().m_MovieAd00 || GameData.GetSaveLoadData().GetCountData().m_MovieAd01)
                            test_fg = true;
                    }
                    break;

                    //イベントボタン
                case 19:
                    if (GameParameter.m_BodyParam.Achievementlist[lop].ReleaseCondition == 0)
                    {
                        if (GameData.GetSaveLoadData().GetCountData().m_EventTap00)
                            test_fg = true;
                    }
                    else if (GameParameter.m_BodyParam.Achievementlist[lop].ReleaseCondition == 1)
                    {
                        if (GameData.GetSaveLoadData().GetCountData().m_EventTap01)
                            test_fg = true;
                    }
                    break;

                    //文言
                case 20:
                    break;

                    //クリア
                case 21:
                    // Unlocks once the ending has finished and set m_PlayStatus to 999.
                    if (GameData.GetSaveLoadData().GetSystemData().m_PlayStatus == 999)
                        test_fg = true;
                    break;

                    //ランダム
                case 22:
                    {
                        // Unlocks when every other achievement is unlocked. Achievements with a
                        // lower index unlocked earlier on this tick already count.
                        bool ret_fg = true;
                        for (int lop2 = 0; lop2 < SaveLoadData.GetAchievementCntMax(); lop2++)
                        {
                            if (lop == lop2)
                                continue;

                            if (!GameData.GetSaveLoadData().GetAchievementData(lop2).m_Fg)
                            {
                                ret_fg = false;
                                break;
                            }
                        }
                        if (ret_fg)
                            test_fg = true;
                    }
                    break;
            } 

            
            // Unlocking sets the flag, marks it new with m_NewFg = 0 and shows a news message with
            // the achievement's particle ID.
            if (test_fg)
            {
                GameData.GetSaveLoadData().GetAchievementData(lop).m_Fg = test_fg;
                GameData.GetSaveLoadData().GetAchievementData(lop).m_NewFg = 0;
                GameData.GetDispTextCtrl().DoNewsMassage(DispTextCtrl.MassageType.Achievement, GameParameter.m_BodyParam.Achievementlist[lop].ParticleID);
                // Analytics receives the 1-based achievement index.
                GameData.SetAnalyticsData(7, (lop + 1));
                
            }
        }

        //畑解放
        //前の畑をレベル1以上にすれば解放する
        for (int lop = 1; lop < SaveLoadData.GetUpgradeCntMax(); lop++)
        {
            // Starts at farm 1, because farm 0 has no previous farm.
            if (GameData.GetSaveLoadData().GetUpgradeData(lop).m_Fg)
                continue;
            // A farm unlocks once the previous farm reaches level 1. A newly unlocked farm that is
            // still at level 0 cannot unlock the next one on the same pass.
            if (GameData.GetSaveLoadData().GetUpgradeData(lop-1).m_Level >= 1)
            {
                GameData.GetSaveLoadData().GetUpgradeData(lop).m_Fg = true;
                GameData.GetSaveLoadData().GetUpgradeData(lop).m_LockFg = false;
                GameData.GetSaveLoadData().GetUpgradeData(lop).m_NewFg = 0;
                GameData.GetDispTextCtrl().DoNewsMassage(DispTextCtrl.MassageType.Farm);
            }
        }
    }

    /// <summary>
    /// 価格データを取得
    /// </summary>
    System.Collections.IEnumerator GetPriceDataIE()
    {
        bool net_fg = false;        //ネットワークあり

        // Any reachability value not listed leaves net_fg false, so the fetch is skipped.
        switch (Application.internetReachability)
        {
            case NetworkReachability.NotReachable:
                net_fg = false;
                break;

            case NetworkReachability.ReachableViaLocalAreaNetwork:
                net_fg = true;
                break;

            case NetworkReachability.ReachableViaCarrierDataNetwork:
                net_fg = true;
                break;
        }

        if (!net_fg)
        {
            yield break;        // ネットワークが死んでいたら処理を終了する
        }

        //産業物価
        //大元となるWEBページのURLを指定する
        string url = "http://www.tomato-studio.example/tomatodominion/sp/IAP.html";
        // A fixed address is requested; the coroutine resumes only when the download completes.
        WWW www = new WWW(url);

        //作成元のリソースが読み込まれていなければ待機し、終われば動く。
        yield return www;

        // The reply is split on CRLF only, so a reply with bare LF line endings arrives as one
        // line and is ignored by the length check.
        string[] stArrayData_OS = www.text.Split(new string[] { "\r\n" }, System.StringSplitOptions.None);

        // The second line of the reply (index 1) is the one used. A reply with fewer than two
        // lines leaves the price list as it was.
        int os_no = 1; //1行目がアンドロイド 2行目がIOSのテキストなんでとりあえず固定
        if (stArrayData_OS.Length <= os_no) { yield break; }

        // The chosen line is split on commas as-is; fields are not trimmed or checked.
        GameData.m_PraceListData = stArrayData_OS[os_no].Split(new char[] { ',' });

        yield break;
    }


    /// <summary>
    /// ゲームスタートプレイヤー通知
    /// </summary>
    System.Collections.IEnumerator StartTitle()
    {
        float startTime = Time.time;

        //待機開始
        yield return new WaitForSeconds(2.5f);

        // After 2.5 seconds the tomato appears with its opening animation, and 5 seconds later
        // GAME ends the 10-second operation wait early.
        m_TomatObject.SetActive(true);
        TomatoCtrl tomatdata = m_TomatObject.GetComponent<TomatoCtrl>();
        tomatdata.TomatBigBang();

        yield return new WaitForSeconds(5.0f);

        GameUpdate(GameUpdateType.GAME);

        yield return null;
    }

    /// <summary>
    /// True from the start of EndTitle until it finishes; while true, GameProp does nothing.
    /// </summary>
    public bool GetEndingFg()
    {
        return m_EndingFg;
    }

    /// <summary>
    /// エンディング演出
    /// </summary>
    System.Collections.IEnumerator EndTitle()
    {
        //◆◆　２重に呼ばれていないか確認
        if (m_EndingFg)
        {
            // The second and later calls exit, so only one ending runs at a time.
            yield break;
        }
        m_EndingFg = true;
        
        float wait_time = 2.0f;

        //BGと畑演出
        TomatoCtrl tomatdata = m_TomatObject.GetComponent<TomatoCtrl>();
        // The background and farm ending animation starts at once, and the 600-second operation
        // wait holds input and production for the whole sequence.
        tomatdata.DoEndingBG();

        GameData.GetSoundCtrl().StopBGM(2);
        GameData.SetOperationWaitTime(600); // ゲーム遅延
        GameObject fruts_obj = GameData.GetFurtsObject();
        // Includes inactive fruit, so every fruit under the fruit root is removed.
        FruitCtrl[] fruit_list = fruts_obj.transform.GetComponentsInChildren<FruitCtrl>(true);
        foreach (FruitCtrl unit in fruit_list)
        {
            unit.CompulsionDeleteFruit(false);
        }

        // Timing: 4 seconds, the clear news and ending music, 4 seconds, then 11 messages 2
        // seconds apart and 2 more seconds. The music stops, and 10 seconds later the game is
        // saved. About 42 seconds pass before the save.
        yield return new WaitForSeconds(wait_time * 2);
        
        //ゲームクリアメッセージ
        GameData.GetDispTextCtrl().DoNewsMassage(DispTextCtrl.MassageType.Ending);
        // Music tracks BGM_02 plays here; the second argument is passed as true.
        GameData.GetSoundCtrl().PlayBGM(GameBGMType.BGM_02, true);
        yield return new WaitForSeconds(wait_time*2);        
        // Messages are spawned one at a time at the value effect anchor, each 2 seconds
        // (wait_time) after the last.
        SetMassageEffect("ありがとう！", false);       
        yield return new WaitForSeconds(wait_time);
        SetMassageEffect("あなたのおかげで", false);
        yield return new WaitForSeconds(wait_time);
        SetMassageEffect("宇宙のひとびとが", false);
        yield return new WaitForSeconds(wait_time);
        SetMassageEffect("笑顔になったよ", false);
        yield return new WaitForSeconds(wait_time);
        SetMassageEffect("みんなあなたのことが", false);
        yield return new WaitForSeconds(wait_time);
        SetMassageEffect("だいすきだよ", false);
        yield return new WaitForSeconds(wait_time);
        SetMassageEffect("ほんとうに", false);
        yield return new WaitForSeconds(wait_time);
        SetMassageEffect("ほんとうに", false);
        yield return new WaitForSeconds(wait_time);
        SetMassageEffect("おつかれさま", false);
        yield return new WaitForSeconds(wait_time);
        SetMassageEffect("そして…", false);
        yield return new WaitForSeconds(wait_time);
        SetMassageEffect("これからもよろしくね", false);
        yield return new WaitForSeconds(wait_time);
        yield return new WaitForSeconds(wait_time);
        
        GameData.GetSoundCtrl().StopBGM(3);
        
        // A 10-second hold (wait_time * 5) before the cleared state is saved.
        yield return new WaitForSeconds(wait_time * 5);

        //データ保存
        GameData.GetSaveLoadData().GetSystemData().m_PlayStatus = 999;
        // Saving with m_PlayStatus 999 stops later ENDING requests and unlocks achievement 21.
        GameData.SaveData();
        //エンディング後の待機時間
        GameData.SetOperationWaitTime(10);

        // The new operation wait is 10 seconds; tomato effects stop before the fade out.
        GameData.GetTomatObject().GetComponent<TomatoCtrl>().EffectStop();
        //一瞬フェードさせて画面切り替わり
        SingletonMonoBehaviour<FadeManager>.Instance.DoFade(FadeManager.FadeStatus.OUT, FadeManager.FadeType.Black, 1.0f);

        // The scenery is changed and the tomato reset during the 5 seconds behind the black fade,
        // so the switch is not seen.
        yield return new WaitForSeconds(5.0f);
        
        //景色を変更
        int farm_id = GameData.GetSaveLoadData().GetSystemData().m_UpgradeCurrent;
        // The selected farm's scenery is refreshed, as in ReStartAPP.
        GameObject obj = GameData.GetFarObject(farm_id);
        if (obj != null)
        {
            obj.GetComponent<FarCtrlBase>().ChangeFar();
        }

        //エンディングフラグ解除
        m_EndingFg = false;

        //トマトの初期化
        GameData.GetTomatObject().GetComponent<TomatoCtrl>().TomatBigBang();
        // Clears the message display before the fade back in, then the canvas restarts.
        GameData.GetDispTextCtrl().ReSetMassage();
        SingletonMonoBehaviour<FadeManager>.Instance.DoFade(FadeManager.FadeStatus.IN, FadeManager.FadeType.Black, 1.0f);

        // Last step; the flag was cleared earlier, so GameProp resumes once the 10-second wait
        // ends.
        GameData.GetGameCanvasCtrl().ReStartCanvas();
        yield return null;
    }

    public void OnPresentButton(int fg)
    {
        // Does nothing unless GameData reports a reserved present for this button, or while
        // paused, in production or during the operation wait.
        if (!GameData.IsPresentItemReserv(fg))
        {
            return;
        }
        //ポーズ中
        if (GameData.IsPause() || GameData.IsProduction() || !GameData.IsOperation())
        {
            return;
        }
        // Button ids 6 and 7 match ItemPurchaseM cases 6 and 7 and claim m_MovieAdReserv00 and
        // m_MovieAdReserv01.
        if (fg == 6)
        {
            ulong moviead = GameData.GetSaveLoadData().GetEventData().m_MovieAdReserv00;
            if (moviead > 0)
            {
                GameData.GetSoundCtrl().PlaySE(GameSEType.OmenBonus);               
                // Spawns one bonus character per unit in the reserve, then clears the reserve,
                // which hides the icon on the next GameProp frame.
                for (int lop = 0; lop < (int)moviead; lop++)
                {                    
                    CreateBonusChara();
                }
                GameData.GetSaveLoadData().GetEventData().m_MovieAdReserv00 = 0;
            }
        }
        else if (fg == 7)
        {
            ulong moviead = GameData.GetSaveLoadData().GetEventData().m_MovieAdReserv01;
            if (moviead > 0)
            {
                GameData.GetSoundCtrl().PlaySE(GameSEType.OmenBonus);               
                for (int lop = 0; lop < (int)moviead; lop++)
                {                    
                    CreateBonusChara();
                }
                GameData.GetSaveLoadData().GetEventData().m_MovieAdReserv01 = 0;
            }
        }
    }

    /// <summary>
    /// デバッグモード切り替え
    /// </summary>
    public void OnDebug(int fg)
    {
        // Outside debug mode the button does nothing.
        if (!m_DebugFg)
        {
            return;
        }

        // Toggles the DebugDraw component that Awake disabled outside debug mode.
        GetComponent<DebugDraw>().enabled = !GetComponent<DebugDraw>().enabled;
    }
}
