/*
 * Holds the game's process-wide shared state as static members: scene type, pause and speed flags,
 * countdown timers, one SaveLoadData instance, and cached scene objects located with
 * GameObject.Find. Most accessors pair fixed data indexed from GameParameter.m_BodyParam with
 * player progress read from SaveLoadData. Purchases, pet changes and farm upgrades first edit the
 * save data and then notify GameSceneManager through GameUpdate. SceneInit with INIT has to run
 * before anything reads loaded save data, because it builds the parameter tables and loads the
 * save.
 */
using UnityEngine;
using System;

//=============================================
//  ゲームで使用する共有データー
//=============================================
public static class GameData
{
    public static string TITLE_SCENE_FNAME = "title";
    public static string GAME_SCENE_FNAME = "gamemain_ad";
    public static string RESULT_SCENE_FNAME = "Result";

    /// <summary>
    /// The field is public, so writing it directly bypasses the FIELD-only guard and the animation
    /// pause in SetPause.
    /// </summary>
    public static bool m_PauseFg = false;

    /// <summary>
    /// Starts at INIT and is overwritten by every SceneInit call. SetPause and SetGameSpeed3X act
    /// only while it is FIELD.
    /// </summary>
    public static GameSceneType m_SceneType = GameSceneType.INIT;

    /// <summary>
    /// CreateData sets this once, so the parameter tables are built a single time per process even
    /// if SceneInit(INIT) runs again.
    /// </summary>
    private static bool m_AppInitFg = false;

    public static float m_Time = 0.0f;
    public static float m_MaxTime = 0.0f;

    /// <summary>
    /// Mirrors Time.timeScale after SetGameSpeed3X, which only ever writes 1.0 or 3.0.
    /// </summary>
    public static float m_GameSpeed = 1.0f;
    /// <summary>
    /// Countdown in scaled seconds; input is treated as blocked while it is above zero.
    /// </summary>
    public static float m_OpeWaitTime = 0.0f;
    /// <summary>
    /// Countdown in scaled seconds; a production counts as running while it is above zero.
    /// </summary>
    public static float m_ProductionTime = 0.0f;

    public static int m_FaceTapCnt = 0;

    //表示用価格リスト
    public static string[] m_PraceListData = null;

    /// <summary>
    /// Starts true and turns false at most once, after PlayerPrefs shows the first launch was
    /// already recorded.
    /// </summary>
    private static bool m_FirstGameFg = true;

    /// <summary>
    /// Created at class initialization and never reassigned, so every accessor shares this one save
    /// object.
    /// </summary>
    private static SaveLoadData m_SaveData = new SaveLoadData();

    //ゲームシーンマネージャー
    private static GameSceneManager m_GameSceneManager = null;
    //ゲームUIマネージャー
    private static UICtrl m_UICtrl = null;
    //ゲームインプットコントローラー
    private static InputCtrl m_InputCtrl = null;
    //ゲームサウンドコントローラー
    private static SoundCtrl m_SoundCtrl = null;
    //汎用表示テキスト
    private static DispTextCtrl m_DispTextCtrl = null;
    /// <summary>
    /// These cached references are looked up again after their objects are destroyed, because a
    /// destroyed UnityEngine.Object compares equal to null.
    /// </summary>
    private static GameCanvasCtrl m_GameCanvasCtrl = null;
    private static GameObject m_FurtsObject         = null;

    private static GameObject m_ValueEffectObject   = null;
    private static GameObject m_BonusObject = null;

    private static GameObject m_Present00Object = null;
    private static GameObject m_Present01Object = null;


    //デバッグ用　時間を進める
    public static float m_debug_add_day = 0;
    public static int m_debug_add_minute = 0;

    //Scene全体にあるメインカメラオブジェクトを取得
    public static GameObject GetMainCameraObject()
    {
        // Searches the whole scene by name on every call, with no caching.
        GameObject obj = GameObject.Find("Main Camera tomat");
        return obj;
    }

    //Scene全体にあるメインカメラオブジェクトを取得
    public static Camera GetMainCamera()
    {
        // Falls back to the tomato camera when no Touch camera exists, so the result is null if
        // neither is present.
        GameObject obj = GameObject.Find("Main Camera Touch");
        if(obj == null)
        {
            return GetTomatoCamera();
        }

        return obj.GetComponent<Camera>();
    }

    //UIカメラオブジェクトを取得
    public static Camera GetUICamera()
    {
        // A name containing a slash matches by hierarchy path. The result is null when the object
        // is missing.
        GameObject obj = GameObject.Find("Camera/Main Camera UI OV");
        if (obj == null)
        {
            return null;
        }
        return obj.GetComponent<Camera>();
    }

    //Scene全体にあるトマトビューカメラオブジェクトを取得
    public static Camera GetTomatoCamera()
    {
        GameObject obj = GameObject.Find("Camera/Main Camera tomat");
        if (obj == null)
        {
            return null;
        }
        return obj.GetComponent<Camera>();
    }

    //ゲームシーンマネージャー取得
    public static GameSceneManager GetGameSceneManager()
    {
        if (m_GameSceneManager == null)
        {
            // Requires an active object named SceneManager; otherwise Find returns null and the
            // chained GetComponent throws. UICtrl, InputCtrl, SoundCtrl and PoolTexture are all
            // read from this same object.
            m_GameSceneManager = GameObject.Find("SceneManager").GetComponent<GameSceneManager>();
        }
        return m_GameSceneManager;
    }

    //ゲームUIマネージャー取得
    public static UICtrl GetUICtrl()
    {
        if (m_UICtrl == null)
        {
            m_UICtrl = GetGameSceneManager().GetComponent<UICtrl>();
        }
        return m_UICtrl;
    }

    //ゲームInputコントローラー取得
    public static InputCtrl GetInputCtrl()
    {
        if (m_InputCtrl == null)
        {
            m_InputCtrl =GetGameSceneManager().GetComponent<InputCtrl>();
        }
        return m_InputCtrl;
    }

    //ゲームサウンドコントローラー取得
    public static SoundCtrl GetSoundCtrl()
    {
        if(m_SoundCtrl == null)
        {
            m_SoundCtrl =GetGameSceneManager().GetComponent<SoundCtrl>();
        }
        return m_SoundCtrl;
    }

    //プールテクスチャーオブジェクト取得
    public static PoolTexture GetPoolTexture()
    {
        // Not cached, so each call repeats the scene search and the component lookup.
        return GetGameSceneManager().GetComponent<PoolTexture>();
    }

    //フィールドオブジェクト取得
    public static GameObject GetFieldObject()
    {
        return GameObject.Find("Field");
    }

    public static GameObject GetPlayerObject()
    {
        return GameObject.Find("Field/Player");
    }

    // トマトオブジェクト取得
    public static GameObject GetTomatObject()
    {
        GameObject obj = GameObject.Find("3DGameObject/tomato");
        return obj;
    }
    
    //ゲームキャンバスコントローラー取得
    public static GameCanvasCtrl GetGameCanvasCtrl()
    {
        if(m_GameCanvasCtrl == null)
        {
            // The canvas controller and DispTextCtrl both sit on UIPac/MainCanvas.
            m_GameCanvasCtrl = GameObject.Find("UIPac/MainCanvas").GetComponent<GameCanvasCtrl>();
        }
        return(m_GameCanvasCtrl);
    }

    //汎用表示テキストコントローラー取得
    public static DispTextCtrl GetDispTextCtrl()
    {
        if(m_DispTextCtrl == null)
        {
            m_DispTextCtrl = GameObject.Find("UIPac/MainCanvas").GetComponent<DispTextCtrl>();
        }
        return(m_DispTextCtrl);
    }

    //農家オブジェクト
    public static GameObject GetFarObject(int no)
    {
        // no is zero-based while the object names are one-based with two digits: no 0 finds far01
        // and no 9 finds far10. The result is not cached.
        GameObject obj = GameObject.Find("UIPac/MainCanvas/FarmPanel/FarmSet/far" + (no + 1).ToString("D2"));

        return obj;
    }
    
    //発育アイテム
    public static GameObject GetFurtsObject()
    {
        if (m_FurtsObject == null)
        {
            m_FurtsObject = GameObject.Find("UIPac/MainCanvas/Furts");
        }
        return m_FurtsObject;
    }
    public static GameObject ValueEffectObject()
    {
        if (m_ValueEffectObject == null)
        {
            m_ValueEffectObject = GameObject.Find("UIPac/MainCanvas/ValueEffect");
        }
        return m_ValueEffectObject;
    }
    public static GameObject BonusObject()
    {
        if (m_BonusObject == null)
        {
            m_BonusObject = GameObject.Find("UIPac/MainCanvas/Bonus");
        }
        return m_BonusObject;
    }

    public static GameObject Present00Object()
    {
        if(m_Present00Object == null)
        {
            m_Present00Object = GameObject.Find("UIPac/MainCanvas/Present00Panel");
        }
        return(m_Present00Object);
    }

    public static GameObject Present01Object()
    {
        if(m_Present01Object == null)
        {
            m_Present01Object = GameObject.Find("UIPac/MainCanvas/Present01Panel");
        }
        return(m_Present01Object);
    }

    //初回起動確認
    public static bool GetFirstGameFg()
    {
        // PlayerPrefs is read only while the flag is still true. On first launch the default 1
        // keeps it true, 0 is written and true is returned. The next call reads that 0, flips the
        // flag to false and returns false, and after that PlayerPrefs is never read again.
        if (m_FirstGameFg == true)
        {
            m_FirstGameFg = (PlayerPrefs.GetInt("FirstGameFg", 1) == 1);
        }

        if (m_FirstGameFg == true)
        {
            PlayerPrefs.SetInt("FirstGameFg", 0);
            return true;
        }
        return false;
    }

    //テキスト表示のフォーマットを取得
    public static String GetTimeFormat()
    {
        // Custom .NET format with a 24-hour clock. Each slash is replaced by the current culture's
        // date separator.
        return "yyyy/MM/dd HH:mm:ss";
    }

    //現在時間を取得
    public static DateTime GetNowDayTime()
    {
        // Local time shifted by the debug offsets. Both default to 0, which leaves the real clock
        // untouched. m_debug_add_day is a float, so fractional days are allowed.
        DateTime now = DateTime.Now;

        //デバッグ用　時差ボケ
        if (m_debug_add_day != 0)
        {
            now = now.AddDays(m_debug_add_day);
        }
        if (m_debug_add_minute != 0)
        {
            now = now.AddMinutes(m_debug_add_minute);
        }
        return now;
    }

    //現在時間をフォーマット付きで文字列で取得
    public static String GetNowDayTimeStr()
    {
        String today = GetNowDayTime().ToString(GetTimeFormat());
        return today;
    }

    //今日の日付を取得
    public static DateTime GetToDay()
    {
        // Starts from local midnight and applies the same debug offsets as GetNowDayTime, so a
        // minute offset moves the result off midnight.
        DateTime today = DateTime.Today;

        //デバッグ用　時差ボケ
        if (m_debug_add_day != 0)
        {
            today = today.AddDays(m_debug_add_day);
        }
        if (m_debug_add_minute != 0)
        {
            today = today.AddMinutes(m_debug_add_minute);
        }

        return today;
    }

    //ポーズ判定
    public static bool IsPause()
    {
        return m_PauseFg;
    }

    public static void SetPause(bool fg)
    {
        // Pause requests outside the FIELD scene are dropped and the flag stays as it was.
        if (m_SceneType != GameSceneType.FIELD)
        {
            return;
        }

        m_PauseFg = fg;
        if (m_PauseFg)
        {
            // Pausing leaves Time.timeScale alone. Only resuming writes it, restoring the stored
            // game speed.
            AnimCharaCtrl.Pause();
        }
        else
        {
            AnimCharaCtrl.Resume();
            Time.timeScale = m_GameSpeed;
        }
    }

    //タップ操作判定
    public static bool IsOperation()
    {
        // Returns false while the wait countdown is positive; the update clamps it to exactly 0.
        if (m_OpeWaitTime > 0.0f)
        {
            return false;
        }
        return true;
    }

    public static void SetOperationWaitTime(float time)
    {
        m_OpeWaitTime = time;
    }

    public static void UpdateOpeWaitTime()
    {
        if (m_OpeWaitTime > 0.0f)
        {
            // Time.deltaTime is scaled, so at 3x speed the wait drains three times faster in real
            // time. Example: a 0.5 wait with 0.02-second frames lasts 25 frames at normal speed.
            // The countdown only moves if something calls this every frame.
            m_OpeWaitTime -= Time.deltaTime;
            if (m_OpeWaitTime < 0.0f)
            {
                m_OpeWaitTime = 0.0f;
            }
        }
    }

    public static bool IsProduction()
    {
        if (m_ProductionTime > 0.0f)
        {
            return true;
        }
        return false;
    }

    public static void SetProductionWaitTime(float time)
    {
        m_ProductionTime = time;
    }

    public static void UpdateProductionWaitTime()
    {
        if (m_ProductionTime > 0.0f)
        {
            // Same clamped countdown as UpdateOpeWaitTime, applied to the production timer.
            m_ProductionTime -= Time.deltaTime;
            if (m_ProductionTime < 0.0f)
            {
                m_ProductionTime = 0.0f;
            }
        }
    }

    //メニュー判定
    public static bool IsUIMenu()
    {
        return MenuCanvas.GetIsOpenMenu();
    }

    //ゲームスピードの取得
    public static bool GetGameSpeed3X()
    {
        // True for any speed above 1, which here means the 3x mode.
        if (m_GameSpeed > 1.0f)
        {
            return true;
        }
        return false;
    }

    //ゲームスピードの設定 //アイテム取得時などの3倍速を実行する
    public static void SetGameSpeed3X(bool fg)
    {
        // Ignored outside FIELD and while paused, so a speed change asked for during a pause is
        // lost, not queued.
        if (m_SceneType != GameSceneType.FIELD)
        {
            return;
        }

        if (IsPause() == true)
        {
            return;
        }
        if (fg == true)
        {
            m_GameSpeed = 3.0f;
        }
        else
        {
            m_GameSpeed = 1.0f;
        }
        // Writing timeScale also scales Time.deltaTime, which drives the two countdowns above.
        Time.timeScale = m_GameSpeed;
    }

    //ゲームの初期化
    public static int SceneInit(GameSceneType scene_fg)
    {
        int ret = 0;

        //アプリ起動シーン
        if (scene_fg == GameSceneType.INIT)
        {
            // INIT builds the parameter tables once, loads the save and applies its stored
            // volumes.
            CreateData(0);
            LoadData();
        }

        // The scene type is set before the per-scene branches, so the FIELD guards inside SetPause
        // and SetGameSpeed3X see the new scene.
        m_SceneType = scene_fg;

        if (m_SceneType == GameSceneType.TITLE)
        {
            //タイトルシーン
            if (GetFirstGameFg() == true)
            {
                // -1 tells the caller this is the first launch. GetFirstGameFg records that launch
                // at the same time, so -1 is returned only once.
                ret = -1;
            }
            // With the scene now TITLE, both calls return at their FIELD guard, leaving the pause
            // flag and the speed as they were.
            SetPause(false);
            SetGameSpeed3X(false);
        }
        else
        if (m_SceneType == GameSceneType.SCORE)
        {
            //スコアシーン
        }
        else
        if (m_SceneType == GameSceneType.FIELD)
        {
            //フィールドシーン
            SetPause(false);
            // Here the guards pass: unpausing resets timeScale to the current speed, then the
            // speed is set back to 1x.
            SetGameSpeed3X(false);
        }
        else
        {
            //エラー
        }

        return ret;
    }

    //ゲームの終了
    public static void SceneEnd()
    {
        // Ending a scene only saves; no flags are reset here.
        SaveData();
    }

    //----------------------------
    //ＬＯＡＤ
    //データセーブ
    public static void SaveData()
    {
        m_SaveData.SaveDataAll();
    }

    //データロード
    private static void LoadData()
    {
        // After loading, the stored volumes are reapplied. SetBGMVolume and SetSEVolume write the
        // same value back into the save and push it to SoundCtrl, so GetSoundCtrl must already
        // resolve.
        m_SaveData.LoadDataAll();

        //保存したボリュームを常に反映
        SetBGMVolume(m_SaveData.GetSystemData().m_BGM_Vol);

        //保存したボリュームを常に反映
        SetSEVolume(m_SaveData.GetSystemData().m_SE_Vol);
    }

    //ゲームの初期化(オールクリア)
    public static void SaveDataDeleteAll()
    {
        // Deletes the stored data and reloads it into the same object. The saved volumes are not
        // reapplied to SoundCtrl here.
        m_SaveData.DeleteDataAll();

        //データロード
        m_SaveData.LoadDataAll();
    }

    public static SaveLoadData GetSaveLoadData()
    {
        return m_SaveData;
    }

    static private void CreateData(int fg)
    {
        if(m_AppInitFg == false)
        {
            m_AppInitFg = true;

            GameParameter.XLSParamSetup();
        }
    }

    // 端末の動作テスト
    public static bool SetDeviceTest()
    {
        return true;
    }



    //SEトマト合計量取得
    public static ulong GetSECTotalTomatoValue()
    {
        ulong ret_ans = 0;
        // Sums the per-second value, bonus included, of each upgrade slot whose m_Fg is set. With
        // no flags set the result is 0.
        for (int i = 0; i < SaveLoadData.GetUpgradeCntMax(); i++)
        {
            SaveLoadData.CUpgradeData pData = GetSaveLoadData().GetUpgradeData(i);
            if (pData.m_Fg == false)
            {
                continue;
            }
            ret_ans += GetFarSECTomatoValue(i, pData.m_Level);
        }
        return ret_ans;
    }

    //タップ時のトマト量取得
    public static ulong GetFarTapTomatoValue(int level)
    {
        ulong t_value = GameParameter.GetFarTapTomatoValue(level);
        ulong item_ad = (ulong)(GetSaveLoadData().GetUpgradeData(0).m_AccumulationEffect); // 畑1はlevelでアイテムを参照してる為１で確定
        if (item_ad > 0)
        {
            // Percentage bonus with integer division. Example: base 250 with effect 10 gives
            // 2500/100 = 25, total 275. Base 5 with effect 10 gives 50/100 = 0, raised to 1, total
            // 6. An effect of 0 leaves the base unchanged.
            ulong item_add_value = (t_value * item_ad) / 100;
            if (item_add_value <= 0)
            {
                item_add_value = 1;//数値が入らない場合の保険
            }
            t_value += item_add_value;
        }
        return t_value;
    }
    //SEアイテム取得トマト量
    public static ulong GetFarSECTomatoValue(int f_id, int level, bool item_fg = true)
    {
        ulong t_value = (ulong)GameParameter.GetFarSECTomatoValue(f_id, level);

        // With item_fg false, the raw table value is returned without the slot's accumulation
        // bonus.
        if (item_fg == false)
        {
            return t_value;
        }
        // Uses the bonus of slot f_id itself, unlike the tap value, which always reads slot 0. The
        // same percentage and minimum-1 rule applies.
        ulong item_ad = (ulong)(GetSaveLoadData().GetUpgradeData(f_id).m_AccumulationEffect);
        if (item_ad > 0)
        {
            ulong item_add_value = (t_value * item_ad) / 100;
            if (item_add_value <= 0)
            {
                item_add_value = 1;//数値が入らない場合の保険
            }
            t_value += item_add_value;
        }
        return t_value;
    }
    //----------------------------
    //背景に応じたボーナスキャラIDを取得
    public static int GetBonusChara()
    {
        // Both this and GetBGCircleEffect index BackGroundlist with the saved current background
        // ID.
        int id = GetSaveLoadData().GetSystemData().m_BgCurrent;

        //背景IDにより演出IDを決める
        return GameParameter.m_BodyParam.BackGroundlist[id].BonusCharaID;
    }

    //背景に応じて対応するエフェクトを返す
    public static int GetBGCircleEffect()
    {
        int id = GetSaveLoadData().GetSystemData().m_BgCurrent;

        //背景IDによりエフェクトIDを返す
        return GameParameter.m_BodyParam.BackGroundlist[id].EffectID;
    }

    ////エフェクト
    public static void PlayParticle(int p_id)
    {
        GetTomatObject().GetComponent<TomatoCtrl>().PlayParticle(p_id, GameParameter.GetParticleTime());
    }

    //---------------------
    //BGM再生();
    public static void SetBGM(int bg_no)
    {
        // BGM_ID 0, 1 and 2 select BGM_01 to BGM_03. Any other ID falls to default and plays
        // BGM_01.
        switch (GameParameter.m_BodyParam.BackGroundlist[bg_no].BGM_ID)
        {
            case 0:
            default:
                GetSoundCtrl().PlayBGM(GameBGMType.BGM_01);
                break;

            case 1:
                GetSoundCtrl().PlayBGM(GameBGMType.BGM_02);
                break;

            case 2:
                GetSoundCtrl().PlayBGM(GameBGMType.BGM_03);
                break;
        }
    }

    //---------------------
    //BGMタイプごとに変更する
    public static void SetBGMType()
    {
        SetBGM(GetSaveLoadData().GetSystemData().m_BgCurrent);
    }

    //解析送信
    //fg 1 課金
    //fg 2 動画
    //fg 3 動画１０％
    //fg 4 ペット
    //fg 5 パーツ
    //fg 6 畑
    //fg 7 チャレンジ
    public static void SetAnalyticsData(int fg, int value)
    {
        bool ret_fg = false;

        // Events are sent only over a carrier or LAN connection. Offline calls return without
        // queueing anything.
        switch (Application.internetReachability)
        {
            case NetworkReachability.NotReachable:
                {
                    ret_fg = false;
                    break;
                }
            case NetworkReachability.ReachableViaCarrierDataNetwork:
                {
                    ret_fg = true;
                    break;
                }
            case NetworkReachability.ReachableViaLocalAreaNetwork:
                {
                    ret_fg = true; break;
                }
        }

        if (ret_fg == false)
        {
            return;
        }

        // fg picks the category and label pair, and value goes out as the event's text. An fg
        // outside 1 to 7 sends nothing.
        switch (fg)
        {
            case 1:
                {
                    GoogleAnalyticsManager.Instance.EventPost("Button", value.ToString(), "Purchase", 0);
                    break;
                }
            case 2:
                {
                    GoogleAnalyticsManager.Instance.EventPost("Button", value.ToString(), "Movie", 0);
                    break;
                }
            case 3:
                {
                    GoogleAnalyticsManager.Instance.EventPost("Button", value.ToString(), "Movie", 0);
                    break;
                }
            case 4:
                {
                    GoogleAnalyticsManager.Instance.EventPost("Button", value.ToString(), "Pet", 0);
                    break;
                }
            case 5:
                {
                    GoogleAnalyticsManager.Instance.EventPost("Button", value.ToString(), "Buy", 0);
                    break;
                }
            case 6:
                {
                    GoogleAnalyticsManager.Instance.EventPost("Facilities", value.ToString(), "Unlock", 0);
                    break;
                }
            case 7:
                {
                    GoogleAnalyticsManager.Instance.EventPost("Achievement", value.ToString(), "Unlock", 0);
                    break;
                }
        }
    }

    //----------------------------
    //シフィトデータ解放状態を取得
    //アイテムのアイコンを取得
    public static int GetShopItemIconID(int item_id)
    {
        ExcelData_BodyParam.ItemParam item_param = GetShopItemPrameter(item_id);
        return item_param.IconID;

    }

    //解放条件フラグを取得
    public static bool GetShopItemReleaseCondition(int item_id)
    {
        ExcelData_BodyParam.ItemParam item_param = GetShopItemPrameter(item_id);

        // An item is released once the farm named by its FarmID reaches ConditionLevel. Example:
        // with ConditionLevel 5, a farm at level 5 gives true and at level 4 false.
        if (item_param.ConditionLevel <= GetSaveLoadData().GetUpgradeData(item_param.FarmID).m_Level)
        {
            return true;
        }
        return false;
    }
    //新規NewフラグID取得
    public static int IsShopItemNewFg(int id)
    {
        return GetSaveLoadData().GetItemData(id).m_NewFg;
    }
    //新規NewフラグID設定
    public static void SetShopItemNewFg(int id, int fg)
    {
        GetSaveLoadData().GetItemData(id).m_NewFg = fg;
    }

    //解放したか？
    //フラグの状態を
    public static bool GetShopItemUseCondition(int item_id)
    {
        return GetSaveLoadData().GetItemData(item_id).m_UseFg;
    }

    //購入要求できるか判定
    public static bool IsBuyShopItem(int item_id)
    {
        // Buyable only when released and not yet owned; an owned item returns false even when
        // released.
        if (GetShopItemReleaseCondition(item_id) == false)
        {
            return false;
        }

        if (GetShopItemUseCondition(item_id) == true)
        {
            return false;
        }
        return true;
    }

    //アイテム内容情報取得
    public static ExcelData_BodyParam.ItemParam GetShopItemPrameter(int id)
    {
        return GameParameter.m_BodyParam.Itemlist[id];
    }

    //アイテム説明取得
    public static string GetShopItemExplanation(int id, int line)
    {
        if (line == 0)
        {
            return GetShopItemPrameter(id).Text00;
        }
        else
            if (line == 1)
            {
                return GetShopItemPrameter(id).Text01;
            }
            else
                if (line == 2)
                {
                    return GetShopItemPrameter(id).Text02;
                }
                else
                {
                    return string.Empty;
                }
    }

    //アイテム購入
    public static bool Itempurchase(int item_no)
    {
        // The price is the item's RikopinValue. Ownership and the ItemPurchase event happen only
        // when SubtractionTomat reports the payment succeeded.
        ulong stock = GameParameter.m_BodyParam.Itemlist[item_no].RikopinValue;
        if (GetSaveLoadData().GetCountData().SubtractionTomat(stock))
        {
            GetSaveLoadData().GetItemData(item_no).m_UseFg = true;
            GetGameSceneManager().GameUpdate(GameUpdateType.ItemPurchase, item_no);

            return true;
        }

        return false;
    }

    //----------------------------
    //会計データ解放状態を取得
    //取得会計サービスNO
    public static bool GetAccountingUseCondition(int ad_id)
    {
        // True when TestAd reports false for this ID; IsBuyAccountingItem returns the exact
        // negation.
        return (GetSaveLoadData().GetEventData().TestAd(ad_id) == false);
    }

    //会計購入要求できるか判定
    public static bool IsBuyAccountingItem(int item_id)
    {
        return !(GetAccountingUseCondition(item_id));
    }

    //非会計アイテム会計購入要求できるか判定
    public static bool IsPresentItemReserv(int item_id)
    {
        return GetSaveLoadData().GetEventData().GetReservFg(item_id);
    }

    //会計内容情報取得
    public static ExcelData_BodyParam.AccountingParam GetAccountingPrameter(int id)
    {
        return GameParameter.m_BodyParam.Accountinglist[id];
    }

    //会計内容情報取得
    public static int GetAccountingItemClassID(int item_no)
    {
        return GetAccountingPrameter(item_no).ClassID;
    }

    //会計完了
    public static bool ItempurchaseM(int item_no)//アイテムNO
    {
        // Raises the ItemPurchaseM event and returns true in every case, since this method has no
        // failure path.
        GetGameSceneManager().GameUpdate(GameUpdateType.ItemPurchaseM, item_no);

        return true;
    }

    public static void SNSFeed(int feed_id)
    {
        GetGameSceneManager().GameUpdate(GameUpdateType.SNSFEED, feed_id);

    }

    //会計説明取得
    public static string GetAccountingExplanation(int id, int line)
    {
        if (line == 0)
        {
            return GetAccountingPrameter(id).Text00;
        }
        else
            if (line == 1)
            {
                return GetAccountingPrameter(id).Text01;
            }
            else
                if (line == 2)
                {
                    return GetAccountingPrameter(id).Text02;
                }
                else
                {
                    return string.Empty;
                }
    }

    //表示用のお値段取得
    public static string GetDispPrice(int item_id)
    {
        // Null until a price list is assigned, so "----" is shown before prices are known.
        if (m_PraceListData == null)
        {
            return "----";
        }

        string d_pri = m_PraceListData[item_id];
        // Backslashes in the price text are turned into the yen sign before display.
        d_pri = d_pri.Replace(@"\", "¥");
        return d_pri;
    }

    //カウントデータ取得
    public static SaveLoadData.CCountData GetSaveLoadCountData()
    {
        return(GetSaveLoadData().GetCountData());
    }

    //アチーブメントシフィトデータ解放状態を取得
    public static bool IsAchievementReleaseCondition(int id)
    {
        return(GetSaveLoadData().GetAchievementData(id).m_Fg);
    }

    //アチーブメントアイコンを取得
    public static int GetAchievementIconID(int id)
    {
        return(GameParameter.m_BodyParam.Achievementlist[id].IconID);
    }

    //アチーブメント新規NewフラグID取得
    public static int IsAchievementNewFg(int id)
    {
        return(GetSaveLoadData().GetAchievementData(id).m_NewFg);
    }

    //アチーブメント新規NewフラグID設定
    public static void SetAchievementNewFg(int id, int fg)
    {
        GetSaveLoadData().GetAchievementData(id).m_NewFg = fg;
    }

    //アチーブメント情報取得
    public static ExcelData_BodyParam.AchievementParam GetAchievementParam(int id)
    {
        return(GameParameter.m_BodyParam.Achievementlist[id]);
    }

    //アチーブメント説明取得
    public static string GetAchievementExplanation(int id, int line)
    {
        if (line == 0)
        {
            return GetAchievementParam(id).Text00;
        }
        else
            if (line == 1)
            {
                return GetAchievementParam(id).Text01;
            }
            else
                if (line == 2)
                {
                    return GetAchievementParam(id).Text02;
                }
                else
                {
                    return string.Empty;
                }
    }

    //----------------------------
    //称号(アチーブメント)開放数を取得
    public static int ReleasePlayerTitleCnt()
    {
        int cnt = 0;
        for (int i = 0; i < SaveLoadData.GetPlayerTitleCntMax(); i++)
        {
            if (GetSaveLoadData().GetPlayerTitleData(i).m_Fg)
            {
                cnt++;
            }
        }
        return cnt;
    }

    //現在のプレーヤータイトル(アチーブメント)取得
    public static string CurrentPlayerTitleName()
    {
        string dummy = string.Empty;
        // Uses the number of released titles as an index, not which titles are set: 0 or 1
        // released both map to entry 0, and 3 released map to entry 2.
        int id = GameData.ReleasePlayerTitleCnt() - 1;

        if(id < 0)
        {
            id = 0;
        }
        dummy = GameParameter.m_BodyParam.PlayerTitmelist[id].Name;
        return dummy;
    }
    //----------------------------
    //ペット開放数を取得
    public static int ReleasePetCnt()
    {
        int cnt = 0;
        // Counts over GetSpecialCntMax slots using the same m_Fg flag as IsPetReleaseCondition.
        for (int i = 0; i < SaveLoadData.GetSpecialCntMax(); i++)
        {
            if (IsPetReleaseCondition(i))
            {
                cnt++;
            }
        }
        return cnt;
    }

    //ペットシフィトデータ解放状態を取得
    public static bool IsPetReleaseCondition(int id)
    {
        return GetSaveLoadData().GetSpecialData(id).m_Fg;
    }

    //ペット新規NewフラグID取得
    public static int IsPetNewFg(int id)
    {
        return GetSaveLoadData().GetSpecialData(id).m_NewFg;
    }

    //ペット新規NewフラグID設定
    public static void SetPetNewFg(int id, int fg)
    {
        GetSaveLoadData().GetSpecialData(id).m_NewFg = fg;
    }

    //ペット情報取得
    public static ExcelData_BodyParam.PetsParam GetPetParam(int id)
    {
        return GameParameter.m_BodyParam.Petslist[id];
    }

    //ペット変更可能判定
    public static bool IsChangePetCondition(int id)
    {
        // A pet can be chosen exactly when it is released.
        return IsPetReleaseCondition(id);
    }

    //変更中のペットの取得
    public static int GetCurrentPet()
    {
        return GetSaveLoadData().GetSystemData().m_SpecialCurrent;
    }

    //ペットアイコンを取得
    public static int GetPetIconID(int id)
    {
        return GetPetParam(id).IconID;
    }

    //ペットの説明を取得
    public static string GetPetExplanation(int id, int line)
    {
        if (line == 0)
        {
            return GetPetParam(id).Text00;
        }
        else
            if (line == 1)
            {
                return GetPetParam(id).Text01;
            }
            else
                if (line == 2)
                {
                    return GetPetParam(id).Text02;
                }
                else
                {
                    return string.Empty;
                }
    }

    //キャラ変更
    public static bool DoChangePet(int id, bool debug_fg = false)
    {
        // debug_fg skips the already-current check and the release check, but the range check
        // below still applies.
        if (debug_fg == false)
        {
            if (GetCurrentPet() == id)
            {
                return false;
            }
            if (IsPetReleaseCondition(id) == false)
            {
                return false;
            }
        }
        // Accepts 0 to GetSpecialCntMax()-1; an ID outside that range returns false and nothing
        // changes.
        if ((id < 0) || (id >= SaveLoadData.GetSpecialCntMax()))
        {
            return false;
        }

        // The save changes first, then GameSceneManager is notified, then analytics records the
        // 1-based pet number, so id 0 is sent as 1.
        GetSaveLoadData().GetSystemData().m_SpecialCurrent = id;
        GetGameSceneManager().GameUpdate(GameUpdateType.CHARA_CHENGE, id);

        SetAnalyticsData(4, (id + 1));

        return true;
    }

    //----------------------------
    //解放畑数を取得
    public static int ReleaseFarmCount()
    {
        int cnt = 0;
        for (int i = 0; i < SaveLoadData.GetUpgradeCntMax(); i++)
        {
            // Counts farms at level 1 or more, which is separate from the m_Fg flag that
            // IsFarmReleaseCondition reads.
            if (GetSaveLoadData().GetUpgradeData(i).m_Level >= 1)
            {
                cnt++;
            }
        }
        return cnt;
    }

    //シフィトデータ解放状態を取得
    public static bool IsFarmReleaseCondition(int id)
    {
        return GetSaveLoadData().GetUpgradeData(id).m_Fg;
    }

    //畑情報取得
    public static ExcelData_BodyParam.FarmParam GetFarmParam(int id)
    {
        return GameParameter.m_BodyParam.Farmlist[id];
    }

    //新規NewフラグID取得
    public static int IsFarmNewFg(int id)
    {
        return GetSaveLoadData().GetUpgradeData(id).m_NewFg;
    }

    //新規NewフラグID設定
    public static void SetFarmNewFg(int id, int fg)
    {
        GetSaveLoadData().GetUpgradeData(id).m_NewFg = fg;
    }

    //ロック中かどうかのフラグを取得
    public static bool IsLockFg(int id)
    {
        return GetSaveLoadData().GetUpgradeData(id).m_LockFg;
    }

    //ロック中かどうかのフラグを設定
    public static void SetLockFg(int id, bool fg)
    {
        GetSaveLoadData().GetUpgradeData(id).m_LockFg = fg;
    }

    //畑レベルアップに必要な値を取得
    public static ulong GetFarmNextLevelValue(int f_no)
    {
        // The cost depends on the farm's current level, so it changes each time UpgradeFarm raises
        // that level.
        return GameParameter.GetFarNextLevelValue(f_no, GetSaveLoadData().GetUpgradeData(f_no).m_Level);
    }

    //畑レベルから収穫できるトマトの値を取得
    public static ulong GetFarmRikopinValue(int f_no)
    {
        return GameParameter.GetFarGetTomatoValue(f_no, GetSaveLoadData().GetUpgradeData(f_no).m_Level);
    }

    //畑をアップグレードさせる
    public static bool UpgradeFarm(int f_no)
    {
        // Funds are checked first, then the level cap. The cost is read before the level goes up,
        // so the amount paid is the price at the current level. Example: a farm at level 3 pays
        // GetFarNextLevelValue(f_no, 3) and ends at level 4.
        if (GetSaveLoadData().GetCountData().GetStorageTomat() < GetFarmNextLevelValue(f_no))
        {
            //ストレージに畑レベルアップギリギリのトマトがない場合
            return false;
        }

        // Once the level equals GetUpgradeLevelMax, no further upgrade happens even with enough
        // stock.
        if (SaveLoadData.GetUpgradeLevelMax() <= GetSaveLoadData().GetUpgradeData(f_no).m_Level)
        {
            return false;
        }

        //必要なトマトを消費する
        GetSaveLoadData().GetCountData().SubtractionTomat(GetFarmNextLevelValue(f_no));

        //レベルアップ        
        GetSaveLoadData().GetUpgradeData(f_no).m_Level++;

        //レベルアップイベント
        GetGameSceneManager().GameUpdate(GameUpdateType.FARM_LEVELUP, f_no);

        return true;
    }

    //----------------------------
    //設定画面の管理
    //背景音量取得
    public static float GetBGMVolume()
    {
        // Reads the controller, not the save, so this returns 0 while MuteGameSound(true) is in
        // effect.
        return GetSoundCtrl().GetBGMVolume();
    }
    //効果音量取得
    public static float GetSEVolume()
    {
        return GetSoundCtrl().GetSEVolume();
    }
    //背景音量設定
    public static void SetBGMVolume(float vol)
    {
        // Stores the value in the save as well as applying it; MuteGameSound relies on these
        // stored values to restore sound.
        GetSaveLoadData().GetSystemData().m_BGM_Vol = vol;
        GetSoundCtrl().SetBGMVolume(vol);
    }
    //効果音量設定
    public static void SetSEVolume(float vol)
    {
        GetSaveLoadData().GetSystemData().m_SE_Vol = vol;
        GetSoundCtrl().SetSEVolume(vol);
    }

    //音楽関係すべてオンオフ
    public static void MuteGameSound(bool fg)
    {
        // Muting zeroes only the controller volumes and keeps the stored ones, so unmuting
        // restores the last values set through SetBGMVolume and SetSEVolume.
        if (fg == true)
        {
            GetSoundCtrl().SetBGMVolume(0.0f);
            GetSoundCtrl().SetSEVolume(0.0f);
        }
        else
        {
            GetSoundCtrl().SetBGMVolume(m_SaveData.GetSystemData().m_BGM_Vol);
            GetSoundCtrl().SetSEVolume(m_SaveData.GetSystemData().m_SE_Vol);
        }
    }

    //セリフ内容情報取得
    public static ExcelData_BodyParam.DaialogParam GetDialogParam(int id)
    {
        return GameParameter.m_BodyParam.Daialoglist[id];
    }
}
