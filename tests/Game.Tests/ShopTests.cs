using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Xunit;

/// <summary>
/// Issue 9: the paid modes and the shop on Android from the Menu scene: the mode buttons (LoadLevel, ShopManager),
/// the Etcetera popups and StoreKit_controler, the leaderboards. Billing answers unpaid unless the test grants
/// the product.
/// </summary>
public class ShopTests : TestWorld
{
	private readonly List<string> bought = new List<string>();
	private int failed;

	/// <summary>
	/// The Menu scene with the shipped parameters, once the plugin manager is ready and the store has answered;
	/// the account owns the granted skus.
	/// </summary>
	private void Start(params string[] grantedSkus)
	{
		ResetWorld(RuntimePlatform.Android);
		foreach (string sku in grantedSkus)
		{
			GoogleIAB.GrantForTest(sku);
		}
		PlayerLoop.RegisterScene("Game", GameScene.Build);
		PlayerLoop.RegisterScene("Menu", MenuScene.Build);
		Application.LoadLevel("Menu");
		PlayerLoop.Run(1f);
		PluginManager.PurchaseInappSucesfullEvent += key => bought.Add(key);
		PluginManager.PurchaseInappFailEvent += key => failed++;
	}

	/// <summary>
	/// A tap on the GUI object of that name, then a second for the button's delay and the store's answer.
	/// </summary>
	private static void Tap(string name)
	{
		Vector3 p = GameObject.Find(name).transform.position - GameObject.Find("GUICamera").transform.position;
		float unit = Screen.height / 10f;
		Host.Execute(string.Format(CultureInfo.InvariantCulture, "tap {0} {1}", Screen.width / 2f + p.x * unit, Screen.height / 2f - p.y * unit));
		PlayerLoop.Run(1f);
	}

	/// <summary>
	/// The player presses that button of the native popup.
	/// </summary>
	private static void Answer(string button)
	{
		GameObject.Find("EtceteraAndroidManager").SendMessage("alertButtonClicked", button);
		PlayerLoop.Run(1f);
	}

	private static string DeluxLabel()
	{
		return GameObject.Find("Delux").GetComponentInChildren<exSpriteFont>().text;
	}

	private bool Logged(string text)
	{
		return log.ToString().Contains(text);
	}

	[Fact]
	public void NormalModeIsFreeSavesTheModeAndLoadsTheGame()
	{
		Start();
		Tap("Normal");
		Assert.Equal(1, PlayerPrefs.GetInt("ModePlayed", 0));
		Assert.Equal("Normal", PlayerPrefs.GetString("LevelType", ""));
		Assert.NotNull(GameObject.Find("LevelManager"));
		Assert.False(Logged("purchaseProduct"));
	}

	[Fact]
	public void UnpaidModesAskForTheirPurchaseAndStayLocked()
	{
		Start();
		string[] modes = { "Fun", "Kids", "Baby", "Delux" };
		string[] skus = { "funmode", "kidsmode", "babymode", "deluxemode" };
		for (int i = 0; i < modes.Length; i++)
		{
			Tap(modes[i]);
			Assert.True(Logged("purchaseProduct(com.example.game." + skus[i] + ")"));
		}
		Assert.Equal(4, failed);
		Assert.Empty(bought);
		Assert.Equal(0, PlayerPrefs.GetInt("ModePlayed", 0));
		Assert.Null(GameObject.Find("LevelManager"));
		Assert.Equal("DELUXE", DeluxLabel());
	}

	[Fact]
	public void GrantedModeLoadsOnceBoughtAndBoughtDeluxOpensMoreGames()
	{
		Start();
		GoogleIAB.GrantForTest("com.example.game.deluxemode");
		GoogleIAB.GrantForTest("com.example.game.funmode");
		Tap("Delux");
		Assert.False(Logged("showMoreApps"));
		Tap("Delux");
		Assert.True(Logged("[Chartboost] showMoreApps()"));
		Tap("Fun");
		Assert.Null(GameObject.Find("LevelManager"));
		Tap("Fun");
		Assert.Equal(new[] { "inapp_DeluxeMode", "inapp_FunMode" }, bought);
		Assert.Equal(2, PlayerPrefs.GetInt("ModePlayed", 0));
		Assert.NotNull(GameObject.Find("LevelManager"));
	}

	[Fact]
	public void DeluxLabelShowsTheBoughtTextWhenTheShopOwnsDelux()
	{
		Start("com.example.game.deluxemode");
		// The label reads the shop when the menu starts; the store's inventory has marked Delux bought.
		Application.LoadLevel("Menu");
		PlayerLoop.Run(0.5f);
		Assert.Equal("Get a Free Game", DeluxLabel());
	}

	[Fact]
	public void PrepopupAsksFirstAndItsBuyLabelBuysDeluxeThroughStoreKit()
	{
		Start();
		Remote(Entry("PREPOPUP_ON", "true"));
		GoogleIAB.GrantForTest("com.example.game.deluxemode");

		Etcetera_controler.Instance.DeluxePOPUP();
		Assert.True(Logged("showAlert(\"Deluxe\", \"Do you want to buy the Deluxe version?\", [Not now], [Buy])"));
		Answer("Not now");
		Assert.False(Logged("purchaseProduct"));
		Etcetera_controler.Instance.DeluxePOPUP();
		Answer("Buy");

		Assert.True(Logged("purchaseSucceeded(com.example.game.deluxemode)"));
		foreach (string pref in new[] { "NOads", "BuyDeluxeMode", "BuyFunMode", "BuyKidsMode", "BuyBabyMode" })
		{
			Assert.Equal(1, PlayerPrefs.GetInt(pref, 0));
		}
		Assert.Equal("Get a Free Game", DeluxLabel());
	}

	[Fact]
	public void WithoutPrepopupThePurchaseIsAskedAtOnceAndStaysUnpaid()
	{
		Start();
		Etcetera_controler.Instance.KidsPOPUP();
		PlayerLoop.Run(1f);
		Assert.False(Logged("showAlert"));
		Assert.True(Logged("purchaseProduct(com.example.game.kidsmode)"));
		Assert.Equal(1, failed);
		Assert.Equal(0, PlayerPrefs.GetInt("NOads", 0));
		Assert.Equal(0, PlayerPrefs.GetInt("BuyKidsMode", 0));
	}

	[Fact]
	public void InappsAreAskedOnceReadyAndTheButtonsShowTheLeaderboards()
	{
		Start();
		Assert.True(Logged("queryInventory(com.example.game.funmode, com.example.game.babymode, com.example.game.deluxemode, com.example.game.kidsmode)"));
		Assert.True(Logged("Init inapps successfull"));
		Tap("GameCenterButton");
		Assert.True(Logged("[PlayGames] showLeaderboards()"));
		PlayerLoop.Pause(true);
		PlayerLoop.Pause(false);
		GC_controler.Instance.ShowGC_Total();
		Assert.True(Logged("showLeaderboard(local-leaderboard-total, "));
		PlayerLoop.Pause(true);
		PlayerLoop.Pause(false);
		Tap("Normal");
		Tap("PauseButton");
		Tap("GC_inGame");
		Assert.True(Logged("showLeaderboard(local-leaderboard-normal, "));
	}
}
