/*
 * Drives the game through GameRun's scripted clicks, waits and key presses to check the shop's
 * money tab, its in-app purchases, video rewards, ads, price list and analytics. Each test
 * restarts play through Play, walks the dialogs by their Dialog(Clone) paths and checks the dialog
 * title, the lines in GameRun.Output, the save data reached through Ev and GameRun.Save, and the
 * stored count GameRun.Stored. A purchase is paid only while StoreInventory.TestPays is set. Web
 * replies come from a local Server that redirects EngineHost.WwwHost while it is alive, and Until
 * polls frames for them because they arrive in real time.
 */
using System;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Money shop, in-app purchases, rewarded videos and presents, ads, the price list and analytics.
public class MoneyShopTests
{
	/// <summary>
	/// Money ends with a slash so that item and window paths can be appended to it directly.
	/// </summary>
	const string Dlg = "UIPac/MenuCanvas/Dialog(Clone)", Money = "UIPac/MenuCanvas/Contents/ShopMenu/Money/";

	// StoreEvents are static: drop the handlers of earlier sessions' StoreManagers.
	static void Play(bool network = false)
	{
		StoreEvents.OnMarketPurchase = null;
		StoreEvents.OnUnexpectedErrorInStore = null;
		StoreEvents.OnMarketPurchaseCancelled = null;
		// network is passed on to StartPlaying; the price list and analytics tests pass true to
		// get their replies, and the others start with false.
		GameRun.StartPlaying(null, network);
	}

	/// <summary>
	/// The one-second wait lets the shop menu come up before the money tab is clicked; Buy and the
	/// price tests both depend on this order.
	/// </summary>
	static void OpenMoneyTab() => GameRun.Run("click UIPac/MainCanvas/MenuButtons/ShopBtn", "wait 1", "click UIPac/MenuCanvas/Contents/ShopMenu/Tabs/MoneyTab");

	static void Buy(int item)
	{
		OpenMoneyTab();
		// Buy(6), for example, clicks Items/Money6 and then the window's buy button; the 0.2 s run
		// lets the first dialog or the video appear before the caller checks it.
		GameRun.Run("click " + Money + "Items/Money" + item, "click " + Money + "window/windowChild/BuyButton", "wait 0.2");
	}

	static void Click(string path) => GameRun.Run("click " + path, "wait 0.2");

	/// <summary>
	/// This returns null when no dialog is up, so Assert.Null(Title()) checks that the whole dialog
	/// chain has closed.
	/// </summary>
	static string Title() => GameObject.Find(Dlg + "/window/Title")?.GetComponent<Text>().text;

	/// <summary>
	/// This matches any output line so far that contains part; it is used where only a prefix such
	/// as "store " is known.
	/// </summary>
	static bool Lines(string part) => GameRun.Output.Any(l => l.Contains(part));

	static GameObject Loading => SingletonMonoBehaviour<MenuCanvas>.Instance.Menuparts[1].GetComponent<MoneyShop>().loadingObject;

	/// <summary>
	/// The property is re-read on each use, so after Play restarts the session it gives that
	/// session's event data.
	/// </summary>
	static SaveLoadData.CEventData Ev => GameRun.Save.GetEventData();

	// Runs game frames until the condition holds; web replies come in real time.
	static void Until(Func<bool> done)
	{
		// The loop runs at most 300 rounds of 0.1 s game time with 10 ms of real sleep each, about
		// 3 s of wall time for a reply; the final assert fails the test if the condition never
		// holds.
		for (int i = 0; i < 300 && !done(); i++) { GameRun.Run("wait 0.1"); Thread.Sleep(10); }
		Assert.True(done());
	}

	// Serves one file on 127.0.0.1 (a free port) and points WWW there while alive.
	sealed class Server : IDisposable
	{
		readonly HttpListener listener = new HttpListener();
		public int Served;
		public Server(string path, byte[] file)
		{
			string host = GameRun.FreeHost();
			listener.Prefixes.Add("http://" + host + "/");
			listener.Start();
			// Setting WwwHost sends the game's web requests to this listener's host and port.
			EngineHost.WwwHost = host;
			// The accept loop runs on a pool thread and answers each request: 200 with the file
			// when the path ends with the given path, otherwise 404 with an empty body. Served
			// counts every answered request, hit or miss, with Interlocked because the test thread
			// reads it.
			Task.Run(() =>
			{
				while (listener.IsListening)
				{
					HttpListenerContext c;
					// GetContext throws once Dispose closes the listener, and catching that ends
					// the loop.
					try { c = listener.GetContext(); } catch { return; }
					bool found = c.Request.Url.AbsolutePath.EndsWith(path);
					c.Response.StatusCode = found ? 200 : 404;
					c.Response.OutputStream.Write(found ? file : new byte[0]);
					c.Response.Close();
					Interlocked.Increment(ref Served);
				}
			});
		}
		/// <summary>
		/// WWW is pointed back at GameRun.NoServer before the listener closes, so later sessions
		/// get no web replies.
		/// </summary>
		public void Dispose() { EngineHost.WwwHost = GameRun.NoServer; listener.Close(); }
	}

	static readonly byte[] Png = { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10, 0, 0, 0, 13, (byte)'I', (byte)'H', (byte)'D', (byte)'R', 0, 0, 0, 1, 0, 0, 0, 1, 8, 6, 0, 0, 0 };

	[Fact]
	public void AnUnpaidPurchaseWalksTheDialogsToTheErrorDialogAndCreditsNothing()
	{
		Play();
		Buy(0);
		Assert.Equal("年齢の確認", Title());
		Click(Dlg + "/window/2Buttons/Yes");
		Assert.Equal("購入の確認", Title());
		// No ends the flow, and the back key closes the menu again.
		Click(Dlg + "/window/2Buttons/No");
		Assert.Null(Title());
		GameRun.Run("key escape");
		Assert.False(MenuCanvas.GetIsOpenMenu());

		Buy(0);
		Click(Dlg + "/window/2Buttons/Yes");
		// Stored is sampled before the final Yes; without TestPays the store reports a cancel, and
		// the flow ends in the error dialog.
		ulong before = GameRun.Stored;
		Click(Dlg + "/window/2Buttons/Yes");
		Assert.Contains("store cancelled purchase_item_001", GameRun.Output);
		Assert.Equal("エラー", Title());
		Assert.False(Loading.activeSelf);
		Click(Dlg + "/window/1Button");
		Assert.Null(Title());
		Assert.False(SingletonMonoBehaviour<MenuCanvas>.Instance.isEvent);
		GameRun.Run("click UIPac/MenuCanvas/Contents/CloseBtn", "wait 2");
		// The range allows up to 100 of per-second income over the waits, but nothing near the
		// pack's 10,000.
		Assert.InRange(GameRun.Stored - before, 0UL, 100UL);
		Assert.False(Ev.GetReservFg(0));
		Assert.False(GameRun.Save.GetCountData().m_PurchaseM00);
	}

	[Fact]
	public void APaidPackClosesTheMenuAndIsCreditedOnceOnTheNextFreeFrame()
	{
		Play();
		Buy(0);
		Click(Dlg + "/window/2Buttons/Yes");
		ulong before = GameRun.Stored;
		StoreInventory.TestPays = true;
		try { GameRun.Run("click " + Dlg + "/window/2Buttons/Yes"); }
		finally { StoreInventory.TestPays = false; }
		Assert.Contains("store paid purchase_item_001", GameRun.Output);
		Assert.False(MenuCanvas.GetIsOpenMenu());
		Assert.False(Loading.activeSelf);
		Assert.Null(Title());
		Assert.False(Ev.GetReservFg(0));
		// The credit is the pack's 10,000 plus at most 10 of income from that click's frames; the
		// floating value shows it with a thousands separator.
		Assert.InRange(GameRun.Stored - before, 10000UL, 10010UL);
		Assert.Contains(GameObject.Find("UIPac/MainCanvas/ValueEffect").GetComponentsInChildren<Text>(), t => t.text.Contains("10,000"));
		GameRun.Run("wait 3");
		// Three seconds later the gain still fits under 10,020, so the pack was not credited a
		// second time.
		Assert.InRange(GameRun.Stored - before, 10000UL, 10020UL);
		// The menu closed through the purchase, so the interstitial that a plain menu close shows
		// does not appear.
		Assert.DoesNotContain("ad interstitial shown", GameRun.Output);
		// The purchase unlocks its achievement (ConditionID 17, 0).
		Assert.True(GameRun.Save.GetAchievementData(70).m_Fg);
		Assert.False(GameRun.Save.GetAchievementData(75).m_Fg);
	}

	[Fact]
	public void UnderTwentyAsksForConsentWhereNoEndsTheFlowAndYesBuysAnHoursBoost()
	{
		Play();
		Buy(3);
		// No to the age question leads to the guardian dialog, and No there ends the flow before
		// any store line is written.
		Click(Dlg + "/window/2Buttons/No");
		Assert.Equal("保護者の確認", Title());
		Click(Dlg + "/window/2Buttons/No");
		Assert.Null(Title());
		Assert.False(Lines("store "));
		Assert.False(SingletonMonoBehaviour<MenuCanvas>.Instance.isEvent);

		// The money tab and item 3 are still selected, so only the buy button needs pressing
		// again.
		GameRun.Run("click " + Money + "window/windowChild/BuyButton", "wait 0.2");
		Click(Dlg + "/window/2Buttons/No");
		Click(Dlg + "/window/2Buttons/Yes");
		Assert.Equal("購入の確認", Title());
		ulong before = GameRun.Stored, sec = GameData.GetSECTotalTomatoValue();
		StoreInventory.TestPays = true;
		try { GameRun.Run("click " + Dlg + "/window/2Buttons/Yes"); }
		finally { StoreInventory.TestPays = false; }
		Assert.Contains("store paid purchase_item_004", GameRun.Output);
		// Item index 3 is purchase_item_004 and m_PurchaseM03. It pays an hour of the per-second
		// total, so a sec of 5 gives 18,000, with up to 10 of income on top.
		Assert.InRange(GameRun.Stored - before, 3600 * sec, 3600 * sec + 10);
		Assert.True(GameRun.Save.GetCountData().m_PurchaseM03);
	}

	[Fact]
	public void AWatchedUnityAdsVideoReservesThreeBonusCharactersForThePresentButton()
	{
		Play();
		Buy(6);
		Assert.Contains("ad video shown", GameRun.Output);
		// One shown video reserves three characters at once, and the present button spends all
		// three.
		Assert.Equal(3UL, Ev.m_MovieAdReserv00);
		Assert.False(SingletonMonoBehaviour<MenuCanvas>.Instance.isEvent);
		GameRun.Run("click UIPac/MenuCanvas/Contents/CloseBtn", "wait 0.5");
		Assert.True(GameData.Present00Object().activeSelf);
		Click("UIPac/MainCanvas/Present00Panel");
		Assert.Equal(3, GameObject.Find("UIPac/MainCanvas/Bonus").GetComponentsInChildren<BonusCharaCtrl>().Length);
		Assert.Equal(0UL, Ev.m_MovieAdReserv00);
		Assert.False(GameData.Present00Object().activeSelf);
		Assert.True(GameRun.Save.GetAchievementData(76).m_Fg);
	}

	// The ready flag of the plugin's video is static: the part without the image comes first, and no other
	// test serves the image.
	[Fact]
	public void ThePluginVideoGivesTheMovieErrorWithoutItsImageAndOnceItLoadsReservesFiveBonusCharacters()
	{
		Play();
		Buy(7);
		Assert.Equal("お知らせ", Title());
		Assert.StartsWith("動画を再生できませんでした。", GameObject.Find(Dlg + "/window/Text").GetComponent<Text>().text);
		Assert.Equal(0UL, Ev.m_MovieAdReserv01);
		// Closed, the back key closes the menu, then asks to quit.
		Click(Dlg + "/window/1Button");
		GameRun.Run("key escape");
		Assert.False(MenuCanvas.GetIsOpenMenu());
		GameRun.Run("key escape");
		Assert.StartsWith("ゲームを終了します。宜しいですか？", GameObject.Find(Dlg + "/window/Text").GetComponent<Text>().text);
		Assert.DoesNotContain("ad reward video shown appro-guide", GameRun.Output);

		// With the image served, the session is restarted so that the plugin loads at start. Until
		// waits for its result line, and item 7 is bought inside the using block while the server
		// still answers.
		using (new Server("/trigger/appro-guide.png", Png))
		{
			Play();
			Until(() => Lines("失敗 してない"));
			Buy(7);
		}
		Assert.Contains("ad reward video shown appro-guide", GameRun.Output);
		Assert.Contains("エンドカードを閉じました。", GameRun.Output);
		Assert.Equal(5UL, Ev.m_MovieAdReserv01);
		GameRun.Run("click UIPac/MenuCanvas/Contents/CloseBtn", "wait 0.5");
		Click("UIPac/MainCanvas/Present01Panel");
		Assert.Equal(5, GameObject.Find("UIPac/MainCanvas/Bonus").GetComponentsInChildren<BonusCharaCtrl>().Length);
		Assert.False(GameData.Present01Object().activeSelf);
	}

	[Fact]
	public void AVideoWatchesOnlyTwoHoursAfterTheLastAndNotWhileAPresentWaits()
	{
		Play();
		// A last video one hour ago is within the two-hour wait, so nothing plays, no dialog
		// opens, and only the sound SE12_b is heard.
		Ev.m_MovieAdTime00 = GameData.GetNowDayTime().AddHours(-1);
		Buy(6);
		Assert.DoesNotContain("ad video shown", GameRun.Output);
		Assert.Null(Title());
		Assert.Equal("play SE12_b", GameRun.Output.Last(l => l.StartsWith("play ")));

		// Three hours ago is past the wait, but a pending reservation of 3 blocks the video with a
		// notice and is left unchanged.
		Ev.m_MovieAdTime00 = GameData.GetNowDayTime().AddHours(-3);
		Ev.m_MovieAdReserv00 = 3;
		GameRun.Run("click " + Money + "window/windowChild/BuyButton", "wait 0.2");
		Assert.DoesNotContain("ad video shown", GameRun.Output);
		Assert.Equal("お知らせ", Title());
		Assert.StartsWith("プレゼントの受け取り待ちです。", GameObject.Find(Dlg + "/window/Text").GetComponent<Text>().text);
		Click(Dlg + "/window/1Button");
		Assert.Equal(3UL, Ev.m_MovieAdReserv00);
	}

	[Fact]
	public void AdsLoadAtStartIconsFollowTheMenuAndTheListingOpensAWebView()
	{
		Play();
		foreach (var l in new[] { "ad banner shown", "広告読み込み成功", "Success PrepareAdCallback On Unity" })
			Assert.Contains(l, GameRun.Output);
		// Icons counts the icon's shown lines over the whole session, so the expected values add
		// up: 0 at start, 1 after the shop opens, 2 after the web view closes, and 3 after the
		// menu reopens.
		Assert.Equal(0, Icons());
		GameRun.Run("click UIPac/MainCanvas/MenuButtons/ShopBtn", "wait 1");
		Assert.Equal(1, Icons());

		// The listing hides the icon while its web view is up.
		GameRun.Run("click UIPac/MenuCanvas/Contents/AdcropsBtn", "wait 1.5");
		Assert.Contains(GameRun.Output, l => l.StartsWith("webview shown ") && l.EndsWith("/sp/adnet00.html"));
		GameRun.Run("wait 2", "click UIPac/MenuCanvas/Adcrops/CloseBtn", "wait 0.2");	// the close waits 3 s from the open
		Assert.Null(UnityEngine.Object.FindObjectOfType(typeof(WebViewObject)));
		Assert.Equal(2, Icons());

		// Closing the menu shows an interstitial and loads the next; the icon goes until the menu opens again.
		int loads = GameRun.Output.Count(l => l == "広告読み込み成功");
		GameRun.Run("click UIPac/MenuCanvas/Contents/CloseBtn", "wait 0.5");
		Assert.Contains("ad interstitial shown", GameRun.Output);
		Assert.Equal(loads + 1, GameRun.Output.Count(l => l == "広告読み込み成功"));
		GameRun.Run("click UIPac/MainCanvas/MenuButtons/ShopBtn", "wait 1");
		Assert.Equal(3, Icons());
	}

	static int Icons() => GameRun.Output.Count(l => l.StartsWith("ad icon shown nendadicon_L"));

	/// <summary>
	/// The item is selected without being bought, and its price label is read; the money tab must
	/// already be open.
	/// </summary>
	static string Price(int item)
	{
		GameRun.Run("click " + Money + "Items/Money" + item);
		return GameObject.Find(Money + "window/windowChild/PriceBack/Price").GetComponent<Text>().text;
	}

	[Fact]
	public void PricesShowDashesOfflineAndTheServedSecondLineOnline()
	{
		Play();
		OpenMoneyTab();
		Assert.Equal("----", Price(1));

		// The reply is a platform line followed by comma-separated prices in item order. Item 1
		// therefore reads the second entry, 250, and item 5 the sixth, 960, both shown with a yen
		// sign.
		var list = Encoding.UTF8.GetBytes("ios\r\n\\120,\\250,\\480,\\120,\\360,\\960\r\n");
		using (new Server("/sp/IAP.html", list))
		{
			Play(true);
			// Once the list is loaded the server can go, because the reopened tab reads the stored
			// list.
			Until(() => GameData.m_PraceListData != null);
		}
		OpenMoneyTab();
		Assert.Equal("¥250", Price(1));
		Assert.Equal("¥960", Price(5));
	}

	[Fact]
	public void APriceReplyOfOneLineLeavesTheDashes()
	{
		using (var server = new Server("/sp/IAP.html", Encoding.UTF8.GetBytes("\\120,\\250")))
		{
			Play(true);
			// Served only shows that the request was answered, so the extra second gives the game
			// time to handle the reply before the dashes are checked.
			Until(() => server.Served > 0);
			GameRun.Run("wait 1");
		}
		OpenMoneyTab();
		Assert.Equal("----", Price(0));
	}

	[Fact]
	public void AnalyticsPostsEachEventOnlineAndNothingOffline()
	{
		Play(true);
		Assert.Contains("analytics Achievement/1/Unlock/0", GameRun.Output);
		GameRun.Save.GetCountData().AddTomat(1000000, 0);
		GameRun.Run("click UIPac/MainCanvas/MenuButtons/FarmBtn", "wait 1", "click UIPac/MenuCanvas/Contents/FarmMenu/Scroll/Grid/ShopNode(Clone)/Button[1]",
			"click UIPac/MenuCanvas/Contents/CloseBtn", "wait 1");
		Assert.Contains("analytics Facilities/2/Unlock/0", GameRun.Output);
		GameRun.Save.GetSystemData().m_SpecialCurrent = 1;
		GameRun.Run("click UIPac/MainCanvas/MenuButtons/MultiBtn", "wait 1", "click UIPac/MenuCanvas/Contents/MultiMenu/Tabs/PetTab",
			"click UIPac/MenuCanvas/Contents/MultiMenu/Pets/Scroll/Grid/petItem(Clone)[0]", "click UIPac/MenuCanvas/Contents/MultiMenu/Pets/window/windowChild/ChangeButton",
			"click UIPac/MenuCanvas/Contents/CloseBtn", "wait 1");
		Assert.Contains("analytics Button/1/Pet/0", GameRun.Output);
		Buy(6);
		Assert.Contains("analytics Button/1/Movie/0", GameRun.Output);
		// Buy(6) left the money tab open, so item 2 is selected there directly.
		GameRun.Run("click " + Money + "Items/Money2", "click " + Money + "window/windowChild/BuyButton");
		Assert.Contains("analytics Button/2/Purchase/0", GameRun.Output);

		Play();
		Buy(6);
		GameRun.Run("click " + Money + "Items/Money2", "click " + Money + "window/windowChild/BuyButton");
		// This passes only because Output holds just the offline session's lines, none of which
		// start with analytics.
		Assert.DoesNotContain(GameRun.Output, l => l.StartsWith("analytics"));
	}
}
