/*
 * Builds a modal dialog from a prefab under MenuCanvas, filled either with given title, text and
 * buttons or with a GameData parameter row chosen by DIALOG_ID. A caller creates a Dialog, calls
 * Create, then assigns dialogYesEvent and dialogNoEvent; the listeners invoke those delegates only
 * on click, so assigning them right after Create is enough. The callbacks in this program call
 * Delete to destroy the instantiated object. Apart from that object, the class keeps only the two
 * button ids, which pick the click sounds.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class Dialog {

	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    /// <summary>
    /// Its integer value is the row index passed to GameData.GetDialogParam, so the member order
    /// must match that table.
    /// </summary>
    public enum DIALOG_ID
    {
        CHECK_OLD,
        CHECK_PARENT,
        CHECK_BUY,
        ERROR,
        QUIT,
        ERROR_MOVIE,
        BONUS_ERROR
    };

    /// <summary>
    /// NONE (0) as the no-button id selects the one-button layout in CreateObject; the other values
    /// pick the sprite in LoadButtonSprite and the sound in PlaySounds.
    /// </summary>
    public enum BUTTON_ID
    {
        NONE,
        UPPER_TWENTY,
        UNDER_TWENTY,
        YES,
        NO,
        CLOSE
    };

    GameObject dialogObject;

    public delegate void DialogYesEvent();
    public DialogYesEvent dialogYesEvent;
    public delegate void DialogNoEvent();
    public DialogNoEvent dialogNoEvent;

    /// <summary>
    /// Stored at creation so the click handlers can still choose a sound after the callback has
    /// deleted the dialog object.
    /// </summary>
    BUTTON_ID yesId;
    BUTTON_ID noId;


    public void Create(string title, string text, BUTTON_ID yesIcon, BUTTON_ID noIcon)
    {
        CreateObject(title, text, (int)yesIcon, (int)noIcon);
        // Only this overload hides the ad icon.
        SingletonMonoBehaviour<AdManager>.Instance.Hideicon();
    }

    public void Create(DIALOG_ID id)
    {
        // Title and button ids come from the same GameData row; the body text is joined from that
        // row's Text00 to Text04 by LoadTextData.
        CreateObject(GameData.GetDialogParam((int)id).Title, LoadTextData((int)id), GameData.GetDialogParam((int)id).YesID, GameData.GetDialogParam((int)id).NoID);
    }



    void CreateObject(string title, string text, int yesButton, int noButton)
    {
        yesId = (BUTTON_ID)yesButton;
        noId = (BUTTON_ID)noButton;

        dialogObject = (GameObject)GameObject.Instantiate(Resources.Load("MenuAssets/Prefabs/Dialog"));

        // SetParent keeps the world transform by default, so scale, size delta and anchored
        // position are reset afterwards to let the prefab's anchors decide its placement.
        dialogObject.transform.SetParent(GameObject.Find("MenuCanvas").transform);
        dialogObject.transform.localScale = new Vector3(1, 1, 1);
        dialogObject.transform.GetComponent<RectTransform>().sizeDelta = new Vector3(0, 0, 0);
        dialogObject.transform.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 0, 0);

        dialogObject.transform.FindChild("window/Title").GetComponent<Text>().text = title;
        dialogObject.transform.FindChild("window/Text").GetComponent<Text>().text = text;
        // A no-button id of 0 shows only 1Button, wired to the yes handler; the back-key quit
        // prompt passes YES and NO and so gets the 2Buttons layout.
        if (noButton == 0)
        {
            dialogObject.transform.FindChild("window/1Button").gameObject.SetActive(true);
            dialogObject.transform.FindChild("window/1Button").GetComponent<Button>().onClick.AddListener(PushYesButton);
            dialogObject.transform.FindChild("window/1Button").GetComponent<Image>().sprite = LoadButtonSprite(yesButton);
        }
        else
        {
            dialogObject.transform.FindChild("window/2Buttons").gameObject.SetActive(true);
            dialogObject.transform.FindChild("window/2Buttons/Yes").GetComponent<Button>().onClick.AddListener(PushYesButton);
            dialogObject.transform.FindChild("window/2Buttons/No").GetComponent<Button>().onClick.AddListener(PushNoButton);
            dialogObject.transform.FindChild("window/2Buttons/Yes").GetComponent<Image>().sprite = LoadButtonSprite(yesButton);
            dialogObject.transform.FindChild("window/2Buttons/No").GetComponent<Image>().sprite = LoadButtonSprite(noButton); 
        }
    }

    public void Delete()
    {
        Object.Destroy(dialogObject);
    }

    /// <summary>
    /// Maps a button id to a sprite name, falling back to button_007 for NONE or unlisted ids, then
    /// loads every sprite under Sprite/UI on each call and returns the first with that name, or
    /// null when none matches.
    /// </summary>
    public Sprite LoadButtonSprite(int id)
    {
        string path = "button_007";
        switch ((BUTTON_ID)id)
        {
            case BUTTON_ID.YES:
                path = "button_007";
                break;
            case BUTTON_ID.NO:
                path = "button_008";
                break;
            case BUTTON_ID.UNDER_TWENTY:
                path = "button_012";
                break;
            case BUTTON_ID.UPPER_TWENTY:
                path = "button_011";
                break;
            case BUTTON_ID.CLOSE:
                path = "button_013";
                break;
        }

        // すべての画像を取得
        Sprite[] sprites = Resources.LoadAll<Sprite>("Sprite/UI");

        // 変数に入った画像の名前を検索し、一致する名前を見つける
        return System.Array.Find(sprites, sprite => sprite.name.Equals(path));
    }

    /// <summary>
    /// Joins Text00 to Text04 with a newline after each, stopping at the first field equal to
    /// string.Empty; Text00 is always added. E.g. Text00 "A", Text01 "B", Text02 empty gives
    /// "A\nB\n".
    /// </summary>
    public string LoadTextData(int id)
    {
        string text = string.Empty;
        text = text + GameData.GetDialogParam(id).Text00 + "\n";
        if (GameData.GetDialogParam(id).Text01 == string.Empty) return text;
        text = text + GameData.GetDialogParam(id).Text01 + "\n";
        if (GameData.GetDialogParam(id).Text02 == string.Empty) return text;
        text = text + GameData.GetDialogParam(id).Text02 + "\n";
        if (GameData.GetDialogParam(id).Text03 == string.Empty) return text;
        text = text + GameData.GetDialogParam(id).Text03 + "\n";
        if (GameData.GetDialogParam(id).Text04 == string.Empty) return text;
        text = text + GameData.GetDialogParam(id).Text04 + "\n";

        return text;
    }


    /// <summary>
    /// The caller's delegate runs first; the sound then uses the stored yesId, so it still plays
    /// after the delegate has deleted the dialog.
    /// </summary>
    void PushYesButton()
    {
        dialogYesEvent();
        PlaySounds((int)yesId);
    }

    void PushNoButton()
    {
        dialogNoEvent();
        PlaySounds((int)noId);
    }

    /// <summary>
    /// NONE has no case and plays nothing; both age buttons share the HIT sound with YES.
    /// </summary>
    void PlaySounds(int id)
    {
        switch ( (BUTTON_ID)id )
        {
            case BUTTON_ID.YES:
                GameData.GetSoundCtrl().PlaySE(GameSEType.HIT);
                break;
            case BUTTON_ID.NO:
                GameData.GetSoundCtrl().PlaySE(GameSEType.NG);
                break;

            case BUTTON_ID.UNDER_TWENTY:    
                GameData.GetSoundCtrl().PlaySE(GameSEType.HIT);
                break;
            case BUTTON_ID.UPPER_TWENTY:
                GameData.GetSoundCtrl().PlaySE(GameSEType.HIT);
                break;
            case BUTTON_ID.CLOSE:
                GameData.GetSoundCtrl().PlaySE(GameSEType.CLOSE);
                break;
        }
    }
}
