/*
 * Checks what a restart on the same save folder brings back, along with the menu's other buttons,
 * using the shared helpers, printed lines, UI texts and manager fields. State reaches the save
 * either through the game's own commands or straight through PlayerPrefs and PlayerPrefsX before
 * Restart. Time away is faked by writing the quit time between the pause and resume commands.
 */
using System;
using UnityEngine;
using Xunit;

// Saving, time away from the game, and the menu's other buttons.
public class SaveTests : GameTest {

	[Fact]
	public void SavedStateComesBackOnTheNextStart () {
		ToMenu ();
		// The 1000万円 income nets 900万円 after its 100万円 tax. The first goods cost 100万円, which
		// leaves the 800万円 read back after the restart.
		Run ("click AcceptMoneyBtn", "wait 0.5", "click SceneChangeShopBtn", "click Plate_0_0/Check_Button", "click BuyGoodsBtn", "quit");
		Restart ();
		ToMenu ();
		Run ("click SceneChangeShopBtn");
		Assert.Equal ("800万円", Text ("HeaderObj/TotalMoneyNum_Text"));
		Assert.Equal ("所有数:1/99", Text ("ShopScene/PlateManageObj_1/Plate_0_0/Stock_Text"));
		Assert.False (Object ("ShopScene/PlateManageObj_1/Plate_0_1/LockPlate").activeSelf);
		Assert.Equal ("ﾎﾞｰﾙﾍﾟﾝ/ｺｳﾆｭｳ", Text ("ResultPlateObj/Line_2/Reve_Text"));
		Assert.Equal ("100万円", Text ("LogScene/GoodsTtl_Text"));
		Assert.Equal ("1000万円", Text ("LogScene/GroundTtlMoney_Text"));
		Assert.Equal (1, Manager<Manager> ().acceptWait);
	}

	[Fact]
	public void StockIsMatchedByGoodsId () {
		// 101 lands in slot 0 and 103 in slot 2 of the nine slots, while 999 matches no goods and
		// is dropped.
		PlayerPrefsX.SetIntArray ("stockidlist", new[] { 999, 103, 101 });
		PlayerPrefsX.SetIntArray ("stocknumlist", new[] { 5, 2, 7 });
		PlayerPrefs.Save ();
		Restart ();
		Assert.Equal (new[] { 7, 0, 2, 0, 0, 0, 0, 0, 0 }, Manager<Manager> ().stockNumList);
	}

	static void QuitTimeSecondsAgo (int seconds) {
		// This is written between pause and resume, so the resume measures the time away from it.
		PlayerPrefs.SetString ("datetimeappquit", DateTime.Now.AddSeconds (-seconds).Ticks.ToString ());
	}

	[Fact]
	public void TimeAwayIsTakenOffTheIncomeCountdown () {
		Assert.Equal (0, Manager<Manager> ().dateTimeAppDiffe);
		Run ("pause");
		// A pause right after the start writes no save file.
		Assert.False (System.IO.File.Exists (save + "/PlayerPrefs.json"));
		ToMenu ();
		Run ("click AcceptMoneyBtn", "pause");
		QuitTimeSecondsAgo (100);
		Run ("resume");
		// 3分20秒 is 200 s: the countdown stood at about 300 s, and the 100 s away came off it.
		Assert.StartsWith ("あと3分20秒後", Text ("MenuScene/AcceptTime_Text"));
		Run ("pause");
		QuitTimeSecondsAgo (400);
		Run ("resume", "wait 1.1");
		// 400 s away runs the countdown out. The income waiting is the 1000万円 less tax, and
		// accepting it doubles the total to 1800万円.
		Assert.Equal ("9,000,000円の売上を受け取ってください", Text ("MenuScene/AcceptTime_Text"));
		Run ("click AcceptMoneyBtn", "wait 0.5");
		Assert.Equal ("1800万円", Text ("HeaderObj/TotalMoneyNum_Text"));
	}

	[Fact]
	public void ShareTakesAScreenshotPostsAndPaysOnce () {
		StartEasy ();
		EndRound ();
		// A second ShareStart click posts and pays nothing more. With 0円 earned in the round, the
		// 1,000,000 in totalMoney is the single share reward.
		string share = Run ("click ShareStart", "click ShareStart", "wait 1");
		string shot = save + "/screenShot.png";
		Assert.True (System.IO.File.Exists (shot));
		Assert.Contains ("share: Twitter | 0円の預金残高見たことあ～る？ #毎日が給料日  | Android版:https://play.example/store/apps/details?id=com.samplestudio.game iOS版:https://apps.example/jp/app/id0000000001 | " + shot, share);
		// Each piece after the first follows one occurrence of the marker, so Single means exactly
		// one share line.
		Assert.Single (share.Split ("share: ")[1..]);
		Assert.Contains ("ResultPlateObj/Line_2/Pay_Text: 振込/ﾂﾌﾞﾔｷ", share);
		Assert.Equal (1000000, Manager<Manager> ().totalMoney);
		Assert.Equal ("", Text ("ResultPlateObj/Line_3/Pay_Text"));
	}

	[Fact]
	public void LinksOpenTheStoreAddresses () {
		ToMenu ();
		string links = Run ("click GraphiteBannerBtn", "click GraphiteSisterApBannerBtn", "click ReviewBtn");
		Assert.Contains ("open URL: https://play.example/store/apps/developer?id=SampleStudio", links);
		Assert.Contains ("open URL: https://play.example/store/apps/details?id=com.samplestudio.sister", links);
		Assert.Contains ("open URL: https://play.example/store/apps/details?id=com.samplestudio.game", links);
	}

	[Fact]
	public void HelpOpensAndCloses () {
		ToMenu ();
		Assert.Contains ("shown: HelpPlate", Run ("click HelpPlateOpenBtn"));
		Assert.Contains ("hidden: HelpPlate", Run ("click HelpPlateCloseBtn"));
	}

	[Fact]
	public void LogScreenShowsTheLifetimeTotals () {
		ToMenu ();
		// One accept fills the lifetime totals: 1000万円 earned, 100万円 tax, and nothing from rounds
		// or put bundles.
		string log = Run ("click AcceptMoneyBtn", "click SceneChangeLogBtn");
		Assert.Contains ("LogScene/GroundTtlMoney_Text: 1000万円", log);
		Assert.Contains ("LogScene/GroundTtlTax_Text: 100万円", log);
		Assert.Contains ("LogScene/ScoreGrTtl_Text: 0円", log);
		Assert.Contains ("LogScene/ReveGrTtl_Text: 1000万円", log);
		Assert.Contains ("LogScene/ReveTtlNow_Text: 1000万円", log);
		Assert.Contains ("LogScene/PutTtl_Text: 0束", log);
	}

	[Fact]
	public void MoneyChangeFlipsEachPress () {
		ToMenu ();
		Run ("click MoneyChange");
		Assert.True (Manager<PlayerManager> ().moneyChange);
		Run ("click MoneyChange");
		Assert.False (Manager<PlayerManager> ().moneyChange);
	}

	[Fact]
	public void MenuMusicResumesWhereItWasPausedAndGameMusicRestarts () {
		string menu = ToMenu () + Run ("wait 2", "click SceneChangeShopBtn", "click ShopBackBtn");
		// The menu music starts only once; the trip to the shop and back does not restart it.
		Assert.Single (menu.Split ("audio: play bgm_menu") [1..]);
		Assert.Contains ("audio: once se_button", menu);
		SoundManager sound = Manager<SoundManager> ();
		// Paused at 2.04 s, the menu music resumes 1 s later at 2.04 s, because the position holds
		// while paused.
		string swap = Capture (() => sound.BGMPauseToPlay (2)) + Run ("wait 1") + Capture (() => sound.BGMPauseToPlay (1));
		Assert.Contains ("audio: pause bgm_menu at 2.04s", swap);
		Assert.Contains ("audio: resume bgm_menu at 2.04s", swap);
		Assert.Contains ("audio: play bgm_game at 0.00s", Run ("click SceneChangeGameBtn"));
	}

	[Fact]
	public void AdsReachTheAdService () {
		ToMenu ();
		string shop = Run ("click SceneChangeShopBtn", "click ShopBackBtn", "click SceneChangeShopBtn");
		Assert.Equal (2, shop.Split ("ad: show YOUR_ANDROID_INTERSTITIAL_SPOT_ID").Length - 1);
		// This is called directly because the stub platform is Android; it registers and shows the
		// iOS banner.
		string apple = Capture (() => Manager<AdManager> ().AdAppleLoad ());
		Assert.Contains ("ad: register inline YOUR_PUBLISHER_ID YOUR_IOS_MEDIA_ID YOUR_IOS_BANNER_SPOT_ID", apple);
		Assert.Contains ("ad: show YOUR_IOS_BANNER_SPOT_ID Banner", apple);
	}
}
