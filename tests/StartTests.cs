using Xunit;

public class StartTests : GameTest {

	[Fact]
	public void StartShowsTitleThenMenuAfterFirstSecond () {
		string start = Restart ();
		Assert.Contains ("ad: show YOUR_ANDROID_BANNER_SPOT_ID Banner", start);
		Assert.Contains ("shown: TitleScene", start);
		Run ("tap 400 640");
		Assert.True (Object ("TitleScene").activeSelf);
		string menu = Run ("wait 1.2", "tap 400 640", "wait 1");
		Assert.Contains ("audio: play bgm_menu", menu);
		Assert.Equal ("0円", Text ("HeaderObj/TotalMoneyNum_Text"));
		Assert.Equal ("9,000,000円の売上を受け取ってください", Text ("MenuScene/AcceptTime_Text"));
	}
}
