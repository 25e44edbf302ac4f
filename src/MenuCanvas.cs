/*
 * Drives the menu canvas: opening and closing menu panels through its Animator, the back-key quit
 * prompt, a web view panel opened by OpenAdcrops, and the ad icon and interstitial calls around
 * these. The static Incetance, set in Awake, lets the static OnMenuEvent reach the instance, and
 * isEvent blocks the back key while a dialog or purchase flow runs. Two timers advanced in Update
 * gate how soon the web view panel can be opened again or closed, and three coroutines repeatedly
 * reassert or tear down the web view's visibility.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Kayac;
using UnityEngine.UI;
using HutongGames.PlayMaker;

public class MenuCanvas : SingletonMonoBehaviour<MenuCanvas> {

    /// <summary>
    /// Assigned in Awake and used by the static OnMenuEvent to reach this instance.
    /// </summary>
    public static MenuCanvas Incetance = null;

    /// <summary>
    /// Seconds each timer must exceed before OpenAdcrops or CloseAdcrops acts.
    /// </summary>
    private const float waittime = 3.0f;
    public RectTransform ContentsRect;
    Vector2 CanvasSize;
    public GameObject MenuBG;
    public GameObject[] Menuparts = new GameObject[4];
    public float MarginX = 10;
    public float MarginTop = 10;
    public float MarginBottom = 60;
    public GameObject MenuContents;
    public GameObject helpObject;
    /// <summary>
    /// Static so GetIsOpenMenu can report it without an instance; set by OpenMenu, cleared by
    /// CloseMenu and Awake.
    /// </summary>
    static bool isMenuOpen;

    /// <summary>
    /// While true the back key does nothing; MoneyShop's dialogs and purchase callbacks clear it.
    /// </summary>
    public bool isEvent;

    public GameObject adcropsObject;
    GameObject webViewOb;
    WebViewObject webViewObject;
    /// <summary>
    /// Tells ShowWebview and HideWebview which visibility to reassert, while isShow marks the panel
    /// open and selects which timer Update advances.
    /// </summary>
    bool isShowAdcrops;
    bool isShow;
    float opentime;
    float closetime2;
    static Dictionary<string, int> da;

    void Awake()
    {
        Incetance = this;
        isMenuOpen = false;

        isEvent = false;

        opentime = 0;
        closetime2 = 0;
    }

    // Use this for initialization
    void Start()
    {
        // Interstitial close results come back through InterstitialEvent, which quits on EXIT.
        SingletonMonoBehaviour<AdManager>.Instance.closeDelegate = new AdManager.CloseDelegate(InterstitialEvent);

        isShow = false;
        isShowAdcrops = false;

        // Runs for the object's lifetime, destroying a leftover web view every two seconds while
        // the panel is closed.
        StartCoroutine(AutoHideView());
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // The back key closes an open menu with an interstitial, or, with the menu closed and
            // the game operating, shows a quit prompt; nothing happens while isEvent is set.
            if (isMenuOpen && (!isEvent))
            {
                CloseMenu(true);
            }
            else if (!isMenuOpen && (GameData.IsOperation()) && (!isEvent))
            {
                Dialog dialog = new Dialog();
                dialog.Create(string.Empty, "ゲームを終了します。宜しいですか？\n", Dialog.BUTTON_ID.YES, Dialog.BUTTON_ID.NO);
                SingletonMonoBehaviour<AdManager>.Instance.Hideicon();

                Dialog.DialogYesEvent yesEvent = () =>
                {
                    dialog.Delete();
                    dialog = null;
                    // If InterAdView(1) returns false the app quits now; otherwise it only quits
                    // if AdManager later reports EXIT to InterstitialEvent.
                    if (!SingletonMonoBehaviour<AdManager>.Instance.InterAdView(1))
                    {
                        Application.Quit();
                    }
                };
                // Set so repeated back presses don't stack prompts; only the no handler clears it.
                isEvent = true;


                Dialog.DialogNoEvent noEvent = () =>
                {
                    isEvent = false;
                    dialog.Delete();
                    dialog = null;
                };

                dialog.dialogYesEvent = yesEvent;
                dialog.dialogNoEvent = noEvent;
            }
        }

        // While the panel is shown, closetime2 gains the frame's delta. It wraps to 0 past 30.
        if (isShow)
        {
            if (closetime2 > 30)
            {
                closetime2 = 0;
            }
            else
            {
                closetime2 += Time.deltaTime;
            }
        }
        else
        {
            // opentime counts only while the panel is hidden and also wraps past 30, so
            // OpenAdcrops acts only while it lies between 3 and about 30; e.g. once it resets at
            // 30.02, taps are ignored for the next 3 seconds.
            if (opentime > 30)
            {
                opentime = 0;
            }
            else
            {
                opentime += Time.deltaTime;
            }
        }
    }

    public void OnTapMenuCloseBtn()
    {
        CloseMenu(true);
    }

    public static void OnMenuEvent(params string[] values)
    {
        // Needs at least two values; only "RequestOpen" is handled, and its second value must
        // parse as an int or int.Parse throws.
        if (values.Length >= 2)
        {
            TestCanvas.AddLog("MEvt:" + values[0] + ":" + values[1]);

            switch (values[0])
            {
                case "RequestOpen":
                    Incetance.OpenMenu(int.Parse(values[1]));
                    break;

                default:
                    break;
            }
        }
    }


    public void OpenMenu(int id)
    {
        if (GameData.IsOperation())
        {
            GameData.GetSoundCtrl().PlaySE(GameSEType.MenuOpen);

            isMenuOpen = true;

            // Only the panel at index id is activated, null slots are skipped, and an id outside
            // the array leaves every panel inactive.
            for (int i = 0, l = Menuparts.Length; i < l; ++i)
            {
                if (Menuparts[i] != null)
                {
                    if (i != id)
                    {
                        Menuparts[i].SetActive(false);
                    }
                    else
                    {
                        Menuparts[i].SetActive(true);
                    }
                }
            }
            GetComponent<Animator>().SetTrigger("Open");

            // ShowAds shows the ad icon 0.2 seconds after the open trigger.
            StartCoroutine("ShowAds");
        }
    }

    public void CloseMenu(bool isOpenInter)
    {
        isMenuOpen = false;
        GameData.GetSoundCtrl().PlaySE(GameSEType.CLOSE);
        GetComponent<Animator>().SetTrigger("Close");

        SingletonMonoBehaviour<AdManager>.Instance.Hideicon();

        // MoneyShop passes false after a purchase so no interstitial follows it.
        if (isOpenInter)
        {
            SingletonMonoBehaviour<AdManager>.Instance.InterAdView(0);
        }
    }

    public void OpenHelp()
    {
        GameData.GetSoundCtrl().PlaySE(GameSEType.MenuOpen);
        helpObject.SetActive(true);
    }
    public void CloseHelp()
    {
        helpObject.GetComponent<Animator>().SetTrigger("close");
        GameData.GetSoundCtrl().PlaySE(GameSEType.CLOSE);
    }

    public void OpenAdcrops()
    {
        // Ignored until opentime passes waittime; the coroutine then builds the web view after a
        // one-second delay.
        if (opentime > waittime)
        {
            GameData.GetSoundCtrl().PlaySE(GameSEType.MenuOpen);
            adcropsObject.SetActive(true);
            SingletonMonoBehaviour<AdManager>.Instance.Hideicon();

            StartCoroutine("OpenAdcropsWebView");
        }
    }

    public void CloseAdcrops()
    {
        // OpenAdcropsWebView reset closetime2 to 0, so a close is accepted only more than 3
        // seconds after opening.
        if (closetime2 > waittime)
        {
            isShow = false;
            adcropsObject.GetComponent<Animator>().SetTrigger("close");
            GameData.GetSoundCtrl().PlaySE(GameSEType.CLOSE);

            StartCoroutine(HideWebview());
            SingletonMonoBehaviour<AdManager>.Instance.Showicon();

            // The web view is hidden and destroyed at once; resetting opentime makes the next open
            // wait another 3 seconds.
            webViewObject.SetVisibility(false);
            webViewObject = null;
            Destroy(webViewOb.gameObject);
            webViewOb = null;

            isShowAdcrops = false;
            opentime = 0;
        }
    }

    //
    // ウェブビュー表示
    //
    public IEnumerator OpenAdcropsWebView()
    {
        isShowAdcrops = true;
        closetime2 = 0;

        isShow = true;
        yield return new WaitForSeconds(1f);
        // Checked after the one-second wait in case isShow was cleared meanwhile.
        if (isShow)
        {
            // ウェブビューの作成
            if (webViewOb == null)
            {
                webViewOb = new GameObject("WebViewObject");
                webViewObject = webViewOb.AddComponent<WebViewObject>();
                webViewObject.Init();
            }

            // Margins are given in 160-dpi units and scaled to pixels, e.g. at 480 dpi the factor
            // is 3, giving 105, 198, 105 and 240; on a 1080x1920 screen the bottom becomes 276.
            int marginLeft = (int)(35f * (Screen.dpi / 160f));
            int marginTop = (int)(66f * (Screen.dpi / 160f));
            int marginRight = (int)(35f * (Screen.dpi / 160f));
            int marginBottom = (int)(80f * (Screen.dpi / 160f));

            if (Screen.height == 1920 && Screen.width == 1080)
            {
                marginBottom = (int)(marginBottom * 1.15f);
            }

            // 広告位置設定
            webViewObject.LoadURL("http://www.ads-studio.example/tomatodominion/sp/adnet00.html");
            // ShowWebview keeps reasserting visibility for ten seconds while isShowAdcrops stays
            // true.
            StartCoroutine(ShowWebview());
            webViewObject.SetMargins(marginLeft, marginTop, marginRight, marginBottom);
            webViewObject.SetVisibility(true);
        }
    }

    //
    // インターステシャル結果
    // 
    public void InterstitialEvent(AdManager.CloseEvent cEvent)
    {
        switch (cEvent)
        {
            case AdManager.CloseEvent.EXIT:
                StartCoroutine("QuitGame");
                break;

            case AdManager.CloseEvent.CLOSE:
                break;

            default:
                break;
        }
    }

    //
    // ゲーム終了
    //
    public IEnumerator QuitGame()
    {
        yield return new WaitForSeconds(1f);
        Application.Quit();
    }

    public IEnumerator HideWebview()
    {
        // Twenty half-second ticks: for ten seconds it hides the web view whenever the panel is
        // flagged closed and the object still exists; ShowWebview mirrors this for the open state.
        for (int i = 0; i < 20; ++i)
        {
            yield return new WaitForSeconds(0.5f);
            if (!isShowAdcrops && webViewObject)
            {
                webViewObject.SetVisibility(false);
            }
        }
    }

    public IEnumerator ShowWebview()
    {
        for (int i = 0; i < 20; ++i)
        {
            yield return new WaitForSeconds(0.5f);
            if (isShowAdcrops && webViewObject)
            {
                webViewObject.SetVisibility(true);
            }
        }
    }

    public IEnumerator AutoHideView()
    {
        while (true)
        {
            yield return new WaitForSeconds(2);

            if ((!isShow) && (webViewOb))
            {
                if (webViewObject)
                {
                    webViewObject.SetVisibility(false);
                }

                // Both references are cleared with the destroy, so later checks on webViewOb see
                // null and a new view is built on the next open.
                webViewObject = null;
                Destroy(webViewOb.gameObject);
                webViewOb = null;
                Debug.Log("AutoHideView() webViewOb dest");

            }
        }
    }


    public static bool GetIsOpenMenu()
    {
        return isMenuOpen;
    }


    public IEnumerator ShowAds()
    {
        yield return new WaitForSeconds(0.2f);
        SingletonMonoBehaviour<AdManager>.Instance.Showicon();
    }
}
