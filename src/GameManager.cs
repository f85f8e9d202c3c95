/*
 * Runs a round of play and the flow around it. ModeSelect resets state and shows the mode panel. A
 * mode button stores the mode, spawn interval and money rate, then starts Ready, which plays the
 * intro, sets gameStatus to 1 and starts the spawn and milestone-line loops. While gameStatus is
 * 1, caught objects add to moneyNum and power, and a full power count enables the lady button to
 * drop a bomb. EndToResult sets gameStatus to 2 and settles tax, logs and the saved total. Retry,
 * top and shop all reset through GameFormat first.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// ゲームマネージャー
/// </summary>
public class GameManager : MonoBehaviour
{

	/// <summary>
	/// 0 before play or after a reset, 1 while a round runs, 2 once it has ended; the spawn loop,
	/// word loop and money and power adders only act on 1.
	/// </summary>
	public int gameStatus;						//ゲームの状態
	public int gameMode;						//ゲームのモード
	public int layerNum;						//レイヤーオーダー番号
	public int objCatchStatus;					//オブジェクトキャッチ中モード
	public float objChargeTime;					//オブジェクトの生成間隔時間

	/// <summary>
	/// moneyNum is the real amount; moneyNumEx is the shown value that MoneyExCount steps up toward
	/// it.
	/// </summary>
	public long moneyNum;						//キャッチした金額数
	public long moneyNumEx;						//元金額数の拡張
	public int power;							//●パワーマネーを使用した際の能力用数値
	public int powerWait;						//●一定数に達したら●パワーマネーが使用できる
	public int putNum;							//束移動のスピード遅延の切り替え数値

	public Text moneyNum_Txt;					//金額数の表示テキスト
	public Text powerNum_Txt;					//●使用回数の表示テキスト
	public Text waitNum_Txt;					//待ち回数の表示テキスト

	public GameObject moneyObj;					//生成するオブジェクト
	public GameObject powerBombObj;				//●パワーマネー発動時の作用オブジェクト
	public GameObject catchingObj;				//キャッチする現オブジェクト
	public GameObject naviWord;					//ナビゲーターの言葉

	//マネージャー関連
	private Manager manager;

	private GameObject resultUiObj;				//リザルトの表示時UI

	//●パワーマネー使用用変数
	private GameObject ladyObj;					//受付嬢オブジェクト
	public Button ladyBtn;						//受付嬢ボディのボタン

	//スタート演出
	private GameObject readyEfObj;				//開始演出：Readyシーン
	private GameObject goEfObj;					//開始演出：Goシーン

	//ゲームモード選択
	private GameObject modePlateObj;			//モード選択パネル
	public int modeMoneyRate;					//モードのレート数


	private void Awake ()
	{

		// Every reference is looked up by scene object name, so renaming any of these objects
		// makes the lookup return null and the GetComponent call throw.
		manager = GameObject.Find ("Manager").GetComponent <Manager> ();

		//参照取得
		moneyNum_Txt = GameObject.Find ("MoneyNum_Text").GetComponent <Text> ();
		powerNum_Txt = GameObject.Find ("PowerNum_Text").GetComponent <Text> ();
		waitNum_Txt = GameObject.Find ("WaitNum_Text").GetComponent <Text> ();
		ladyObj = GameObject.Find ("lady");
		ladyBtn = ladyObj.GetComponent <Button> ();
		// The lady button stays off until the power count fills.
		ladyBtn.enabled = false;
		readyEfObj = GameObject.Find ("ReadyEf");
		goEfObj = GameObject.Find ("GoEf");
		resultUiObj = GameObject.Find ("ResultUI");
		modePlateObj = GameObject.Find ("Mode_Plate");

	}

	//モード選択GameStart
	public void ModeSelect ()
	{

		//ゲーム初期化
		GameFormat ();

		//モード選択画面表示
		modePlateObj.SetActive (true);

	}

	/// <summary>
	/// スタート前演出
	/// </summary>
	public IEnumerator Ready ()
	{

		float tweenTime = 0.5f;

		// Ready grows to Y 0.25 and shrinks back, 0.5 s each; Go then grows, holds until 1 s has
		// passed and collapses in 0.1 s, so play begins about 2 s after the call.
		iTween.ScaleTo (readyEfObj, iTween.Hash ("Y", 0.25f, "time", tweenTime, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (tweenTime);
		iTween.ScaleTo (readyEfObj, iTween.Hash ("Y", 0, "time", tweenTime, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (tweenTime);

		iTween.ScaleTo (goEfObj, iTween.Hash ("Y", 0.25f, "time", tweenTime, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (tweenTime * 2);
		iTween.ScaleTo (goEfObj, iTween.Hash ("Y", 0, "time", 0.1f, "easetype", iTween.EaseType.linear));

		manager.NaviWordAct ("いらっしゃいませ！今日もお給料日ですか？");

		//ステータス変更, ワードカウントのコルーチンリセットと再起動
		gameStatus = 1;
		// Stopping before starting leaves a single CountWord loop across retries; both calls use
		// the string form, which is the only form StopCoroutine by name can stop.
		StopCoroutine ("CountWord");
		StartCoroutine ("CountWord");

		StartInstObj ();
	}

	//ゲーム終了後の初期化
	private void GameFormat ()
	{

		//ゲーム内オブジェクトの消去
		AllObjectDestroy ();

		//各パラメーター初期化
		putNum = 0;
		power = 0;
		moneyNum = 0;
		moneyNumEx = 0;
		layerNum = 0;

		//金額数の更新
		MoneyNumTextRefresh ();

		//●使用カウントテキストの更新
		PowerNumTextRefresh ();

		//⚪️使用待ち時間数の初期化
		PowerWaitSet ();

		// Both result panels are hidden, so a reset from the result screen returns to a clear
		// view.
		manager.resultPlateObj.SetActive (false);
		resultUiObj.SetActive (false);
		ladyBtn.enabled = false;

		//ゲーム中の制御ステータス変更
		gameStatus = 0;

		// Frees loaded assets that nothing references any more once the round's objects are gone.
		Resources.UnloadUnusedAssets ();

	}

	//画面中のゲームオブジェクトを消去
	public void AllObjectDestroy ()
	{
		// Releasing first changes the held object's tag from catchingObj to dropObj, so the
		// dropObj pass below destroys it too; catchingObj is not among the tags cleared here.
		CatchingObjRelease ();
		ObjectDestroy ("putObj");
		ObjectDestroy ("catchObj");
		ObjectDestroy ("dropObj");
		ObjectDestroy ("missObj");
	}

	//指定タグオブジェクトを消去
	public void ObjectDestroy (string objTag)
	{
		GameObject[] objList = GameObject.FindGameObjectsWithTag (objTag);
		if (objList != null) {
			foreach (GameObject tagObj in objList)
				Destroy (tagObj);
		}
	}

	//⚪️使用待ち時間数
	public void PowerWaitSet ()
	{

		//パワー量を初期化
		power = 0;

		//束数によって⚪️の使用待ち時間数を調整
		int num = 5 + putNum;
		// The wait is 5 plus putNum, capped at 999 so it fits the three-digit display; putNum 12
		// gives 17.
		if (num > 999)
			num = 999;
		powerWait = num;

		//⚪️の使用待ち時間数を表示
		WaitNumTextRefresh ();

	}

	//⚪️の使用待ち時間数を表示
	private void WaitNumTextRefresh ()
	{
		// Builds three digits by hand: powerWait 17 gives 0, 1 and 7, shown as 017.
		waitNum_Txt.text = (powerWait / 100).ToString () + (powerWait / 10 % 10).ToString () + (powerWait % 10).ToString ();
	}

	/// <summary>
	/// オブジェクトの生成
	/// </summary>
	public void ObjInstantiate ()
	{		
		// Each object spawns at (-2, 5) with this manager's rotation.
		Instantiate (moneyObj, new Vector2 (-2f, 5f), transform.rotation);		
	}

	// ●を生成
	public void PowerBombInstantiate ()
	{
		Instantiate (powerBombObj, new Vector2 (0, 10f), transform.rotation);
	}

	//オブジェクトの生成コルーチンのリセットと開始
	public void StartInstObj ()
	{	
		StopCoroutine ("ObjInstCount");		//コルーチンの停止
		StartCoroutine ("ObjInstCount");		//コルーチンの開始
	}

	//オブジェクトの生成コルーチン
	public IEnumerator ObjInstCount ()
	{	
		// The first object spawns at once, then one every objChargeTime seconds; the loop ends at
		// its first check after gameStatus leaves 1.
		while (gameStatus == 1) {
			ObjInstantiate ();
			yield return new WaitForSeconds (objChargeTime);
		}
	}

	/// <summary>
	/// フリック動作のオブジェクトフォーマット
	/// </summary>
	public void CatchingObjFormat (GameObject catchObj)
	{

		manager.soundManager.SEPlay (7, 0.25f);

		// Only one object can be held; a catch while catchingObj is already set only plays the
		// sound.
		if (catchingObj == null) {

			//現キャッチングオブジェクトに上書き
			catchingObj = catchObj;

			// 参照したオブジェクトのタグを付け直し
			catchingObj.tag = "catchingObj";
			// Kinematic, so physics stops moving the object while it follows the touch.
			catchingObj.GetComponent <Rigidbody2D> ().isKinematic = true;

			// 参照したオブジェクトに必要なコンポーネントを追加
			catchingObj.AddComponent <MoneyObj> ();

			// 追加したコンポーネントをキャッチ中に設定
			var co = catchingObj.GetComponent <MoneyObj> ();
			co.catching = true;

			// 角度を再定義。
			catchingObj.transform.Rotate (new Vector3 (0, 0, 45 * gameMode));

			//コンテナを参照しリソースから束のスプライトを呼び出す
			var objSptRender = catchingObj.GetComponent <SpriteRenderer> ();
			// The object has just been turned by 45 degrees times gameMode: 0 on Easy, 45 on
			// Normal, 90 on Hard.
			objSptRender.sprite = Resources.Load <Sprite> ("Image/money");

			//レイヤーオーダー番号
			layerNum++;
			// layerNum rises with each catch, so every newly caught object draws above earlier
			// ones; GameFormat resets it to 0.
			objSptRender.sortingOrder = layerNum;

			// Continuous detection keeps an object moved fast by hand from passing through
			// colliders between physics steps.
			catchingObj.GetComponent <Rigidbody2D> ().collisionDetectionMode = CollisionDetectionMode2D.Continuous;

			//参照したキャッチ用オブジェクトのポジションコルーチンの開始
			StartCoroutine ("CatchingObjPosSet");

		}
	}

	//掴んでいるオブジェクトのポジションセット
	private IEnumerator CatchingObjPosSet ()
	{

		// Runs only while objCatchStatus is 1; CatchingObjRelease sets it to 0, which ends the
		// loop at its next check.
		while (objCatchStatus == 1) {

			//速度0でオブジェクトのポジションをタッチ座標にアップデートし続ける
			catchingObj.transform.position = manager.playerManager.tapVector;
			// A zero wait resumes on the next frame, so the object follows tapVector once per
			// frame.
			yield return new WaitForSeconds (0.0f);

		}

	}

	//掴みを解除
	public void CatchingObjRelease ()
	{
		objCatchStatus = 0;
		if (catchingObj != null) {
			var objCon = catchingObj.GetComponent <MoneyObj> ();
			objCon.catching = false;
			// Setting the tag back to dropObj and turning kinematic off lets the object fall under
			// physics again; clearing catchingObj lets the next catch through.
			catchingObj.tag = "dropObj";
			catchingObj.GetComponent <Rigidbody2D> ().isKinematic = false;
			catchingObj = null;
		}
	}

	//キャッチしたオブジェクトによる金額数の加算
	public void AddMoneyNum (long addMoney)
	{
		//ゲーム中でないなら抜ける
		if (gameStatus != 1)
			return;

		//金額数を加算
		moneyNum += addMoney;

		//金額拡張表示コルーチンを開始
		StartCoroutine ("MoneyExCount");
	}

	//キャッチしたオブジェクトによるパワー数の加算
	public void AddPowerNum (int addPower)
	{

		//ゲーム中、発動型パワーが繰り返し発動していないなら
		if (gameStatus != 1 || ladyBtn.enabled == true)
			return;

		//パワー数を加算
		power += addPower;

		//使用カウントテキストの更新
		PowerNumTextRefresh ();

		//発動型パワーを発動
		if (power >= powerWait) {
			// Reaching powerWait enables the lady button; while it is on, the guard above ignores
			// further power until BombActBtn turns it off.
			BombBtnActive ();
		}

	}

	/// <summary>
	/// パワーマネー発動・発動型パワー起動
	/// </summary>
	public void BombBtnActive ()
	{
		manager.soundManager.SEPlay (3, 1.0f);
		// ladyBtn.enabled also serves as the ready flag: AddPowerNum, CountWord and both effect
		// loops read it.
		ladyBtn.enabled = true;
		manager.NaviWordAct (power + "番の受付番号のお客様！お待たせいたしました！");

		//エフェクトコルーチンスタート
		StartCoroutine ("BombBtnEffect");	
		StartCoroutine ("BombTimeWord");	

	}

	//発動型パワー起動中エフェクト
	private IEnumerator BombBtnEffect ()
	{
		// The lady scales back and forth toward 0.12 over 0.5 s each way until the button is
		// turned off; the loop below polls every 0.1 s.
		iTween.ScaleTo (ladyObj, iTween.Hash ("x", 0.12f, "Y", 0.12f, "time", 0.5f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));

		while (ladyBtn.enabled == true) {
			yield return new WaitForSeconds (0.1f);
		}

		// Stopping the tween leaves her at whatever scale she had reached, so the scale is set
		// back to 0.1 explicitly.
		iTween.Stop (ladyObj);
		ladyObj.transform.localScale = new Vector2 (0.1f, 0.1f);
	}

	//発動型パワー起動中の台詞
	private IEnumerator BombTimeWord ()
	{
		// The first reminder comes after 3 s, then one every 3 s while the button stays on.
		yield return new WaitForSeconds (3.0f);
		while (ladyBtn.enabled == true) {
			manager.NaviWordAct ("私をタッチでお給料倍増チャーンス★");
			yield return new WaitForSeconds (3.0f);
		}
	}

	//●パワーマネー実行ボタン
	public void BombActBtn ()
	{

		manager.soundManager.SEPlay (4, 1.0f);

		//ボタンを無効化
		ladyBtn.enabled = false;

		//パワーカウントを初期化
		PowerWaitSet ();
		// PowerWaitSet has already set power to 0, so this shows 000; turning the button off above
		// ends both effect loops at their next check.
		PowerNumTextRefresh ();

		//●を生成
		PowerBombInstantiate ();

		manager.NaviWordAct ("おめでとうございまーす♪");

	}

	//使用カウントテキストの更新
	private void PowerNumTextRefresh ()
	{
		// Same three-digit layout as the wait counter: power 7 shows as 007.
		powerNum_Txt.text = (power / 100).ToString () + (power / 10 % 10).ToString () + (power % 10).ToString ();
	}

	//金額拡張数
	public IEnumerator MoneyExCount ()
	{

		//1フレームあたりの加算番号
		long moneyNumExAdd = (moneyNum - moneyNumEx) / 9 + 999;

		//元金額数より大きくなるまで、固定時間毎にMoneyNumExに加算、テキストをアップデート
		while (moneyNum > moneyNumEx) {

			// Each step is a ninth of the gap plus 999, so the display catches up in about nine
			// frames and never stalls on a small gap. From 0 toward 1,000,000 the step is 112,110;
			// the ninth pass reaches 1,008,990, which is then clamped.
			moneyNumEx += moneyNumExAdd;

			MoneyNumTextRefresh ();

			//もし元の数値を超えてしまったら、元の数値に同値を代入しテキストアップデートしてループを抜ける
			if (moneyNumEx >= moneyNum) {
				// Clamping stops the shown value from overshooting. Quick catches can leave
				// several of these coroutines running at once; each one ends when the shown value
				// reaches moneyNum.
				moneyNumEx = moneyNum;
				MoneyNumTextRefresh ();
				break;
			}

			// One step per frame.
			yield return new WaitForSeconds (0.0f);

		}

	}

	//金額数の漢字記載テキストアップデート
	public void MoneyNumTextRefresh ()
	{
		//金額数の更新。先の金額計算が数値化して、ここで漢字記載で表示される
		moneyNum_Txt.text = manager.shopManager.NumberKanjiWrite (moneyNumEx);
	}

	//リザルトのログセット
	public void ResultLogSet ()
	{

		//リザルト表示前に一時保存
		long lastMoney = moneyNum;

		//●振込リザルトプレート表示
		manager.resultPlateObj.SetActive (true);

		//リザルトプレートの表示を更新
		manager.ResultPlateRefresh ("振込/ｶ)ｸﾞﾗﾌｱｲﾄ", "*" + string.Format ("{0:#,0}", lastMoney), manager.totalMoney + lastMoney);

		//源泉徴収の値を取得
		manager.zekinPrice = manager.ZekinSet (lastMoney, true);

		//売り上げの計上、税金の計上
		manager.logManager.ScoreGrTtlCount (lastMoney);

		//ハイスコア更新。金額が上回ったら更新
		if (lastMoney > manager.logManager.hiScoreNum) {
			// The order matters: tax and the score log come from the gross amount, the high score
			// compares the gross amount too, and only then is tax subtracted for the total.
			manager.logManager.HiScoreCount (lastMoney);
		}
			
		//差し引き
		lastMoney -= manager.zekinPrice;

		//会社の総額税金計上
		manager.logManager.GroundTotalTaxCount (manager.zekinPrice);

		//総額にお給料を加算
		manager.totalMoney += lastMoney;
		// The stored total is net of tax and capped at sixteen nines, while the plate above
		// already showed totalMoney plus the gross amount.
		if (manager.totalMoney >= 9999999999999999) {
			manager.totalMoney = 9999999999999999;
		}

		//ラストの台詞アクト後にリザルト表示
		StartCoroutine (ResultWait ());

	}

	//リザルト溜め時間／ナビ台詞コルーチン
	private IEnumerator ResultWait ()
	{

		//データのセーブ
		manager.DataSave ();

		//台詞の記載
		// moneyNum is still gross here, so the line spoken is the pre-tax amount.
		string mnNum = manager.shopManager.NumberKanjiWrite (moneyNum);

		// Data is saved first, before this line and the 1 s pause that comes before the result UI.
		manager.NaviWordAct (mnNum + "のお振込み！ありがとうございました～！");

		//リザルト画面を開くのをちょっとだけ遅らせる
		yield return new WaitForSeconds (1.0f);
		resultUiObj.SetActive (true);
	}

	//ゲーム終了（リザルトへ移行する）
	public void EndToResult ()
	{

		//ゲーム中でないなら抜ける
		if (gameStatus != 1)
			return;

		//ゲーム終了
		gameStatus = 2;

		//リザルトのログセット
		ResultLogSet ();

	}

	//ゲームリトライ
	public void GameRetry ()
	{

		//ゲーム初期化
		GameFormat ();

		//ゲーム再開
		StartCoroutine ("Ready");
	}

	//トップページ移行
	public void GameEnd ()
	{

		//ゲーム初期化
		GameFormat ();

		//トップへ移行
		manager.SceneChange (10);
	}

	//ショップ移行へ
	public void GameEndToShop ()
	{

		//ゲーム初期化
		GameFormat ();

		//ショップへ移行
		manager.SceneChange (30);
	}

	// ゲームモード選択・スタート区分け
	public void GameModeEasyStart ()
	{
		// Easy is mode 0 with a spawn every 2 s and money rate 1; Normal is 1, 1.5 s, 2; Hard is
		// 2, 1 s, 3.
		ModePlateFalseToStart (0, 2.0f, 1);
	}

	public void GameModeNormalStart ()
	{
		ModePlateFalseToStart (1, 1.5f, 2);
	}

	public void GameModeHardStart ()
	{
		ModePlateFalseToStart (2, 1.0f, 3);
	}

	//モードプレート非表示からスタート
	private void ModePlateFalseToStart (int gamemodeNum, float chargetimeNum, int moneyRate)
	{

		//モードの数値を記録
		gameMode = gamemodeNum;

		//生成インターバルを記録
		objChargeTime = chargetimeNum;

		//お金のレートを記録
		modeMoneyRate = moneyRate;

		//モード選択画面を閉じる
		modePlateObj.SetActive (false);

		//ゲーム再開
		StartCoroutine (Ready ());

	}

	//金額に応じた会話
	public IEnumerator CountWord ()
	{

		// wdFlag is local, so each restart from Ready begins the milestone lines again from the
		// first.
		int wdFlag = 0;

		while (gameStatus == 1) {

			// Checked every 2.5 s. A large jump can pass several thresholds in one pass, and
			// NaviWordAct is called for each one in order. Lines are held back while the lady
			// button is on and resume at the same stage afterwards.
			long money = moneyNum;

			//台詞
			if (ladyBtn.enabled == false) {
				if (money > 0 && wdFlag == 0) {		
					manager.NaviWordAct ("100万円入りま～す♪");
					wdFlag++;
				}
				if (money > 10000000 && wdFlag == 1) {
					manager.NaviWordAct ("1000万以上のお給料…うらやましいですね！");
					wdFlag++;
				}
				if (money > 100000000 && wdFlag == 2) {
					manager.NaviWordAct ("お給料が億超えですって！？");
					wdFlag++;
				}
				if (money > 1000000000 && wdFlag == 3) {
					manager.NaviWordAct ("すごい！1億ぐらい私に分けて欲しいぐらいです～！");
					wdFlag++;
				}
				if (money > 10000000000 && wdFlag == 4) {
					manager.NaviWordAct ("やだ…こんなお給料見たことない！！！");
					wdFlag++;
				}
				if (money > 100000000000 && wdFlag == 5) {
					manager.NaviWordAct ("ぶ、部長！！大事件なお給料ですっ！！");
					wdFlag++;
				}
			}

			yield return new WaitForSeconds (2.5f);

		}

	}

}
