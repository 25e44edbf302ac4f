/*
 * Runs the paid-item purchase flow and applies rewarded-ad results for the shop menu. CheckOld
 * records the item and shows a chain of dialogs: yes on the age check goes straight to the
 * purchase confirmation, no goes to a parental-permission dialog whose yes leads to the same
 * confirmation. Confirming starts StoreManager.BuyItem with StoreDelegate registered for the
 * result. Cancel and error paths clear MenuCanvas.isEvent and restore the ad icon; rewarded-ad
 * grants happen at once, but the menu refresh waits for the next Update.
 */
using UnityEngine;

public class MoneyShop : MonoBehaviour
{
    /// <summary>
    /// Kept from CheckOld until StoreDelegate grants it on success.
    /// </summary>
    int targetItem;
    public StoreManager storeManager;

    public GameObject loadingObject;
    /// <summary>
    /// Set by MovieDelegate and consumed by Update, so the menu refresh runs in Update and not
    /// inside the ad callback.
    /// </summary>
    bool isSuccess;

    // Use this for initialization
    void Start()
    {
        SingletonMonoBehaviour<AdManager>.Instance.movieDelegate = new AdManager.MovieDelegate(MovieDelegate);
        isSuccess = false;
    }

    // Update is called once per frame
    void Update()
    {

        if (isSuccess)
        {
            isSuccess = false;
            MovieSuccessCloseMenu();
        }
    }

    public void CheckOld(int target)
    {
        targetItem = target;

        Dialog dialog = new Dialog();
        dialog.Create(Dialog.DIALOG_ID.CHECK_OLD);

        Dialog.DialogYesEvent yesEvent = () =>
        {
            dialog.Delete();
            dialog = null;
            StartBuyMoney();
        };

        Dialog.DialogNoEvent noEvent = () =>
        {
            dialog.Delete();
            dialog = null;
            ParentalPermission();
        };

        dialog.dialogYesEvent = yesEvent;
        dialog.dialogNoEvent = noEvent;
    }
    public void ParentalPermission()
    {
        Dialog dialog = new Dialog();
        dialog.Create(Dialog.DIALOG_ID.CHECK_PARENT);

        Dialog.DialogYesEvent yesEvent = () =>
        {
            dialog.Delete();
            dialog = null;
            StartBuyMoney();
        };

        // Declining parental permission ends the flow: it clears isEvent and brings the ad icon
        // back.
        Dialog.DialogNoEvent noEvent = () =>
        {
            SingletonMonoBehaviour<MenuCanvas>.Instance.isEvent = false;
            dialog.Delete();
            dialog = null;
            SingletonMonoBehaviour<AdManager>.Instance.Showicon();
        };

        dialog.dialogYesEvent = yesEvent;
        dialog.dialogNoEvent = noEvent;
    }


    public void StartBuyMoney()
    {
        Dialog dialog = new Dialog();
        dialog.Create(Dialog.DIALOG_ID.CHECK_BUY);
        Dialog.DialogYesEvent yesEvent = () =>
        {
            // The loading overlay stays up until StoreDelegate reports a result.
            loadingObject.SetActive(true);

            // Registered before BuyItem so even a result delivered during the call reaches
            // StoreDelegate.
            storeManager.storeDelegate = new StoreManager.StoreDelegate(StoreDelegate);
            storeManager.BuyItem(targetItem);
            dialog.Delete();
            dialog = null;
        };

        Dialog.DialogNoEvent noEvent = () =>
        {
            SingletonMonoBehaviour<MenuCanvas>.Instance.isEvent = false;
            dialog.Delete();
            dialog = null;
            SingletonMonoBehaviour<AdManager>.Instance.Showicon();
        };

        dialog.dialogYesEvent = yesEvent;
        dialog.dialogNoEvent = noEvent;
    }

    /// <summary>
    /// Only a yes handler is assigned; isShowIcon decides whether closing the error also shows the
    /// ad icon, and both callers here pass true.
    /// </summary>
    public void ErrorDialog(bool isShowIcon)
    {
        Dialog dialog = new Dialog();
        dialog.Create(Dialog.DIALOG_ID.ERROR);

        Dialog.DialogYesEvent yesEvent = () =>
        {
            SingletonMonoBehaviour<MenuCanvas>.Instance.isEvent = false;
            dialog.Delete();
            dialog = null;
            if (isShowIcon)
            {
                SingletonMonoBehaviour<AdManager>.Instance.Showicon();
            }
        };

        dialog.dialogYesEvent = yesEvent;
    }


    public void StoreDelegate(StoreManager.StoreEvent storeEvent)
    {
        switch (storeEvent)
        {
            case StoreManager.StoreEvent.SUCCESS:

                SingletonMonoBehaviour<MenuCanvas>.Instance.isEvent = false;
                // Closes the menu without an interstitial, then hides the ad icon and grants
                // targetItem.
                SingletonMonoBehaviour<MenuCanvas>.Instance.CloseMenu(false);
                loadingObject.SetActive(false);
                SingletonMonoBehaviour<AdManager>.Instance.Hideicon();

                GameData.ItempurchaseM(targetItem);
                Debug.Log("課金成功");

                break;
            // USECONDITION and every other failure show the error dialog; isEvent stays set until
            // that dialog is closed.
            case StoreManager.StoreEvent.USECONDITION:
                Debug.Log("使用中");
                ErrorDialog(true);
                loadingObject.SetActive(false);
                break;
            default:

                Debug.Log("課金失敗");
                ErrorDialog(true);
                loadingObject.SetActive(false);
                break;
        }
    }

    public void MovieDelegate(AdManager.MovieEvent movieEvent)
    {
        switch (movieEvent)
        {
            // Rewarded results grant fixed item ids 6 and 7; failed and skipped results change
            // nothing.
            case AdManager.MovieEvent.ADS_SUCCESS:
                isSuccess = true;
                GameData.ItempurchaseM(6);
                break;
            case AdManager.MovieEvent.ADS_FAILD:

                break;
            case AdManager.MovieEvent.ADS_SKIP:

                break;
            case AdManager.MovieEvent.APP_SUCCESS:
                GameData.ItempurchaseM(7);
                SingletonMonoBehaviour<AdManager>.Instance.ReloadAppPro();
                isSuccess = true;
                break;
            case AdManager.MovieEvent.APP_FAILD:

                break;
            default:
                break;
        }
    }
    public void MovieSuccessCloseMenu()
    {
        // Refreshes the money menu on this object's ShopMenu and re-enables the back key; the menu
        // itself stays open.
        GetComponent<ShopMenu>().SetMenuMoney();
        SingletonMonoBehaviour<MenuCanvas>.Instance.isEvent = false;
    }

}
