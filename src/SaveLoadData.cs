/*
 * Holds the game's whole in-memory save state as record objects that derive from PreSaveLoadCore
 * and write their own fields to PlayerPrefs. There is one record each for system, count and event
 * data, plus fixed-size arrays for upgrades, achievements, specials, player titles and items. The
 * constructor allocates every record through SetupData, LoadDataAll then fills them from stored
 * keys, and SaveDataAll writes them all back. Callers replace single records through the Set
 * methods, which can also save that record at once. A key is a class label, a three-digit index
 * for array records, and a field name, so each record's Save and Laod must build identical key
 * strings.
 */
using UnityEngine;

/////＜SaveLoadDataのクラス化＞/////
////セーブロード処理はSaveLoadCoreクラス当たりで完了させたいのでMain側から扱えるクラスに渡る珍道を使用する
///SaveLoadCore < SaveLoadData < Main < この記述になる

public class SaveLoadData
{
    //属性/////////////////////////////////////////////////////////////
    
    //!＜バージョンナンバー＞!//
    //////!注意!/////
    //仕様の不整合が起きないように注意深く調整すること
    ////////////////
    public float m_Version = 1.00f;

    /// <summary>
    /// Also sizes each CUpgradeData's m_TomatoStatus and m_TomatoTime arrays. It is also the id at
    /// or above which an upgrade loads as locked by default.
    /// </summary>
    private const int m_FruitCntMax       =  10;

    /// <summary>
    /// Sets the m_UpgradeData length, so upgrade ids run 0 to 12. Changing it changes which
    /// CUpgradeData_### keys SaveDataAll and LoadDataAll touch.
    /// </summary>
    private const int m_UpgradeCntMax     =  13; //強化アイテムの数
    private const int m_UpgradeLevelMax   = 100; //強化アイテムのレベル最大

    /// <summary>
    /// Length of m_AchievementData, so ids 0 to 81 map to key prefixes CAchievementData_000_
    /// through CAchievementData_081_.
    /// </summary>
    private const int m_AchievementCntMax = 82; //総実績数

    /// <summary>
    /// Length of m_SpecialData, so special ids run 0 to 19.
    /// </summary>
    private const int m_SpecialCntMax     = 20;

    /// <summary>
    /// Length of m_PlayerTitleData, so title ids run 0 to 39.
    /// </summary>
    private const int m_PlayerTitleCntMax = 40;

    /// <summary>
    /// Length of m_ItemData, so item ids run 0 to 49.
    /// </summary>
    private const int m_ItemCntMax        = 50;


    /// <summary>
    /// Only exposed through GetBGImageCntMax. No array in this class is sized by it.
    /// </summary>
    private const int m_BGImageCntMax     = 7;

    //Save++//////////////////////////////////////////
    //主要レンダーカーからSaveでいじるために構造体として記述する/////

    //システム用の保存ファイル//
    private CSystemData m_SystemData;

    //進捗状態の各種カウント//
    private CCountData m_CountData;

    //イベント用の管理に使用//
    private CEventData m_EventData;

    //成長設備/////////////////--
    private CUpgradeData[] m_UpgradeData;

    //実績//--
    private CAchievementData[] m_AchievementData;


    //スペシャル処理用に準備(隠し要素等)//
    private CSpecialData[] m_SpecialData;

    //ユーザーの称号//
    private CPlayerTitleData[] m_PlayerTitleData;


    //所持中のアイテム//
    private CItemData[] m_ItemData;

    //機能/////////////////////////////////////////////////////////////
    
    //コンストラクタ//
    public SaveLoadData()
    {
        // Records exist from construction, so Get and Save calls work before LoadDataAll. Until
        // then the records hold constructor values rather than stored ones.
        SetupData();
    }

    //自分で加えたいものはここに記述しておく//
    private void DebugDataSet()
    {
        // DebugDataSet runs last in LoadDataAll, so anything set here under the debug flag
        // overrides the values just loaded.
        if (GameSceneManager.m_DebugFg == true)
        {
        }
    }


    //Get//
    public static int GetFruitCntMax()
    {
        // The limits are static, so other code can read them without an instance.
        return m_FruitCntMax;
    }
    public static int GetUpgradeCntMax()
    {
        return m_UpgradeCntMax;
    }
    public static int GetUpgradeLevelMax()
    {
        return m_UpgradeLevelMax;
    }
    public static int GetAchievementCntMax()
    {
        return m_AchievementCntMax;
    }
    public static int GetSpecialCntMax()
    {
        return m_SpecialCntMax;
    }
    public static int GetPlayerTitleCntMax()
    {
        return m_PlayerTitleCntMax;
    }
    public static int GetItemCntMax()
    {
        return m_ItemCntMax;
    }
    public static int GetBGImageCntMax()
    {
        return m_BGImageCntMax;
    }

    /// <summary>
    /// Returns the live record. Field changes made through it show here at once but reach
    /// PlayerPrefs only when its Save runs.
    /// </summary>
    public CSystemData GetSystemData()
    {
        return m_SystemData;
    }
    //単体更新//
    public bool SetSystemData(CSystemData set_data,bool save_fg)
    {
        //////!!!GameSceneManagerからのアクセスは必ずここを経由し、SaveLoadDataClassは直接触らない!!!//////
        
        //メモリ管理としてはセーブしたいものだけにしたい、が情報としては最新のままにしておく（即時にセーブしたい場合も有りうるので）//
        m_SystemData = set_data;
        // With save_fg false the record is replaced only in memory and is written by a later
        // SaveDataAll or save. The method returns true in every case.
        if (save_fg == true)
        {
            //ファイルを最新に更新//
            m_SystemData.Save();
        }

        return true;
    }

    public CCountData GetCountData()
    {
        return m_CountData;
    }
    public bool SetCountData(CCountData set_data, bool save_fg)
    {
        //////!!!GameSceneManagerからのアクセスは必ずここを経由し、SaveLoadDataClassは直接触らない!!!//////

        //メモリ管理としてはセーブしたいものだけにしたい、が情報としては最新のままにしておく（即時にセーブしたい場合も有りうるので）//
        m_CountData = set_data;
        // Same pattern as SetSystemData: replace the reference, save only when save_fg is true,
        // and always return true.
        if (save_fg == true)
        {
            //ファイルを最新に更新//
            m_CountData.Save();
        }

        return true;
    }

    public CEventData GetEventData()
    {
        return m_EventData;
    }
    public bool SetEventData(CEventData set_data, bool save_fg)
    {
        //////!!!GameSceneManagerからのアクセスは必ずここを経由し、SaveLoadDataClassは直接触らない!!!//////

        //メモリ管理としてはセーブしたいものだけにしたい、が情報としては最新のままにしておく（即時にセーブしたい場合も有りうるので）//
        m_EventData = set_data;
        // Same pattern again. With save_fg false the previous stored values stay in PlayerPrefs
        // until the next save.
        if (save_fg == true)
        {
            //ファイルを最新に更新//
            m_EventData.Save();
        }

        return true;
    }

    public CUpgradeData GetUpgradeData(int no)
    {
        // An out-of-range id such as -1 or 13 falls back to record 0 instead of throwing. The
        // other array getters and setters have no such check, so a bad index throws
        // IndexOutOfRangeException.
        if (no < 0 || m_UpgradeData.Length <= no)
        {
            no = 0;
        }

        return m_UpgradeData[no];
    }
    public bool SetUpgradeData(CUpgradeData set_data, int no, bool save_fg)
    {
        // The object's own m_ID is not compared with no. Saving it therefore writes under the keys
        // of its m_ID, whichever slot it was put in.
        m_UpgradeData[no] = set_data;
        if (save_fg == true)
        {
            //ファイルを最新に更新//
            m_UpgradeData[no].Save();
        }

        return true;
    }

    public CAchievementData GetAchievementData(int no)
    {
        // no must be 0 to 81, because the array length is m_AchievementCntMax.
        return m_AchievementData[no];
    }
    public bool SetAchievementData(CAchievementData set_data, int no, bool save_fg)
    {
        // Like SetUpgradeData: no is not range-checked and the stored object's m_ID decides its
        // keys.
        m_AchievementData[no] = set_data;
        if (save_fg == true)
        {
            //ファイルを最新に更新//
            m_AchievementData[no].Save();
        }

        return true;
    }

    public CSpecialData GetSpecialData(int no)
    {
        // no must be 0 to 19.
        return m_SpecialData[no];
    }
    public bool SetSpecialData(CSpecialData set_data, int no, bool save_fg)
    {
        m_SpecialData[no] = set_data;
        if (save_fg == true)
        {
            //ファイルを最新に更新//
            m_SpecialData[no].Save();
        }

        return true;
    }

    public CPlayerTitleData GetPlayerTitleData(int no)
    {
        // no must be 0 to 39.
        return m_PlayerTitleData[no];
    }
    public bool SetPlayerTitleData(CPlayerTitleData set_data, int no, bool save_fg)
    {
        m_PlayerTitleData[no] = set_data;
        if (save_fg == true)
        {
            //ファイルを最新に更新//
            m_PlayerTitleData[no].Save();
        }

        return true;
    }

    public CItemData GetItemData(int no)
    {
        // no must be 0 to 49.
        return m_ItemData[no];
    }
    public bool SetItemData(CItemData set_data, int no, bool save_fg)
    {
        // Returns true in every case; a bad no throws before the return.
        m_ItemData[no] = set_data;
        if (save_fg == true)
        {
            //ファイルを最新に更新//
            m_ItemData[no].Save();
        }

        return true;
    }

    //SetUp//
    public void SetupData()
    {
        //データ確保//
        m_SystemData = new CSystemData();
        // Calling SetupData again discards every record and creates fresh ones with constructor
        // values, without touching PlayerPrefs; LoadDataAll is needed to restore stored values.
        m_CountData = new CCountData();
        m_EventData = new CEventData();

        // Each array record gets its index as id, which becomes the three-digit part of its keys.
        // For example, index 5 gives the prefix CUpgradeData_005_.
        m_UpgradeData = new CUpgradeData[m_UpgradeCntMax];
        for (int i = 0; i < m_UpgradeData.Length; i++)
        {
            m_UpgradeData[i] = new CUpgradeData(i);
        }

        m_AchievementData = new CAchievementData[m_AchievementCntMax];
        for (int i = 0; i < m_AchievementData.Length; i++)
        {
            m_AchievementData[i] = new CAchievementData(i);
        }

        m_SpecialData = new CSpecialData[m_SpecialCntMax];
        for (int i = 0; i < m_SpecialData.Length; i++)
        {
            m_SpecialData[i] = new CSpecialData(i);
        }

        m_PlayerTitleData = new CPlayerTitleData[m_PlayerTitleCntMax];
        for (int i = 0; i < m_PlayerTitleData.Length; i++)
        {
            m_PlayerTitleData[i] = new CPlayerTitleData(i);
        }

        m_ItemData = new CItemData[m_ItemCntMax];
        for (int i = 0; i < m_ItemData.Length; i++)
        {
            m_ItemData[i] = new CItemData(i);
        }

    }

    public bool SaveDataAll()
    {
        // The result starts true and nothing changes it, so callers cannot detect a failed write
        // from it.
        bool ret = true;
        
        // Several records' Save methods first reset their own time stamps to now, so after this
        // call m_SaveTime and each upgrade's m_HarvestTime hold the save moment.
        m_SystemData.Save();
        m_CountData.Save();
        m_EventData.Save();

        for (int i = 0; i < m_UpgradeData.Length; i++)
        {
            m_UpgradeData[i].Save();
        }

        for (int i = 0; i < m_AchievementData.Length; i++)
        {
            m_AchievementData[i].Save();
        }

        for (int i = 0; i < m_SpecialData.Length; i++)
        {
            m_SpecialData[i].Save();
        }

        for (int i = 0; i < m_PlayerTitleData.Length; i++)
        {
            m_PlayerTitleData[i].Save();
        }

        for (int i = 0; i < m_ItemData.Length; i++)
        {
            m_ItemData[i].Save();
        }

        return ret;
    }
    public bool LoadDataAll()
    {
        bool ret = true;

        // Each Laod applies its own defaults for keys never saved, so a first run gets starting
        // values such as upgrade 0 at level 1 and volumes of 0.85.
        m_SystemData.Laod();
        m_CountData.Laod();
        m_EventData.Laod();

        for (int i = 0; i < m_UpgradeData.Length; i++)
        {
            m_UpgradeData[i].Laod();
        }

        for (int i = 0; i < m_AchievementData.Length; i++)
        {
            m_AchievementData[i].Laod();
        }

        for (int i = 0; i < m_SpecialData.Length; i++)
        {
            m_SpecialData[i].Laod();
        }

        for (int i = 0; i < m_PlayerTitleData.Length; i++)
        {
            m_PlayerTitleData[i].Laod();
        }

        for (int i = 0; i < m_ItemData.Length; i++)
        {
            m_ItemData[i].Laod();
        }

        //デバッグ強制設定//
        DebugDataSet();

        return ret;
    }

    public bool DeleteDataAll()
    {
        // PlayerPrefs.DeleteAll clears every key of the app, not only the keys written here. The
        // in-memory records keep their values, so a later SaveDataAll writes them back unless
        // SetupData or LoadDataAll runs first.
        bool ret = true;

        //強制的に削除//
        PlayerPrefs.DeleteAll();

        return ret;
    }

    //機能/////////////////////////////////////////////////////////////
    
    /////＜クラス群＞/////
    //Save++//////////////////////////////////////////
    //主要レンダーカーからSaveでいじるために構造体として記述する/////


    ////==================////
    /////＜システム用＞/////
    ////==================////
    public class CSystemData : PreSaveLoadCore
    {
        /// <summary>
        /// Stored under the key suffix m_Game, not under the field's own name.
        /// </summary>
        public System.DateTime m_SaveTime; //最終セーブ時刻

        public int m_PlayCount;            //プらいコンテニュー含めたゲーム起動回数
        public int m_PlayStatus;           //スマホのアンロック回数
        public int m_UpgradeCurrent;
        public int m_SpecialCurrent;

        public int m_BgCurrent;
        public int m_BgRelease;

        public float m_SleepTime;          //スリープしていた時間を記録、主にチュートリアルに使用//

        public int m_FaceFg;               //ゲームシーンのマネージャーの顔フォルダ//
        public System.DateTime m_FaceChengeTime; //立ち絵変更を行った基準の時間(仕様が確定したら記述する)//

        public float m_SE_Vol;           //サウンドのSEの音量//
        public float m_BGM_Vol;           //サウンドのBGMの音量//


        public CSystemData()
        {
            // After construction only m_SaveTime is set, to the current time. The other fields
            // keep type defaults (0, 0f, DateTime.MinValue) until Laod runs.
            SetupData();
        }
        public void SetupData()
        {
            //セーブの時間として記録しておく//
            m_SaveTime = GameData.GetNowDayTime();

        }
        string GetLabelName()
        {
            // Prefix shared by every key of this record; for example, the play count is stored as
            // CSystemData_m_PlayCount.
            return "CSystemData_";
        }
        //セーブ//
        public void Save()
        {
            //保存に使用する汎用クラスを使用する//
            //セーブの時間として記録しておく//
            //ファイルスタートの変数の値は時刻化ソフトの始動時間に出して、比較に使う//
            m_SaveTime = GameData.GetNowDayTime();
            // m_SaveTime is reset to now just before this line, so the stored time is the moment
            // of saving, not a value other code may have set.
            SetDateTime(GetLabelName() + "m_Game", m_SaveTime);

            SetInt(GetLabelName() + "m_PlayCount", m_PlayCount);
            SetInt(GetLabelName() + "m_PlayStatus", m_PlayStatus);
            SetInt(GetLabelName() + "m_UpgradeCurrent", m_UpgradeCurrent);
            // The key text must stay identical to the one Laod reads, or the value loads as its
            // default 0.
            SetInt(GetLabelName() + "m_SpecialCirrent", m_SpecialCurrent);

            SetInt(GetLabelName() + "m_BgCurrent", m_BgCurrent);
            SetInt(GetLabelName() + "m_BgRelease", m_BgRelease);

            SetFloat(GetLabelName() + "m_SleepTime", m_SleepTime);

            SetInt(GetLabelName() + "m_FaceFg", m_FaceFg);
            SetDateTime(GetLabelName() + "m_FaceChengeTime", m_FaceChengeTime);

            SetFloat(GetLabelName() + "m_SE_Vol", m_SE_Vol);
            SetFloat(GetLabelName() + "m_BGM_Vol", m_BGM_Vol);
        }

        //ロード//
        public void Laod()
        {

            // A missing key gives the current time, so a fresh install sees its save time as now;
            // the same fallback applies to m_FaceChengeTime below.
            m_SaveTime = GetDateTime(GetLabelName() + "m_Game");
            m_PlayCount = GetInt(GetLabelName() + "m_PlayCount", 0);
            m_PlayStatus = GetInt(GetLabelName() + "m_PlayStatus", 0);
            m_UpgradeCurrent = GetInt(GetLabelName() + "m_UpgradeCurrent", 0);
            m_SpecialCurrent = GetInt(GetLabelName() + "m_SpecialCirrent", 0);

            m_BgCurrent = GetInt(GetLabelName() + "m_BgCurrent", 0);
            m_BgRelease = GetInt(GetLabelName() + "m_BgRelease", 0);

            m_SleepTime = GetFloat(GetLabelName() + "m_SleepTime", 0);

            m_FaceFg = GetInt(GetLabelName() + "m_FaceFg", 0);
            m_FaceChengeTime = GetDateTime(GetLabelName() + "m_FaceChengeTime");

            // Both volumes default to 0.85 when never saved; every other numeric field here
            // defaults to 0.
            m_SE_Vol = GetFloat(GetLabelName() + "m_SE_Vol", 0.85f);
            m_BGM_Vol = GetFloat(GetLabelName() + "m_BGM_Vol", 0.85f);
        }

    }
    ////==================////
    /////＜進捗状況＞/////
    ////==================////
    public class CCountData : PreSaveLoadCore
    {
        /// <summary>
        /// Save does not write this field. Laod sets it to the loaded storage count, and after that
        /// only AddTomat with fg 2, 3 or 4 raises it. SubtractionTomat does not lower it.
        /// </summary>
        public ulong m_OldStorageTomat;         //保管しているトマトの数を管理、load時の値の確認する//////////
        /// <summary>
        /// Private, so changes go only through AddTomat, which clamps it to
        /// GameParameter.GetValueMax, and SubtractionTomat, which never lets it go below zero.
        /// </summary>
        private ulong m_StorageTomat;           //保管しているトマトの数を管理//
        /// <summary>
        /// Only grows: AddTomat adds to it, and SubtractionTomat leaves it unchanged.
        /// </summary>
        private ulong m_ProfitTomat;            //獲得してきたトマトの数を管理//
        /// <summary>
        /// Saved and loaded here, but no method in this class changes it. GetSecTomatValue returns
        /// it as is.
        /// </summary>
        public ulong m_SecTomat;                //毎秒あたりの増産、リロード時に更新する//

        public int m_TapCount;                  //タップをした回数をその回ががカウント//
        public ulong m_TapTomatoValue;          //タップで獲得したトマト//

        public int m_EventTapCount;             //イベントタップの回数記録する//
        public bool m_EventTap00;
        public bool m_EventTap01;

        public bool m_PurchaseM00;              //購入月を記録//
        public bool m_PurchaseM01;              //購入月を記録//
        public bool m_PurchaseM02;              //購入月を記録//
        public bool m_PurchaseM03;              //購入月を記録//
        public bool m_PurchaseM04;              //購入月を記録//
        public bool m_PurchaseM05;              //購入月を記録//

        public bool m_MovieAd00;                //MovieAdミッション達成判定用//
        public bool m_MovieAd01;                //MovieAdミッション達成判定用//



        public CCountData()
        {
            SetupData();
        }
        public void SetupData()
        {

        }
        string GetLabelName()
        {
            return "CCountData_";
        }
        public void Save()
        {
            // PlayerPrefs has no 64-bit integer setter, so each ulong is stored as its decimal
            // string through SetULong.
            SetULong(GetLabelName() + "m_StorageTomat", m_StorageTomat);
            SetULong(GetLabelName() + "m_ProfitTomat", m_ProfitTomat);
            SetULong(GetLabelName() + "m_SecTomat", m_SecTomat);

            SetInt(GetLabelName() + "m_TapCount", m_TapCount);
            SetULong(GetLabelName() + "m_TapTomatoValue", m_TapTomatoValue);

            SetInt(GetLabelName() + "m_EventTapCount", m_EventTapCount);
            SetBool(GetLabelName() + "m_EventTap00", m_EventTap00);
            SetBool(GetLabelName() + "m_EventTap01", m_EventTap01);

            SetBool(GetLabelName() + "m_PurchaseM00", m_PurchaseM00);
            SetBool(GetLabelName() + "m_PurchaseM01", m_PurchaseM01);
            SetBool(GetLabelName() + "m_PurchaseM02", m_PurchaseM02);
            SetBool(GetLabelName() + "m_PurchaseM03", m_PurchaseM03);
            SetBool(GetLabelName() + "m_PurchaseM04", m_PurchaseM04);
            SetBool(GetLabelName() + "m_PurchaseM05", m_PurchaseM05);

            SetBool(GetLabelName() + "m_MovieAd00", m_MovieAd00);
            SetBool(GetLabelName() + "m_MovieAd01", m_MovieAd01);
        }

        public void Laod()
        {
            m_OldStorageTomat = 0;
            m_StorageTomat = GetULong(GetLabelName() + "m_StorageTomat", 0);
            // The baseline is the storage count just loaded. For example, 500 stored means both
            // fields start at 500.
            m_OldStorageTomat = m_StorageTomat;

            m_ProfitTomat = GetULong(GetLabelName() + "m_ProfitTomat", 0);
            m_SecTomat = GetULong(GetLabelName() + "m_SecTomat", 0);


            m_TapCount = GetInt(GetLabelName() + "m_TapCount", 0);
            m_TapTomatoValue = GetULong(GetLabelName() + "m_TapTomatoValue", 0);

            m_EventTapCount = GetInt(GetLabelName() + "m_EventTapCount", 0);
            m_EventTap00 = GetBool(GetLabelName() + "m_EventTap00", false);
            m_EventTap01 = GetBool(GetLabelName() + "m_EventTap01", false);

            m_PurchaseM00 = GetBool(GetLabelName() + "m_PurchaseM00", false);
            m_PurchaseM01 = GetBool(GetLabelName() + "m_PurchaseM01", false);
            m_PurchaseM02 = GetBool(GetLabelName() + "m_PurchaseM02", false);
            m_PurchaseM03 = GetBool(GetLabelName() + "m_PurchaseM03", false);
            m_PurchaseM04 = GetBool(GetLabelName() + "m_PurchaseM04", false);
            m_PurchaseM05 = GetBool(GetLabelName() + "m_PurchaseM05", false);

            m_MovieAd00 = GetBool(GetLabelName() + "m_MovieAd00", false);
            m_MovieAd01 = GetBool(GetLabelName() + "m_MovieAd01", false);
        }

        //Get//
        public ulong GetStorageTomat()
        {
            return m_StorageTomat;
        }
        public ulong GetProfitTomat()
        {
            return m_ProfitTomat;
        }

        //Get,Set//

        //Tomatの追加//
        public void AddTomat(ulong data, int fg = 1)
        {
            // Both totals rise for every fg value before the switch. Even fg 1 or an unknown value
            // such as 9 still adds to storage and profit while touching nothing else.
            m_StorageTomat += data;
            m_ProfitTomat += data;

            //fg//
            //0 : タップ
            //1 : どこから獲得したかわからない(古い獲得方式)
            //2 : 自動収集
            //3 : タップイベント
            //4 : ロード時の補完///:4の獲得量はタップイベントの計算に含まない//いずれ実績タップ判定になるので見やすくするために改修

            switch (fg)
            {
                // Tap gains also feed m_TapTomatoValue and show a value effect through the game
                // scene manager. They do not raise m_OldStorageTomat.
                case 0:
                    //タップ獲得//
                    m_TapTomatoValue += data;
                    //パーティクル出現//
                    GameData.GetGameSceneManager().SetValueEffect(data, true, 0);
                    break;
                case 2:
                    m_OldStorageTomat += data;
                    break;
                // Counts the event tap and sets the flag chosen by GameData.GetBonusChara: 0 sets
                // m_EventTap00, 1 sets m_EventTap01, and any other value sets neither.
                case 3:
                    m_EventTapCount++;
                    if (GameData.GetBonusChara() == 0)
                    {
                        //メインタップ//
                        m_EventTap00 = true;
                    }
                    else if(GameData.GetBonusChara() == 1)
                    {
                        //サブタップ//
                        m_EventTap01 = true;
                    }

                    m_OldStorageTomat += data;
                    break;
                case 4:
                    m_OldStorageTomat += data;
                    break;
                default:
                    break;
            }



            //MAX制限//
            if (m_StorageTomat > GameParameter.GetValueMax())
            {
                m_StorageTomat = GameParameter.GetValueMax();
            }
            if (m_ProfitTomat > GameParameter.GetValueMax())
            {
                m_ProfitTomat = GameParameter.GetValueMax();
            }
            if (m_TapTomatoValue > GameParameter.GetValueMax())
            {
                m_TapTomatoValue = GameParameter.GetValueMax();
            }

        }
        //Tomatの消費//
        public bool SubtractionTomat(ulong data)
        {
            //差_引けるかの判定//
            if (m_StorageTomat < data)
            {
                return false;
            }

            // For example, with 50 stored, a request of 80 returns false and leaves 50. A request
            // of 30 leaves 20 and returns true. Profit is never reduced.
            m_StorageTomat -= data;

            return true;
        }

        public ulong GetSecTomatValue ()
        {
            return m_SecTomat;
        }

    }


    ////==================////
    /////＜イベント用＞/////
    ////==================////
    public class CEventData : PreSaveLoadCore
    {
        public System.DateTime m_LastSNSFeedTime;           //最終SNSフィードを見た日時を取得//

        public System.DateTime m_MovieAdTime00;             //最終ムービー広告を見た日付を記録//
        public System.DateTime m_MovieAdTime01;             //最終ムービー広告を見た日付を記録//

        public ulong m_SNSReserv;                           //配布予約中//
        public ulong m_MovieAdReserv00;                     //配布予約中//
        public ulong m_MovieAdReserv01;                     //配布予約中//

        public ulong m_PurchaseMReserv00;                   //配布予約中//
        public ulong m_PurchaseMReserv01;                   //配布予約中//
        public ulong m_PurchaseMReserv02;                   //配布予約中//
        public ulong m_PurchaseMReserv03;                   //配布予約中//
        public ulong m_PurchaseMReserv04;                   //配布予約中//
        public ulong m_PurchaseMReserv05;                   //配布予約中//

        public CEventData()
        {
            SetupData();
        }
        public void SetupData()
        {

        }
        string GetLabelName()
        {
            return "CEventData_";
        }
        public void Save()
        {
            SetDateTime(GetLabelName() + "m_LastSNSFeedTime", m_LastSNSFeedTime);
            SetDateTime(GetLabelName() + "m_MovieAdTime00", m_MovieAdTime00);
            SetDateTime(GetLabelName() + "m_MovieAdTime01", m_MovieAdTime01);

            // Reserve amounts use SetULong, so they are stored as decimal strings and read back
            // through GetULong.
            SetULong(GetLabelName() + "m_SNSReserv", m_SNSReserv);
            SetULong(GetLabelName() + "m_MovieAdReserv00", m_MovieAdReserv00);
            SetULong(GetLabelName() + "m_MovieAdReserv01", m_MovieAdReserv01);

            SetULong(GetLabelName() + "m_PurchaseMReserv00", m_PurchaseMReserv00);
            SetULong(GetLabelName() + "m_PurchaseMReserv01", m_PurchaseMReserv01);
            SetULong(GetLabelName() + "m_PurchaseMReserv02", m_PurchaseMReserv02);
            SetULong(GetLabelName() + "m_PurchaseMReserv03", m_PurchaseMReserv03);
            SetULong(GetLabelName() + "m_PurchaseMReserv04", m_PurchaseMReserv04);
            SetULong(GetLabelName() + "m_PurchaseMReserv05", m_PurchaseMReserv05);
        }
        public void Laod()
        {
            // Missing time keys default to 25 hours before now, so the two-hour movie wait in
            // TestAd is already over on first use.
            m_LastSNSFeedTime = GetDateTime(GetLabelName() + "m_LastSNSFeedTime", GameData.GetNowDayTime().AddHours(-25));
            m_MovieAdTime00 = GetDateTime(GetLabelName() + "m_MovieAdTime00", GameData.GetNowDayTime().AddHours(-25));
            m_MovieAdTime01 = GetDateTime(GetLabelName() + "m_MovieAdTime01", GameData.GetNowDayTime().AddHours(-25));

            m_SNSReserv = GetULong(GetLabelName() + "m_SNSReserv", 0);
            m_MovieAdReserv00 = GetULong(GetLabelName() + "m_MovieAdReserv00", 0);
            m_MovieAdReserv01 = GetULong(GetLabelName() + "m_MovieAdReserv01", 0);

            m_PurchaseMReserv00 = GetULong(GetLabelName() + "m_PurchaseMReserv00", 0);
            m_PurchaseMReserv01 = GetULong(GetLabelName() + "m_PurchaseMReserv01", 0);
            m_PurchaseMReserv02 = GetULong(GetLabelName() + "m_PurchaseMReserv02", 0);
            m_PurchaseMReserv03 = GetULong(GetLabelName() + "m_PurchaseMReserv03", 0);
            m_PurchaseMReserv04 = GetULong(GetLabelName() + "m_PurchaseMReserv04", 0);
            m_PurchaseMReserv05 = GetULong(GetLabelName() + "m_PurchaseMReserv05", 0);
        }

        /// <summary>
        /// Ids 0 to 5 are always available. Ids 6 and 7 are blocked for two hours after the
        /// matching movie time: watched at 10:00 and checked at 11:30, 12:00 is still later, so it
        /// returns false, and at 12:01 it returns true. Any other id returns true.
        /// </summary>
        public bool TestAd(int id)
        {
            //ID=0-5は課金アイテムなので無条件で表示可能//
            switch (id)
            {
                case 0:
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                    return true;

                case 6:
                    if (m_MovieAdTime00.AddHours(2) > GameData.GetNowDayTime())
                    {
                        return false;
                    }
                    break;
                case 7:
                    if(m_MovieAdTime01.AddHours(2) > GameData.GetNowDayTime())
                    {
                        return false;
                    }
                    break;
                default:
                    break;
            }

            return true;
        }
        /// <summary>
        /// Ids 0 to 5 map to the m_PurchaseMReserv fields and ids 6 and 7 to the m_MovieAdReserv
        /// fields; the result is true when that amount is above zero. m_SNSReserv has no id, and
        /// every other id returns false.
        /// </summary>
        public bool GetReservFg(int id)
        {
            bool ret = false;

            switch (id)
            {
                case 0:
                    if (m_PurchaseMReserv00 > 0)
                    {
                        ret = true;
                    }
                    break;
                case 1:
                    if (m_PurchaseMReserv01 > 0)
                    {
                        ret = true;
                    }
                    break;
                case 2:
                    if (m_PurchaseMReserv02 > 0)
                    {
                        ret = true;
                    }
                    break;
                case 3:
                    if (m_PurchaseMReserv03 > 0)
                    {
                        ret = true;
                    }
                    break;
                case 4:
                    if (m_PurchaseMReserv04 > 0)
                    {
                        ret = true;
                    }
                    break;
                case 5:
                    if (m_PurchaseMReserv05 > 0)
                    {
                        ret = true;
                    }
                    break;
                case 6:
                    if (m_MovieAdReserv00 > 0)
                    {
                        ret = true;
                    }
                    break;
                case 7:
                    if (m_MovieAdReserv01 > 0)
                    {
                        ret = true;
                    }
                    break;

                default:
                    break;
            }

            return ret;
        }

        //デバッグ用の初期化メソッド//
        public void RestMovieAdTime()
        {
            // Three hours back is past TestAd's two-hour wait, so ids 6 and 7 become available at
            // once. The change stays in memory until Save runs.
            m_MovieAdTime00 = GameData.GetNowDayTime().AddHours(-3);
            m_MovieAdTime01 = GameData.GetNowDayTime().AddHours(-3);
        }
    }

    ////==================////
    /////＜成長設備＞/////
    ////==================////
    public class CUpgradeData : PreSaveLoadCore
    {
        public int m_ID;

        public bool m_Fg;
        public bool m_LockFg;   //ロック中のアイテムは二度と戻ってこないように新規記録も消去する//
        public int m_NewFg;     //初回か//初メッセージか//チュートリアルスタートか//
        
        public int m_Status;
        public int m_Level;

        public int m_AccumulationEffect;    //加算効果適用済みを記録する//

        public int m_LastHarvestCnt;        //最終リロード時のトマト収穫数//

        public System.DateTime m_HarvestTime;   //収穫感覚計算用//

        //アーティクル参照, 0番目はNULL//
        public STTYPE[] m_TomatoStatus;

        //抽選からのディレイ計算等で使用する//
        public System.DateTime[] m_TomatoTime;
        

        public CUpgradeData(int id)
        {
            m_ID = id;
            // Constructed only with its array index in SetupData, so m_ID decides both the key
            // prefix and the defaults chosen in Laod.
            SetupData();
        }
        public void SetupData()
        {
            //アーティクル参照, 0番目はNULL//
            m_TomatoTime = new System.DateTime[m_FruitCntMax];
            // Both arrays have m_FruitCntMax (10) entries and are never saved. Laod resets them,
            // so their contents last only for the session.
            m_TomatoStatus = new STTYPE[m_FruitCntMax];
        }
        string GetLabelName()
        {
            // For example, id 7 gives the prefix CUpgradeData_007_.
            return "CUpgradeData_" + m_ID.ToString("D3") + "_";
        }
        public void Save()
        {
            // Save overwrites m_HarvestTime with the current time, so any earlier value is lost.
            // It is stored under the m_Game suffix.
            m_HarvestTime = GameData.GetNowDayTime();
            SetDateTime(GetLabelName() + "m_Game", m_HarvestTime);

            SetInt(GetLabelName() + "m_LastHarvestCnt", m_LastHarvestCnt);

            SetBool(GetLabelName() + "m_Fg", m_Fg);
            SetBool(GetLabelName() + "m_LockFg", m_LockFg);
            SetInt(GetLabelName() + "m_NewFg", m_NewFg);
            SetInt(GetLabelName() + "m_Status", m_Status);
            SetInt(GetLabelName() + "m_Level", m_Level);

            SetInt(GetLabelName() + "m_AccumulationEffect", m_AccumulationEffect);
        }

        public void Laod()
        {
            // A missing key gives the current time, so a never-saved upgrade looks as if it was
            // last saved now.
            m_HarvestTime = GetDateTime(GetLabelName() + "m_Game");

            m_LastHarvestCnt = GetInt(GetLabelName() + "m_LastHarvestCnt", 0);

            //最初の設備と二つ目はデフォルトで開いておく//
            if (m_ID <= 1)
            {
                // Ids 0 and 1 default to true and all others to false. The default applies only
                // when the key was never saved.
                m_Fg = GetBool(GetLabelName() + "m_Fg", true);
            }
            else
            {
                m_Fg = GetBool(GetLabelName() + "m_Fg", false);
            }
            if (m_ID >= m_FruitCntMax)
            {
                // With 13 upgrades, ids 10, 11 and 12 sit at or above m_FruitCntMax, so they load
                // as locked unless a saved value says otherwise.
                m_LockFg = GetBool(GetLabelName() + "m_LockFg", true);
            }
            else
            {
                m_LockFg = GetBool(GetLabelName() + "m_LockFg", false);
            }

            m_NewFg = GetInt(GetLabelName() + "m_NewFg", 0);

            m_Status = GetInt(GetLabelName() + "m_Status", 0);

            // Only id 0 defaults to level 1; every other upgrade defaults to level 0.
            if (m_ID == 0)
            {
                //最初の設備だけLV1から始める//
                m_Level = GetInt(GetLabelName() + "m_Level", 1);
            }
            else
            {
                m_Level = GetInt(GetLabelName() + "m_Level", 0);
            }

            m_AccumulationEffect = GetInt(GetLabelName() + "m_AccumulationEffect", 0);


            //トマト状態//
            for (int i = 0; i < m_TomatoStatus.Length; i++)
            {
                // Each load sets every status back to NULL and every time to now, whatever they
                // held before.
                m_TomatoStatus[i] = STTYPE.NULL;

            }

            for (int i = 0; i < m_TomatoTime.Length; i++)
            {
                m_TomatoTime[i] = GameData.GetNowDayTime();

            }

        }

        /// <summary>
        /// The order of members sets their integer codes, starting at NULL = 0, and MAX follows the
        /// last state. Inserting a member shifts the codes of those after it.
        /// </summary>
        public enum STTYPE
        {
            NULL = 0,           //未定義//

            AppearanceReserv,   //出現抽選//
            Appearance,         //出現//

            Wait,               //---待機---//

            DisappearReserv,    //消滅抽選//
            Disappear,          //消滅//

            GetResult,          //---タップ結果---//
            AutoResult,         //---自動消費---//


            MAX
        };
    }


    ////==================////
    /////＜実績＞/////
    ////==================////
    public class CAchievementData : PreSaveLoadCore
    {
        //実績を完了していたら何かしら出現する//
        //各出現エフェクトは実績の所有情報だけで管理できる//

        public int m_ID;

        public bool m_Fg;
        public int m_NewFg;     //NEWか//
        //新規ならエフェクトが派手になる//


        public CAchievementData(int id)
        {
            m_ID = id;
            SetupData();
        }
        public void SetupData()
        {

        }
        string GetLabelName()
        {
            // Keys look like CAchievementData_003_m_Fg. Save and Laod share this prefix, so both
            // must keep the same field suffixes.
            return "CAchievementData_" + m_ID.ToString("D3") + "_";
        }
        public void Save()
        {
            SetBool(GetLabelName() + "m_Fg", m_Fg);
            SetInt(GetLabelName() + "m_NewFg", m_NewFg);

        }

        public void Laod()
        {

            // Missing keys load as not achieved with m_NewFg 0.
            m_Fg = GetBool(GetLabelName() + "m_Fg", false);
            m_NewFg = GetInt(GetLabelName() + "m_NewFg", 0);

        }

    }


    ////==================////
    /////＜隠し要素用＞/////
    ////==================////
    public class CSpecialData : PreSaveLoadCore
    {
        public int m_ID;

        public bool m_Fg;
        public int m_NewFg;     //NEWか//

        public CSpecialData(int id)
        {
            m_ID = id;
            SetupData();
        }
        public void SetupData()
        {

        }
        string GetLabelName()
        {
            // Keys look like CSpecialData_012_m_NewFg, with the id padded to three digits.
            return "CSpecialData_" + m_ID.ToString("D3") + "_";
        }
        public void Save()
        {
            SetBool(GetLabelName() + "m_Fg", m_Fg);
            SetInt(GetLabelName() + "m_NewFg", m_NewFg);

        }

        public void Laod()
        {

            // Missing keys load as not unlocked with m_NewFg 0.
            m_Fg = GetBool(GetLabelName() + "m_Fg", false);
            m_NewFg = GetInt(GetLabelName() + "m_NewFg", 0);

        }

    }

    ////==================////
    /////＜プレイヤーのタイトル＞/////
    ////==================////
    public class CPlayerTitleData : PreSaveLoadCore
    {
        public int m_ID;

        public bool m_Fg;
        public int m_NewFg;     //NEWか//

        public CPlayerTitleData(int id)
        {
            m_ID = id;
            SetupData();
        }
        public void SetupData()
        {

        }
        string GetLabelName()
        {
            // Keys look like CPlayerTitleData_025_m_Fg, with the id padded to three digits.
            return "CPlayerTitleData_" + m_ID.ToString("D3") + "_";
        }
        public void Save()
        {
            SetBool(GetLabelName() + "m_Fg", m_Fg);
            SetInt(GetLabelName() + "m_NewFg", m_NewFg);

        }

        public void Laod()
        {

            // Missing keys load as not earned with m_NewFg 0.
            m_Fg = GetBool(GetLabelName() + "m_Fg", false);
            m_NewFg = GetInt(GetLabelName() + "m_NewFg", 0);

        }

    }


    ////==================////
    /////＜アイテム所持情報＞/////
    ////==================////
    public class CItemData : PreSaveLoadCore
    {
        public int m_ID;

        public bool m_Fg;
        public int m_NewFg;     //NEWか//
        public bool m_UseFg;    //使用中かどうか//

        public CItemData(int id)
        {
            m_ID = id;
            SetupData();
        }
        public void SetupData()
        {

        }
        string GetLabelName()
        {
            // Keys look like CItemData_049_m_UseFg for the last item id.
            return "CItemData_" + m_ID.ToString("D3") + "_";
        }
        public void Save()
        {
            SetBool(GetLabelName() + "m_Fg", m_Fg);
            SetInt(GetLabelName() + "m_NewFg", m_NewFg);
            SetBool(GetLabelName() + "m_UseFg", m_UseFg);

        }

        public void Laod()
        {

            // All three fields default to false or 0 when never saved, so a new player owns and
            // uses no item.
            m_Fg = GetBool(GetLabelName() + "m_Fg", false);
            m_NewFg = GetInt(GetLabelName() + "m_NewFg", 0);
            m_UseFg = GetBool(GetLabelName() + "m_UseFg", false);
        }

    }


}
