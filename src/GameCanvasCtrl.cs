/*
 * Drives one UI canvas and picks its startup setup from the GameObject's name. The background,
 * title, main and ad canvases start with the first SetupCanvasData argument true, and every other
 * name gets false. Only the title and main canvases queue a delayed fade that makes them the
 * shared active canvas. Per-frame base-class work is skipped while GameData reports a pause, popup
 * answers arrive through PopUpIDEvent, and the SE helpers play sounds through the shared
 * SoundCtrl.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameCanvasCtrl : Canvas2DUICtrl
{
    public enum CanvasType
    {
        NULL = 0,

        Title,

        StageSelect,

        Option,

        Purchase,

        Ad,

        Smoke,
    };

    public enum PopUpType
    {
        NULL = 0,

        Title,

        YesNo,

        Option,

        Purchase,
    };

    /// <summary>
    /// These names are compared with this.name in Awake and Start. Only the background, title, main
    /// and ad names are checked, so any other canvas falls into the default branch.
    /// </summary>
    private const string BkCanvasStr            = "BkCanvas";
    private const string TitleCanvasStr         = "TitleCanvas";
    private const string MainCanvasStr          = "MainCanvas";
    private const string StatsCanvasStr         = "StatsCanvas";
    private const string OptionCanvasStr        = "OptionPopUpCanvas";
    private const string PurchaseCanvasStr      = "PurchasePopUpCanvas";
    private const string AdCanvasStr            = "AdCanvas";
    private const string SmokeCanvasStr         = "SmokeCanvas";

    private const string Message00PopupCanvasStr   = "Message00PopupCanvas";
    private const string Message01PopupCanvasStr = "Message01PopupCanvas";


    //サウンドコントローラー
    SoundCtrl   SoundCtrlData;

    //ゲームシーンマネージャー
    GameSceneManager    GameSceneManagerData;

    //フェード時間
    float   m_def_fade_time = 0.5f;

    //------------------------------------------------------------
    //  初期化
    //------------------------------------------------------------
    private void Awake()
    {
        // The base Awake runs first, then the shared managers are fetched. GameData caches them on
        // first lookup, so every canvas holds the same instances.
        base.Awake();

        //ゲームシーンマネージャー
        GameSceneManagerData    = GameData.GetGameSceneManager();

        //サウンドコントローラー
        SoundCtrlData = GameData.GetSoundCtrl();


        // Only exact, case-sensitive name matches count. BkCanvas and AdCanvas share one setup
        // (true, NotDisp, 1.0f), and TitleCanvas and MainCanvas share another (true, Active,
        // 0.0f).
        if (this.name == BkCanvasStr)
        {
            //背景キャンバス
            SetupCanvasData(true, SortOder.NotDisp, 1.0f);
        }
        else
        if (this.name == TitleCanvasStr)
        {
            //タイトルキャンバス
            SetupCanvasData(true, SortOder.Active, 0.0f);
        }
        else
        if (this.name == MainCanvasStr)
        {
            //メインキャンバス
            SetupCanvasData(true, SortOder.Active, 0.0f);
        }
        else
        if (this.name == AdCanvasStr)
        {
            //アドキャンバス
            SetupCanvasData(true, SortOder.NotDisp, 1.0f);

        }
        else
        {
            //非表示      
            SetupCanvasData(false, SortOder.NotDisp, 0.0f);
        }
    }

    //------------------------------------------------------------
    //  スタート
    //------------------------------------------------------------
    private void Start()
    {
        base.Start();

        if (this.name == TitleCanvasStr)
        {
            // The title canvas waits 1 second before its fade, the main canvas 6 seconds, and a
            // restart 3 seconds.
            StartCoroutine(StartTitle());
        }
        else
            if (this.name == MainCanvasStr)
        {
            StartCoroutine(StartMain());
        }
    }

    //------------------------------------------------------------
    //  更新
    //------------------------------------------------------------
    private void Update()
    {
        // While paused, whatever per-frame work the base class does is frozen. GameData.SetPause
        // only changes the flag in the FIELD scene.
        if(GameData.IsPause())
        {
            return;
        }
        base.Update();
    }

    //------------------------------------------------------------
    //  レイトアップデート
    //------------------------------------------------------------
    private void LateUpdate()
    {
        if(GameData.IsPause())
        {
            return;
        }
        base.LateUpdate();
    }

    //------------------------------------------------------------
    //  キャンバスリスタート
    //------------------------------------------------------------
    public void ReStartCanvas()
    {
        // Alpha drops to 0 at once, then the coroutine fades the canvas after its wait and takes
        // the active-canvas slot again.
        CanvasItemAlphaChenge(0.0f);
        StartCoroutine(ReStartMain());
    }

    //------------------------------------------------------------
    //  スタートタイトル
    //------------------------------------------------------------
    IEnumerator StartTitle()
    {
        float startTime = Time.time;
        // WaitForSeconds counts scaled time, so at the 3x speed set by GameData.SetGameSpeed3X the
        // delay passes faster in real time.
        yield return new WaitForSeconds(1.0f);

        DoFade(AnimeType.Alpha, FadeStatus.OUT, m_def_fade_time);
        // The static slot shared by all Canvas2DUICtrl instances is claimed only after the wait,
        // so another canvas may hold it until then.
        Canvas2DUICtrl.m_ActiveCanbas = this.gameObject;

        yield return null;
    }

    //------------------------------------------------------------
    //  スタートメイン
    //------------------------------------------------------------
    IEnumerator StartMain()
    {
        float startTime = Time.time;
        yield return new WaitForSeconds(6.0f);

        DoFade(AnimeType.Alpha, FadeStatus.OUT, m_def_fade_time);
        Canvas2DUICtrl.m_ActiveCanbas = this.gameObject;

        yield return null;
    }

    //------------------------------------------------------------
    //  リスタートメイン
    //------------------------------------------------------------
    IEnumerator ReStartMain()
    {
        float startTime = Time.time;
        yield return new WaitForSeconds(3.0f);

        DoFade(AnimeType.Alpha, FadeStatus.OUT, m_def_fade_time);
        Canvas2DUICtrl.m_ActiveCanbas = this.gameObject;

        yield return null;
    }

    //------------------------------------------------------------
    //  ポップアップIDイベントと選択肢
    //------------------------------------------------------------
    public override void PopUpIDEvent(bool fg, int id)
    {
        if (fg)
        {
            // This logs the popup ID stored on the base class, not the id argument, which helps
            // when tracing which popup answered.
            Debug.Log("PopUpIDEvent: " + Canvas2DUICtrl.m_PopUpID);

            // Only id 0 acts, opening a text message popup. Ids 1, 2 and 99 (cancel only), any
            // unknown id and every call with fg false are ignored.
            switch (id)
            {
                case 0:
                    DispTextMessagePopUpCanvas("購入完了!!");
                    break;

                case 1:
                    break;

                case 2:
                    break;

                case 99:
                    //キャンセルのみの場合
                    break;
            }
        }
        else
        {
        }
    }

    //------------------------------------------------------------
    //  SE関数
    //------------------------------------------------------------
    //  畑切り替え音
    public void ChengeFarmSE()
    {
    }

    //  ヒット
    public void HitSE()
    {
        // Each SE helper fetches the controller through GameData instead of the SoundCtrlData
        // field. Both resolve to the same cached component once Awake has run.
        GameData.GetSoundCtrl().PlaySE(GameSEType.HIT);
    }

    //  OK
    public void OkSE()
    {
        GameData.GetSoundCtrl().PlaySE(GameSEType.OK);
    }

    //  キャンセル
    public void CancelSE()
    {
        GameData.GetSoundCtrl().PlaySE(GameSEType.CANCEL);
    }

}
