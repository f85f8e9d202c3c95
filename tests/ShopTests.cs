/*
 * UI tests that drive the shop through the shared `GameTest` helpers (`ToMenu`, `Run`, `Object`,
 * `Text`, `Manager`) and check its plates, category pages, drag scrolling, check window,
 * purchases, passbook and kanji money format. Most tests start from the menu; those that need
 * money first call `ShopWithIncome` so purchases can be afforded. `Run` returns the log of what
 * its commands produced, which the tests search for shown, hidden, ad and text-change lines.
 */
using UnityEngine;
using Xunit;

// The shop, its goods and the passbook.
public class ShopTests : GameTest {

	/// <summary>
	/// World position of a scene object, used to read the scroll offset of a plate page.
	/// </summary>
	static Vector3 Position (string path) {
		return Object (path).transform.position;
	}

	// Collects the 900万円 income, then opens the shop.
	static void ShopWithIncome () {
		// `AcceptMoneyBtn` must be clicked before the shop opens so the header already shows 900万円
		// when a test starts buying.
		ToMenu ();
		Run ("click AcceptMoneyBtn", "wait 0.5", "click SceneChangeShopBtn");
	}

	[Fact]
	public void OpeningBuildsOnePlatePerRowOnce () {
		ToMenu ();
		string open = Run ("click SceneChangeShopBtn");
		Assert.Contains ("ad: show YOUR_ANDROID_INTERSTITIAL_SPOT_ID", open);
		Assert.Contains ("ShopScene/PlateManageObj_1/Plate_0_0/Name_Text: 【ボールペン】", open);
		Assert.Contains ("ShopScene/PlateManageObj_1/Plate_0_0/Price_Text: 100万円", open);
		Assert.Contains ("ShopScene/PlateManageObj_1/Plate_0_0/Stock_Text: 所有数:0/99", open);
		Assert.Equal ("goods_303", Object ("ShopScene/PlateManageObj_3/Plate_2_2/Thum").GetComponent<UnityEngine.UI.Image> ().sprite.name);
		Assert.False (Object ("ShopScene/PlateManageObj_2/Plate_1_0/LockPlate").activeSelf);
		Assert.True (Object ("ShopScene/PlateManageObj_2/Plate_1_1/LockPlate").activeSelf);
		Assert.False (Object ("ShopScene/PlateManageObj_2").activeSelf);
		// Closing and reopening must not add plates: three pages of three give nine, so any
		// rebuild on reopen would push the count past 9.
		Run ("click ShopBackBtn", "click SceneChangeShopBtn");
		// Nine plates are the three `PlateManageObj` pages with three plates each.
		Assert.Equal (9, Engine.Scene ().FindAll (go => go.name.StartsWith ("Plate_")).Count);
	}

	[Fact]
	public void CategoryButtonsShowTheirPlatesAlone () {
		ToMenu ();
		// Each category button shows only its own page and hides the others.
		Run ("click SceneChangeShopBtn", "click CateChangeBtn3");
		Assert.False (Object ("ShopScene/PlateManageObj_1").activeSelf);
		Assert.True (Object ("ShopScene/PlateManageObj_3").activeSelf);
		Run ("click CateChangeBtn2");
		Assert.True (Object ("ShopScene/PlateManageObj_2").activeSelf);
		Assert.False (Object ("ShopScene/PlateManageObj_3").activeSelf);
	}

	[Fact]
	public void DragScrollsFlingsAndStopsAtTheEnds () {
		ToMenu ();
		// A 60 pixel drag moves the page by 0.6 units, so the page tracks the finger before
		// release.
		Run ("click SceneChangeShopBtn", "down 400 640", "move 400 700");
		Assert.Equal (0.6f, Position ("ShopScene/PlateManageObj_1").y, 3);
		// Releasing after a further 20 pixels lets the fling carry the page on to 1.6 within two
		// seconds.
		Run ("move 400 720", "up", "wait 2");
		Assert.Equal (1.6f, Position ("ShopScene/PlateManageObj_1").y, 3);
		// A 140 pixel drag upward would pass the top, so the page settles at 0 rather than going
		// negative.
		Run ("down 400 640", "move 400 500", "up", "wait 2");
		Assert.Equal (0f, Position ("ShopScene/PlateManageObj_1").y, 3);
		// With the check window open, dragging no longer scrolls the page.
		Run ("click Plate_0_0/Check_Button", "down 400 640", "move 400 700", "up");
		Assert.Equal (0f, Position ("ShopScene/PlateManageObj_1").y, 3);
	}

	[Fact]
	public void CheckWindowShowsTheItemAndShortage () {
		ToMenu ();
		// Without collected income the 200万円 price cannot be paid, so `Lack_Window` appears.
		string check = Run ("click SceneChangeShopBtn", "click CateChangeBtn2", "click Plate_1_0/Check_Button");
		Assert.Contains ("ShopScene/Window_Check/Name_Text: 【観葉植物】", check);
		Assert.Contains ("ShopScene/Window_Check/Price_Text: 200万円", check);
		Assert.Contains ("ShopScene/Window_Check/Goods_Text: ロビーが少し華やかになります。", check);
		Assert.Equal ("goods_201", Object ("ShopScene/Window_Check/GoodsThum").GetComponent<UnityEngine.UI.Image> ().sprite.name);
		Assert.True (Object ("ShopScene/Window_Check/Lack_Window").activeSelf);
		Assert.Contains ("hidden: ShopScene/Window_Check", Run ("click CheckWindowClose"));
	}

	[Fact]
	public void BuyingPaysRaisesStockAndIncomeAndUnlocksTheNext () {
		ShopWithIncome ();
		Run ("click Plate_0_0/Check_Button");
		Assert.False (Object ("ShopScene/Window_Check/Lack_Window").activeSelf);
		// From 900万円, a 100万円 pen leaves 800万円, raises its stock to 1, writes a passbook purchase
		// line and unlocks the next plate in the row.
		string buy = Run ("click BuyGoodsBtn", "wait 0.5");
		Assert.Contains ("hidden: ShopScene/Window_Check", buy);
		Assert.Contains ("hidden: ShopScene/PlateManageObj_1/Plate_0_1/LockPlate", buy);
		Assert.Equal ("800万円", Text ("HeaderObj/TotalMoneyNum_Text"));
		Assert.Equal ("所有数:1/99", Text ("ShopScene/PlateManageObj_1/Plate_0_0/Stock_Text"));
		Assert.Equal ("ﾎﾞｰﾙﾍﾟﾝ/ｺｳﾆｭｳ", Text ("ResultPlateObj/Line_2/Reve_Text"));
		Assert.Equal ("100万円", Text ("LogScene/GoodsTtl_Text"));
		// The saved stock list holds one count per plate, nine in all, in plate order.
		Assert.Contains ("\"stocknumlist\":\"1,0,0,0,0,0,0,0,0\"", System.IO.File.ReadAllText (save + "/PlayerPrefs.json"));
		Run ("click ShopBackBtn", "wait 1");
		Assert.Equal ("100万円", Text ("MenuScene/TotalGoodsNum_Text"));
		// Owning goods raises the next collectable amount above the plain 9,000,000.
		Assert.EndsWith ("9,022,501円が受け取れます", Text ("MenuScene/AcceptTime_Text"));

		// This purchase does not go through: the window stays open and money and stock stay as
		// they were.
		Run ("click SceneChangeShopBtn", "click Plate_0_2/Check_Button", "click BuyGoodsBtn", "wait 0.5");
		Assert.True (Object ("ShopScene/Window_Check").activeSelf);
		Assert.Equal ("800万円", Text ("HeaderObj/TotalMoneyNum_Text"));
		Assert.Equal ("所有数:0/99", Text ("ShopScene/PlateManageObj_1/Plate_0_2/Stock_Text"));
	}

	[Fact]
	public void StockStopsAtNinetyNineAndNothingIsTaken () {
		ShopWithIncome ();
		// Setting the stock to the 99 cap directly lets the test skip 99 purchases.
		Manager<Manager> ().stockNumList [0] = 99;
		Run ("click Plate_0_0/Check_Button", "click BuyGoodsBtn", "wait 0.5");
		Assert.True (Object ("ShopScene/Window_Check").activeSelf);
		Assert.Equal (99, Manager<Manager> ().stockNumList [0]);
		Assert.Equal ("900万円", Text ("HeaderObj/TotalMoneyNum_Text"));
		// A refused purchase leaves money, stock and the goods total unchanged.
		Assert.Equal ("0円", Text ("LogScene/GoodsTtl_Text"));
	}

	[Fact]
	public void PassbookTogglesAndKeepsTheLastSeventeenLines () {
		ShopWithIncome ();
		Assert.Contains ("shown: ResultPlateObj", Run ("click ShopTuchoCheck"));
		Assert.Contains ("hidden: ResultPlateObj", Run ("click ShopTuchoCheck"));
		Run ("click ShopTuchoCheck");
		Assert.Contains ("hidden: ResultPlateObj", Run ("click ResultPlateClose"));
		Manager manager = Manager<Manager> ();
		// Collecting income already wrote two passbook lines, and these 16 more make 18, so the
		// oldest is dropped from the 17 shown and the old tax line moves up to `Line_0`.
		for (int i = 3; i <= 18; i++) {
			manager.ResultPlateRefresh ("pay" + i, "rev" + i, i);
		}
		Assert.Equal ("*1,000,000", Text ("ResultPlateObj/Line_0/Pay_Text"));
		Assert.Equal ("pay18", Text ("ResultPlateObj/Line_16/Pay_Text"));
		Assert.Equal ("*18", Text ("ResultPlateObj/Line_16/Depo_Text"));
	}

	[Fact]
	public void BackReturnsToTheMenu () {
		ToMenu ();
		string back = Run ("click SceneChangeShopBtn", "click ShopBackBtn");
		Assert.Contains ("hidden: ShopScene", back);
		Assert.True (Object ("MenuScene").activeSelf);
	}

	[Fact]
	public void AmountsAreWrittenInKanjiUnitsSkippingZeroGroups () {
		ShopManager shop = Manager<ShopManager> ();
		// The amount is split into four-digit groups, and zero groups print nothing, so
		// 1,200,000,005 becomes 12億 plus 5 with the empty 万 group left out.
		Assert.Equal ("0円", shop.NumberKanjiWrite (0));
		Assert.Equal ("9999円", shop.NumberKanjiWrite (9999));
		Assert.Equal ("12億5円", shop.NumberKanjiWrite (1200000005));
		// 3,000,000,200,000 gives 3兆, an empty 億 group and 20万.
		Assert.Equal ("3兆20万円", shop.NumberKanjiWrite (3000000200000));
	}
}
