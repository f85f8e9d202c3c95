/*
 * Checks the title screen, the move to the menu, and collecting the salary income with its
 * five-minute cooldown.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The start, the menu and the salary income.
public class StartTests : GameTest {

	[Fact]
	public void StartShowsTitleThenMenuAfterFirstSecond () {
		string start = Restart ();
		Assert.Contains ("ad: show YOUR_ANDROID_BANNER_SPOT_ID Banner", start);
		Assert.Contains ("shown: TitleScene", start);
		// A tap in the first second is ignored and the title stays up.
		Run ("tap 400 640");
		Assert.True (Object ("TitleScene").activeSelf);
		string menu = Run ("wait 1.2", "tap 400 640", "wait 1");
		Assert.Contains ("audio: play bgm_menu", menu);
		Assert.Equal ("0円", Text ("HeaderObj/TotalMoneyNum_Text"));
		Assert.Equal ("9,000,000円の売上を受け取ってください", Text ("MenuScene/AcceptTime_Text"));
	}

	[Fact]
	public void CollectIncomeDepositsPaysTaxAndCountsDown () {
		ToMenu ();
		// Collecting deposits 10,000,000 and takes 1,000,000 as a second passbook line, leaving
		// 900万円, and spawns nine sprinkle effects.
		Run ("click AcceptMoneyBtn", "wait 0.3");
		Assert.Equal ("900万円", Text ("HeaderObj/TotalMoneyNum_Text"));
		Assert.Equal ("振込/ﾌﾄﾞｳｻﾝ", Text ("ResultPlateObj/Line_0/Pay_Text"));
		Assert.Equal ("*10,000,000", Text ("ResultPlateObj/Line_0/Reve_Text"));
		Assert.Equal ("*1,000,000", Text ("ResultPlateObj/Line_1/Pay_Text"));
		Assert.Equal (9, GameObject.FindGameObjectsWithTag ("sprincleObj").Length);
		Run ("wait 0.7");
		// After about one second, the five-minute countdown reads four minutes fifty-nine seconds.
		Assert.StartsWith ("あと4分59秒後に", Text ("MenuScene/AcceptTime_Text"));

		// A second click during the cooldown adds nothing.
		Run ("click AcceptMoneyBtn", "wait 0.5");
		Assert.Equal ("900万円", Text ("HeaderObj/TotalMoneyNum_Text"));

		// Once the countdown runs out, collecting again doubles the total to 1800万円.
		Run ("wait 306");
		Assert.Equal ("9,000,000円の売上を受け取ってください", Text ("MenuScene/AcceptTime_Text"));
		Run ("click AcceptMoneyBtn", "wait 0.5");
		Assert.Equal ("1800万円", Text ("HeaderObj/TotalMoneyNum_Text"));
	}
}
