/*
 * Plays the mini-game through the shared command helpers and checks the printed audio and text
 * lines, the UI texts read by object path and the counts of tagged objects. Drop and EndRound grab
 * the bundle lying on the floor, so the tests that use them first start a round and let a bundle
 * land. The last test sets GameManager fields and calls PowerWaitSet directly, without a round.
 */
using UnityEngine;
using Xunit;

// The mini-game: bundles caught and stacked on the put bar, power money, the round's end.
public class MiniGameTests : GameTest {

	/// <summary>
	/// Here catchObj marks bundles in play, putObj those stacked on the bar and missObj those that
	/// were missed.
	/// </summary>
	static int Count (string tag) {
		return GameObject.FindGameObjectsWithTag (tag).Length;
	}

	[Fact]
	public void ModeStartsAfterReadyGoAndSpawnsAtItsPace () {
		ToMenu ();
		string open = Run ("click SceneChangeGameBtn");
		Assert.Contains ("audio: play bgm_game at 0.00s", open);
		Assert.True (Object ("GameScene/Mode_Plate").activeSelf);
		// At 1.9 s the mode plate is gone but nothing has spawned yet; the first bundle comes by
		// 2.1 s and the second 1.5 s after that.
		Run ("click GameModeNormalStart", "wait 1.9");
		Assert.False (Object ("GameScene/Mode_Plate").activeSelf);
		Assert.Equal (0, Count ("catchObj"));
		string greet = Run ("wait 0.2");
		Assert.Contains ("GameScene/NaviWord(Clone): いらっしゃいませ！", greet);
		Assert.Equal (1, Count ("catchObj"));
		Run ("wait 1.5");
		Assert.Equal (2, Count ("catchObj"));
		Run ("wait 1");
		// A normal-mode bundle is worth 200万円, twice an easy one.
		Drop (600, 500);
		Assert.Equal ("200万円", Text ("GameScene/MoneyNum_Text"));
	}

	[Fact]
	public void CaughtBundlesStackOnTheBarAndScore () {
		StartEasy ();
		string first = Drop (600, 500);
		Assert.Equal ("100万円", Text ("GameScene/MoneyNum_Text"));
		Assert.Equal ("001", Text ("GameScene/PowerNum_Text"));
		Assert.Equal ("1束", Text ("LogScene/PutTtl_Text"));
		Assert.Contains ("audio: once se_money_in", first);
		Assert.Contains ("100万円入りま～す♪", Drop (600, 600));
		Assert.Equal ("200万円", Text ("GameScene/MoneyNum_Text"));
		Assert.Equal ("002", Text ("GameScene/PowerNum_Text"));
		Assert.Equal (2, Count ("putObj"));
	}

	[Fact]
	public void BundleLetGoOverTheFloorIsMissed () {
		StartEasy ();
		// Let go over the floor, the bundle is missed: it is tagged missObj, earns nothing and is
		// still there 2 s later.
		string miss = Drop (200, 400);
		Assert.Contains ("audio: once se_floor", miss);
		GameObject missed = GameObject.FindGameObjectsWithTag ("missObj") [0];
		Assert.Equal ("missobj", missed.GetComponent<SpriteRenderer> ().sprite.name);
		Assert.Equal ("0円", Text ("GameScene/MoneyNum_Text"));
		Run ("wait 2");
		Assert.Equal (1, Count ("missObj"));
	}

	[Fact]
	public void PowerMoneyTakesTheStackWithRisingBonus () {
		StartEasy ();
		// The lady button is disabled while the bar is empty. After five bundles it works, each
		// bundle let go 100 px higher than the last as the stack grows.
		Assert.Contains ("button disabled: lady", Run ("click lady"));
		for (int i = 0; i < 4; i++) {
			Drop (600, 500 + 100 * i);
		}
		Assert.Contains ("5番の受付番号のお客様！", Drop (600, 900));
		Assert.Equal ("500万円", Text ("GameScene/MoneyNum_Text"));
		// Power money turns the 500万円 stack into a 2000万円 total, empties the bar and sets the wait
		// to 009.
		string bomb = Run ("click lady", "wait 3");
		Assert.Contains ("GameScene/RateText(Clone): ＋500万円", bomb);
		Assert.Equal ("2000万円", Text ("GameScene/MoneyNum_Text"));
		Assert.Equal (0, Count ("putObj"));
		Assert.Equal ("009", Text ("GameScene/WaitNum_Text"));
		Assert.Contains ("button disabled: lady", Run ("click lady"));
	}

	[Fact]
	public void RoundEndsOnceAndPaysSalaryLessTax () {
		StartEasy ();
		Drop (600, 500);
		// One 100万円 bundle gives a bank book that lists 1,000,000 in and 100,000 tax out, so
		// 900000 goes to totalMoney and into the save.
		string end = EndRound ();
		Assert.Contains ("shown: ResultPlateObj", end);
		Assert.Contains ("ResultPlateObj/Line_0/Pay_Text: 振込/ｶ)ｸﾞﾗﾌｱｲﾄ", end);
		Assert.Contains ("ResultPlateObj/Line_0/Reve_Text: *1,000,000", end);
		Assert.Contains ("ResultPlateObj/Line_1/Pay_Text: *100,000", end);
		Assert.Contains ("100万円のお振込み！", end);
		Assert.Contains ("shown: GameScene/ResultUI", end);
		Assert.Equal (900000, Manager<Manager> ().totalMoney);
		Assert.Equal ("100万円", Text ("LogScene/HiScore_Text"));
		Assert.Contains ("\"totalmoney\":\"900000\"", System.IO.File.ReadAllText (save + "/PlayerPrefs.json"));
		int lying = Count ("catchObj");
		// Once the round is over, no new bundle spawns.
		Run ("click ResultPlateClose", "wait 3");
		Assert.True (Object ("ResultPlateObj").activeSelf);
		Assert.Equal (lying, Count ("catchObj"));

		// A second fall adds no bank line and pays nothing more.
		EndRound ();
		Assert.Equal ("", Text ("ResultPlateObj/Line_2/Pay_Text"));
		Assert.Equal (900000, Manager<Manager> ().totalMoney);
	}

	[Fact]
	public void AfterTheRoundRetryEndOrShop () {
		StartEasy ();
		Drop (600, 500);
		EndRound ();
		// Retry clears money, power and bundles, then greets after 2.1 s like a new round.
		Run ("click GameRetry");
		Assert.Equal ("0円", Text ("GameScene/MoneyNum_Text"));
		Assert.Equal ("000", Text ("GameScene/PowerNum_Text"));
		Assert.Equal (0, Count ("putObj") + Count ("catchObj"));
		Assert.Contains ("いらっしゃいませ！", Run ("wait 2.1"));
		Run ("wait 2");
		EndRound ();
		Assert.Contains ("shown: MenuScene", Run ("click GameEnd"));
		Run ("click SceneChangeGameBtn", "click GameModeEasyStart", "wait 4");
		EndRound ();
		Assert.Contains ("shown: ShopScene", Run ("click GameEndToShop"));
	}

	[Fact]
	public void WaitCountIsCappedAtThreeDigits () {
		GameManager game = Manager<GameManager> ();
		// 37 gives a wait of 42, padded to three digits; 1200 would need four digits and is held
		// at 999.
		game.putNum = 37;
		game.PowerWaitSet ();
		Assert.Equal ("042", Text ("GameScene/WaitNum_Text"));
		game.putNum = 1200;
		game.PowerWaitSet ();
		Assert.Equal (999, game.powerWait);
		Assert.Equal ("999", Text ("GameScene/WaitNum_Text"));
	}
}
