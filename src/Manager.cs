/*
 * Runs the app's top-level state. Awake looks up the other managers and scene roots once, then
 * loads saved funds, stock counts and a 17-row income log from PlayerPrefs. Scenes are switched by
 * toggling root objects according to a numeric sceneID. A one-second tick from Update and the time
 * measured across pauses both feed a single countdown that gates collecting sales; collecting
 * writes two log rows, adds the net amount to funds and saves. Every funds change goes through
 * TotalMoneyAddRefresh, which clamps the value and animates the displayed number.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine.UI;

/// <summary>
/// ゲーム全体管理スクリプト
/// </summary>
public class Manager : MonoBehaviour {

	//Google
	const string graphiteGoogleURL = "https://play.example/store/apps/developer?id=SampleStudio";
	const string gameGoogleURL = "https://play.example/store/apps/details?id=com.samplestudio.game";

	//Apple     
	const string graphiteAppleURL = "http://www.samplestudio.example/info/sp/";
	const string gameAppleURL = "https://apps.example/jp/app/id0000000001";

	//姉妹ゲーム
	const string sisterGameURL = "https://play.example/store/apps/details?id=com.samplestudio.sister";
	const string sisterGameAppleURL = "https://apps.example/jp/app/id0000000002";

	// --ゲームシーンのID-- //
	public int sceneID;
	// ---------------------- //

	//dontDestroyオブジェクト//
	[NonSerialized]
	public GameObject resultPlateObj;			//リザルトプレート

	[NonSerialized]
	public GameObject sprinclerObj;				//振込スプリンクラーオブジェクト

	//managerオブジェクト//

	/* playerマネージャー */
	[NonSerialized]
	public PlayerManager playerManager;

	/* gameマネージャー */
	[NonSerialized]
	public GameManager gameManager;

	/* shopマネージャー */
	[NonSerialized]
	public ShopManager shopManager;

	/* adマネージャー */
	[NonSerialized]
	public AdManager adManager;

	/* logマネージャー */
	[NonSerialized]
	public LogManager logManager;

	public SoundManager soundManager;			//サウンドマネージャー

	//店経営値//

	public long totalMoney;						//経営資金
	/// <summary>
	/// Value currently shown during the count-up animation; it trails totalMoney until
	/// TotalMoneyExCount reaches it.
	/// </summary>
	long totalMoneyNumEx;						//経営資金表示用変数
	public long acceptMoneyBefore;				//振込み前の売上資金
	/// <summary>
	/// Net amount credited per collection; AcceptMoneyBtn treats the gap between acceptMoneyBefore
	/// and this value as tax.
	/// </summary>
	public long acceptMoney = 10000000;			//振込み額

	// --収支ログ用の変数-- //
	public GameObject logLineObj;				//ログ1行あたりの情報が入っているオブジェクト
	/// <summary>
	/// Holds 17 entries, each either empty or date_pay_revenue_deposit; empty entries mark free
	/// rows, which are filled from index 0 downward.
	/// </summary>
	public String[] logTextMess;				//振込み時に使われる収支ログ用の文字の入った変数
	/// <summary>
	/// Indexed [row, column], with columns 0 date, 1 pay, 2 revenue and 3 deposit, filled in Awake
	/// from each line's children.
	/// </summary>
	public Text[,] logTextObj;					//ログ用テキストオブジェクト16行＋α
	// ---------------------- //

	public int[] stockIdList;					//ストックリストの商品ID
	/// <summary>
	/// Saved ID and count arrays as read back from PlayerPrefs; DataLoad matches them against the
	/// current goods list by ID.
	/// </summary>
	public int[] stockIdListClone;				//セーブしたIDリストと照合するクローン
	public int[] stockNumList;					//ストックリストの商品数
	public int[] stockNumListClone;				//セーブした商品数と照合するクローン

	//localオブジェクト//

	private GameObject titleSceneObj;			//タイトルシーンオブジェクト
	private GameObject menuSceneObj;			//メニューシーンオブジェクト
	public GameObject gameSceneObj;				//ゲームシーンオブジェクト
	private GameObject shopSceneObj;			//ショップシーンオブジェクト
	private GameObject logSceneObj;				//ログシーンオブジェクト
	private GameObject headerObj;				//ヘッダーオブジェクト

	//DateTime型変数//

	public long dateTimeAppStart;				//アプリ起動時の時間
	public long dateTimeAppQuit;				//アプリ終了時の時間
	public long dateTimeAppDiffe;				//アプリ起動時と終了時の時間差

	//アプリ起動タイマー//
	public float appTimer;						//起動時間計算

	/// <summary>
	/// Seconds left before the next collection; it is decremented only while acceptWait is 1.
	/// </summary>
	int acceptTime;								//受け取り時間
	public int acceptTimeMax;					//受け取り時間の最大 
	public int acceptWait;						//受け取りの状態 1=受け取り待機中 0=受け取り可能

	Text acceptTimeText;						//自動集金タイムテキスト

	Text totalMoneyNumText;						//経営資金テキスト
	Text totalGoodsNum_Text;					//商品数テキスト

	public long zekinPrice;						//税金の額

	/// <summary>
	/// Set on the first shop visit so the shop plates are instantiated only once.
	/// </summary>
	bool shopopen;								//ショッププレート生成済みフラグ

	/// <summary>
	/// Also acts as a busy flag: 0 means no share is running.
	/// </summary>
	float tweetTime;							//ツイート時間

	GameObject helpPlateObj;					//ヘルププレートオブジェクト

	int reviewFlag;								//レビュー調査
	public int reviewAdd;						//レビューNo設定


	/// <summary>
	/// Caches every lookup by name, so each named object must exist and be active at load;
	/// GameObject.Find skips inactive objects, which is why the result and help plates are looked
	/// up before being hidden below.
	/// </summary>
	void Awake() {
		/* --- find系の処理は重いらしいので Awake を利用する-- */        
		// マネージャー郡の登録
		this.playerManager = GameObject.Find("PlayerManager").GetComponent<PlayerManager> ();
		this.gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		this.shopManager = GameObject.Find("ShopManager").GetComponent<ShopManager>();
		this.adManager = GameObject.Find ("AdManager").GetComponent<AdManager> ();
		this.logManager = GameObject.Find ("LogManager").GetComponent<LogManager> ();
		this.soundManager = GameObject.Find ("SoundManager").GetComponent<SoundManager> ();

		// オブジェクトの参照

		this.titleSceneObj = GameObject.Find ("TitleScene");
		this.menuSceneObj = GameObject.Find ("MenuScene");
		this.gameSceneObj = GameObject.Find ("GameScene");
		this.shopSceneObj = GameObject.Find ("ShopScene");
		this.logSceneObj = GameObject.Find ("LogScene");
		this.helpPlateObj = GameObject.Find ("HelpPlate");
		this.headerObj = GameObject.Find ("HeaderObj");

		this.acceptTimeText = GameObject.Find ("AcceptTime_Text").GetComponent<Text> ();
		this.totalMoneyNumText = GameObject.Find ("TotalMoneyNum_Text").GetComponent<Text> ();
		this.totalGoodsNum_Text = GameObject.Find ("TotalGoodsNum_Text").GetComponent<Text> ();

		this.logManager.LogFormat ();

		this.resultPlateObj = GameObject.Find ("ResultPlateObj");

		this.sprinclerObj = Resources.Load ("Prefab/coin") as GameObject;

		// 17 log rows by 4 columns.
		this.logTextObj = new Text[17,4];

		// logオブジェクトの生成
		for (int lc = 0; lc < 17; lc++) {
			GameObject logLineClone = Instantiate (this.logLineObj) as GameObject;
			logLineClone.transform.localScale = new Vector2 (1.0f, 1.0f);
			// Rows 0–7 sit 2.5 units apart, and rows 8 and up get one extra 2.5-unit gap; for
			// example, row 7 is at -17.5 and row 8 at -22.5.
			if (lc < 8) {
				logLineClone.transform.position = new Vector2 (0, lc * -2.5f);
			} else {
				logLineClone.transform.position = new Vector2 (0, lc * -2.5f + -2.5f);
			}
			// With worldPositionStays false, the position set above is kept as a local offset
			// under the result plate.
			logLineClone.transform.SetParent (this.resultPlateObj.transform, false);
			logLineClone.name = "Line_" + lc;

			// Children are matched by name, so a line prefab lacking one of these names leaves
			// that cell null.
			foreach( Transform  logChild in logLineClone.transform ){
				if( logChild.name == "Date_Text" ){
					logTextObj [lc, 0] = logChild.GetComponent<Text> ();
				}
				if (logChild.name == "Pay_Text") {
					logTextObj [lc, 1] = logChild.GetComponent<Text> ();
				}
				if (logChild.name == "Reve_Text") {
					logTextObj [lc, 2] = logChild.GetComponent<Text> ();
				}
				if (logChild.name == "Depo_Text") {
					logTextObj [lc, 3] = logChild.GetComponent<Text> ();
				}
			}
		}
			
		this.resultPlateObj.SetActive (false);
		this.helpPlateObj.SetActive (false);

		// The goods list must load first because DataLoad sizes and fills the stock arrays from
		// it.
		this.shopManager.ShopListLoad ();
		this.DataLoad ();
	}

	void Start () {

		Screen.sleepTimeout = SleepTimeout.NeverSleep; //スクリーンオフしない設定

		//初期シーンへ遷移//

		SceneChange (0);
		StartCoroutine (playerManager.ReadyCount ());

		//画面全体のボタンエリアを設定//

		GameObject touchScreen = GameObject.Find ("TouchScreen");
		// Pulses the full-screen tap area's alpha toward 0 and back every 0.75 s, indefinitely.
		iTween.FadeTo (touchScreen, iTween.Hash ("alpha", 0, "time", 0.75f, "looptype", iTween.LoopType.pingPong));
	}

	void Update () {

		// The clock only runs outside the title scene.
		if (this.sceneID != 0) {
			//アプリ起動時間を計算
			this.appTimer += Time.deltaTime;
			// Once a full second has built up, exactly 1 second is passed to the countdown and any
			// leftover fraction is discarded.
			if (this.appTimer >= 1.0f) {
				this.appTimer = 1.0f;
				this.DateTimeFormatActive ((long)this.appTimer);
				this.appTimer = 0.0f;
			}
		}
	}

	/// <summary>
	/// データセーブ
	/// </summary>
	public void DataSave(){
		// acceptTime and the quit time are written by TimeDataSave, not here.
		PlayerPrefs.SetInt ("acceptwait", this.acceptWait);

		PlayerPrefsX.SetLong ( "totalmoney", this.totalMoney );

		PlayerPrefs.SetInt ( "reviewflag", this.reviewFlag );

		/* -- 収支ログ関係 -- */

		string logTextStringSave = string.Empty;

		// The first 16 entries each get a trailing '|' and the last is appended only if non-empty,
		// so the string always holds 16 separators and splits back into 17 entries.
		for (int ls = 0; ls < 17; ls++) {
			if (ls < 16) {
				logTextStringSave += this.logTextMess [ls] + "|";
			} else {
				if (this.logTextMess [ls] != string.Empty) {
					logTextStringSave += this.logTextMess [ls];
				}
			}
		}

		// Stored as Base64 of UTF-16 bytes; DataLoad reverses both steps.
		string logSave = System.Convert.ToBase64String (System.Text.Encoding.Unicode.GetBytes (logTextStringSave));
		PlayerPrefs.SetString ("totallog", logSave);

		/* -- 収支ログ関係 終了-- */

		//商品関係

		PlayerPrefsX.SetIntArray( "stockidlist", this.stockIdList );
		PlayerPrefsX.SetIntArray( "stocknumlist", this.stockNumList );

		PlayerPrefs.Save ();
	}

	/// <summary>
	/// データロード
	/// </summary>
	public void DataLoad(){

		this.totalMoney = PlayerPrefsX.GetLong ("totalmoney", 0);

		this.acceptTime = PlayerPrefs.GetInt("accepttime", this.acceptTimeMax);
		this.acceptWait = PlayerPrefs.GetInt("acceptwait", 0);

		this.reviewFlag = PlayerPrefs.GetInt ("reviewflag", 0);

		// Must run after acceptWait and acceptTime are loaded, because it immediately subtracts
		// the time spent closed from the countdown.
		this.DateTimeFormat ();

		/* -- 収支ログ関係 -- */

		string strSave = PlayerPrefs.GetString ("totallog", System.Convert.ToBase64String (System.Text.Encoding.Unicode.GetBytes ("||||||||||||||||")));
		string logStr = System.Text.Encoding.Unicode.GetString (System.Convert.FromBase64String (strSave));

		// The array is whatever Split returns. The default holds 16 separators and so yields 17
		// empty entries; a saved string with fewer separators gives a shorter array, and the
		// 17-step loops that index it would throw.
		this.logTextMess = logStr.Split ('|');

		this.LogWriter ();

		/* -- 収支ログ関係 終了-- */

		//商品関係

		this.stockIdListClone = PlayerPrefsX.GetIntArray ("stockidlist", 0, this.shopManager.totalGoodsNum);
		this.stockNumListClone = PlayerPrefsX.GetIntArray ("stocknumlist", 0, this.shopManager.totalGoodsNum);

		// Rebuilt in catalog order. Each current goods ID takes the saved count for the same ID,
		// so goods missing from the save start at 0 and saved IDs no longer listed are dropped.
		// For example, catalog IDs [1,2,3] with saved IDs [3,1] and counts [5,7] give counts
		// [7,0,5].
		this.stockIdList = new int[this.shopManager.totalGoodsNum];
		this.stockNumList = new int[this.shopManager.totalGoodsNum];

		for (int sl = 0; sl < this.shopManager.totalGoodsNum; sl++) {
			this.stockIdList [sl] = this.shopManager.entityGoodsList.sheets [0].list [sl].ID;
			for (int slc = 0; slc < this.stockIdListClone.Length; slc++) {
				
				if (this.stockIdList [sl] == this.stockIdListClone [slc]) {
					this.stockNumList [sl] = this.stockNumListClone [slc];
					break;
				}
			}
		}

		/* -- 収支ログにデータロード -- */

		this.logManager.groundTtlMoneyNum = PlayerPrefsX.GetLong ("groundttlmoneynum", 0);
		this.logManager.groundTotalTaxNum = PlayerPrefsX.GetLong ("groundtotaltaxnum", 0);
		this.logManager.scoreGrTtlNum = PlayerPrefsX.GetLong ("scoregrttlnum", 0);
		this.logManager.reveGrTtlNum = PlayerPrefsX.GetLong ("revegrttlnum", 0);
		this.logManager.hiScoreNum = PlayerPrefsX.GetLong ("hiscorenum", 0);
		this.logManager.reveTtlNowNum = PlayerPrefsX.GetLong ("revettlnownum", 0);
		this.logManager.goodsTtlNum = PlayerPrefsX.GetLong ("goodsttlnum", 0);
		this.logManager.putTtlNum = PlayerPrefsX.GetLong ("putttlnum", 0);

		this.logManager.LogTextAllRefresh ();

		this.shopManager.AcceptMoneySet ();
	}

	/// <summary>
	/// 時間データセーブ
	/// </summary>
	void TimeDataSave () {

		//アプリ終了時間を保存して終了
		this.dateTimeAppQuit = DateTime.Now.Ticks;
		PlayerPrefs.SetString ("datetimeappquit", this.dateTimeAppQuit.ToString());
		PlayerPrefs.SetInt ("accepttime", this.acceptTime);
		PlayerPrefs.Save ();

	}

	// --遷移系メゾット-- //

	/// <summary>
	/// シーンチェンジメニューボタン
	/// </summary>
	public void SceneChangeMenuBtn(){
		this.SceneChange (10);
	}

	/// <summary>
	/// シーンチェンジゲームボタン
	/// </summary>
	public void SceneChangeGameBtn(){
		this.SceneChange (20);
	}

	/// <summary>
	/// シーンチェンジショップボタン
	/// </summary>
	public void SceneChangeShopBtn(){
		this.SceneChange (30);
	}

	/// <summary>
	/// シーンチェンジログボタン
	/// </summary>
	public void SceneChangeLogBtn(){
		this.SceneChange (40);
	}

	/// <summary>
	/// シーンチェンジ
	/// </summary>
	/// <param name="sceneNum">Scene number.</param>
	public void SceneChange( int sceneNum ){

		//アセットを解放
		Resources.UnloadUnusedAssets();

		this.sceneID = sceneNum;

		// Any value other than 0, 10, 20, 30 or 40 still sets sceneID but leaves every root object
		// as it was.
		switch (sceneNum) {

		/* -- タイトルシーンへ -- */
		case 0:
			titleSceneObj.SetActive (true);
			menuSceneObj.SetActive (false);
			gameSceneObj.SetActive (false);
			shopSceneObj.SetActive (false);
			logSceneObj.SetActive (false);

			headerObj.SetActive (false);
			break;

		/* -- メニューシーンへ -- */
		case 10:

			this.soundManager.SEPlay (1, 1.0f);

			titleSceneObj.SetActive (false);
			menuSceneObj.SetActive (true);
			gameSceneObj.SetActive (false);
			shopSceneObj.SetActive (false);
			headerObj.SetActive (true);
			logSceneObj.SetActive (false);

			// A zero change only redraws the funds text, with no animation.
			this.TotalMoneyAddRefresh (0);

			this.totalGoodsNum_Text.text = this.shopManager.NumberKanjiWrite (this.logManager.goodsTtlNum);

			/* --- BGMは BGM_Main に --- */

			this.soundManager.BGMPauseToPlay (1);

			break;

		/* -- ゲームシーンへ -- */
		case 20:

			this.soundManager.SEPlay (1, 1.0f);

			titleSceneObj.SetActive (false);
			menuSceneObj.SetActive (false);
			gameSceneObj.SetActive (true);
			shopSceneObj.SetActive (false);
			headerObj.SetActive (false);
			logSceneObj.SetActive (false);

			this.gameManager.ModeSelect ();

			this.gameManager.ObjectDestroy ("sprincleObj");

			/* --- BGMは BGM_Game に --- */

			this.soundManager.BGMStopToPlay (2);

			break;

		/* -- ショップシーンへ -- */
		case 30:
			titleSceneObj.SetActive (false);
			menuSceneObj.SetActive (false);
			gameSceneObj.SetActive (false);
			shopSceneObj.SetActive (true);
			logSceneObj.SetActive (false);

			headerObj.SetActive (true);

			if (this.shopopen == false) {
				this.shopopen = true;
				this.shopManager.PlateInstantiate ();
			}

			/* --- ウィンドウ類を閉じる --- */
			this.shopManager.CheckWindowClose ();

			this.TotalMoneyAddRefresh(0);

			/* --- GameSceneオブジェクト破棄 --- */

			this.gameManager.ObjectDestroy ("sprincleObj");

			/* --- インタースティシャル広告を表示 --- */

			this.adManager.InterStitialShow ();
			break;

		/* -- ログシーンへ -- */
		case 40:

			this.soundManager.SEPlay (1, 1.0f);

			titleSceneObj.SetActive (false);
			menuSceneObj.SetActive (false);
			gameSceneObj.SetActive (false);
			shopSceneObj.SetActive (false);
			logSceneObj.SetActive (true);

			headerObj.SetActive (true);
			break;

		default:
			break;
		}
	}

	// --resultプレート処理-- //

	/// <summary>
	/// 収支ログ更新。
	/// </summary>
	/// <param name="paytxt">支払いのテキスト.</param>
	/// <param name="revtxt">収入のテキスト.</param>
	/// <param name="depositMoney">預金額.</param>
	public void ResultPlateRefresh( string paytxt, string revtxt, long depositMoney ) {

		// Builds a row as date_pay_revenue_deposit. LogWriter splits rows on '_' and DataSave
		// joins them with '|', so none of the passed texts may contain either character.
		DateTime tmpNow = DateTime.Now;

		string tmpYear = (tmpNow.Year % 100).ToString ();
		String tmpMonth = tmpNow.Month.ToString ();
		// Month and day are zero-padded to two digits; for example, 7 becomes 07.
		if (tmpMonth.Length == 1) {
			tmpMonth = "0" + tmpMonth;
		}
		String tmpDay = tmpNow.Day.ToString ();
		if (tmpDay.Length == 1) {
			tmpDay = "0" + tmpDay;
		}

		String dateStr = tmpYear + "." + tmpMonth + "." + tmpDay;

		// The deposit is prefixed with '*' and grouped by thousands; for example, 12345678 gives
		// *12,345,678.
		String depositStr = "*" + String.Format ("{0:#,0}", depositMoney);

		int lineNum = -1;

		// The new entry goes into the first empty row.
		for (int ll = 0; ll < 17; ll++) {

			if (this.logTextMess [ll] == string.Empty) {
				lineNum = ll;
				break;
			}

		}

		// When all 17 rows are full, every row moves up one, the oldest row 0 is dropped and the
		// new entry goes into row 16.
		if (lineNum == -1) {
			for (int ll = 0; ll < 17; ll++) {
				if (ll < 16) {
					this.logTextMess [ll] = this.logTextMess [ll + 1];
				} else {
					this.logTextMess [ll] = string.Empty;
				}
			}
			lineNum = 16;

		}

		this.logTextMess [lineNum] = dateStr + "_" + paytxt + "_" + revtxt + "_" + depositStr;


		this.LogWriter ();

	}

	/// <summary>
	/// ログテキスト更新表示
	/// </summary>
	private void LogWriter(){

		// Stops at the first empty row, so rows below it keep whatever text they showed before;
		// each filled row must split into at least 4 parts.
		for (int ll = 0; ll < 17; ll++) {

			String[] logTextArray = this.logTextMess [ll].Split ('_');

			if (logTextArray [0] == string.Empty) {
				break;
			}

			for (int la = 0; la < 4; la++) {
				this.logTextObj [ll, la].text = logTextArray [la];
			}

		}
	}

	// --タイマー系-- //

	/// <summary>
	/// 時刻差を元に値をフォーマットする
	/// </summary>
	public void DateTimeFormat(){

		this.dateTimeAppStart = DateTime.Now.Ticks;
		// With no saved quit time, the default is now, which gives an elapsed time of 0.
		string ticksStr = PlayerPrefs.GetString ("datetimeappquit", this.dateTimeAppStart.ToString());

		this.dateTimeAppQuit = Convert.ToInt64 (ticksStr);

		// Ticks are 100 ns each, so dividing by 10,000,000 gives whole seconds; for example, 5
		// minutes closed gives 300.
		this.dateTimeAppDiffe = (this.dateTimeAppStart - this.dateTimeAppQuit) / 10000000;

		this.AcceptTimeCount ();
	}

	/// <summary>
	/// ゲーム起動時間を元に値を変更する
	/// </summary>
	/// <param name="timer">Timer.</param>
	public void DateTimeFormatActive ( long timer ){

		// Update always passes 1, so while the app is open the countdown advances one second per
		// tick.
		this.dateTimeAppDiffe = timer;

		this.AcceptTimeCount ();

	}

	/// <summary>
	/// 受け取りタイマー関数
	/// </summary>
	void AcceptTimeCount(){

		/** 受け取りまでの時間表示 **/
		if (this.acceptWait == 1) {
			// Subtracts the elapsed seconds, then shows the rest as minutes and seconds; for
			// example, 125 left reads 2 minutes 5 seconds.
			this.acceptTime -= (int)this.dateTimeAppDiffe;
			this.acceptTimeText.text = "あと" + this.acceptTime / 60 + "分" + this.acceptTime % 60 + "秒後に" + String.Format ("{0:#,0}", this.acceptMoney) + "円が受け取れます";
		} else {
			this.acceptTimeText.text = String.Format ("{0:#,0}", this.acceptMoney) + "円の売上を受け取ってください";

		}

		/** 過去時間の受け取りは通さない **/
		if (this.acceptTime <= 0) {
			// Once the countdown reaches zero or below, even after a long absence, collection
			// becomes available and the countdown is refilled to acceptTimeMax.
			this.acceptWait = 0;
			this.acceptTime = this.acceptTimeMax;
		} 
	}

	/// <summary>
	/// 売上を受け取るボタン
	/// </summary>
	public void AcceptMoneyBtn(){

		// Collecting is only allowed when no countdown is running; setting acceptWait to 1
		// restarts the countdown from acceptTime.
		if (this.acceptWait == 0) {

			// Tax is acceptMoneyBefore minus acceptMoney. Two log rows follow: the gross amount
			// credited, then the tax debited, whose deposit column equals funds after the net
			// credit. For example, 12,000,000 before and 10,000,000 accepted give a tax of
			// 2,000,000.
			this.soundManager.SEPlay (4, 1.0f);

			//受け取りに入る
			this.acceptWait = 1;

			//売上金を計算
			long taxSetMoney = this.acceptMoneyBefore - this.acceptMoney;

			/* -- 資金振込み -- */

			/* -- 受け取りログ -- */

			//資金Remittance
			this.ResultPlateRefresh ("振込/ﾌﾄﾞｳｻﾝ", "*" + String.Format ("{0:#,0}", this.acceptMoneyBefore), this.totalMoney + this.acceptMoneyBefore);

			//zekinSet
			this.ResultPlateRefresh ("*" + String.Format("{0:#,0}", taxSetMoney), "税金/ｾﾞｲﾑｼｮ", this.totalMoney + this.acceptMoney);

			// Revenue totals count the gross amount, and tax totals count the difference.
			this.logManager.ReveGrTtlCount (this.acceptMoneyBefore);
			this.logManager.GroundTotalTaxCount (taxSetMoney);

			//資金表示更新
			this.TotalMoneyAddRefresh (this.acceptMoney);

			// Persists the new funds, log and acceptWait at once, instead of waiting for pause or
			// quit.
			this.DataSave ();

			/** 画面上ランダムで使い回したいのでメソッド化する **/
			StartCoroutine (this.MoneySprincler (this.acceptMoney));
		}
	}

	/// <summary>
	/// お金のスプリンクラー着弾
	/// </summary>
	/// <returns>The sprincler.</returns>
	/// <param name="sprincMoney">Sprinc money.</param>
	IEnumerator MoneySprincler( long sprincMoney ){

		// Spawns one coin per frame for each started 1,000,000; for example, 10,000,000 gives 10
		// coins and 1,500,000 gives 2. Leaving the menu scene stops it early.
		while( sprincMoney > 0 && this.sceneID == 10 ) {
			Instantiate (this.sprinclerObj, new Vector2 (UnityEngine.Random.Range (-4f, 4f), 5f), transform.rotation);
			sprincMoney -= 1000000;

			yield return new WaitForEndOfFrame ();
		}
	}

	/// <summary>
	/// 税金計算
	/// </summary>
	public long ZekinSet( long gakumen, bool logFlag ){

		//切り捨ての税金を計算する
		long tmpZekin = gakumen / 10;

		//ログ
		if (logFlag == true) {
			// The deposit column shows funds plus the amount minus the tax; funds themselves are
			// not changed here.
			this.ResultPlateRefresh ("*" + String.Format ("{0:#,0}", tmpZekin), "税金/ｾﾞｲﾑｼｮ", this.totalMoney + gakumen - tmpZekin);
		}

		// The tax is a tenth truncated by integer division; for example, 1,234,567 gives 123,456.
		return tmpZekin;
	}

	/// <summary>
	/// 店経営費の増減（-指定可能）
	/// </summary>
	public void TotalMoneyAddRefresh( long addMoney ){

		//カウント前のお金
		long beforeMoney = this.totalMoney;

		// Negative amounts subtract; the result is clamped to the range 0 to
		// 9,999,999,999,999,999.
		this.totalMoney += addMoney;

		//資金カンストを行う
		if (this.totalMoney >= 9999999999999999) {
			this.totalMoney = 9999999999999999;
		}
		if (this.totalMoney < 0) {
			this.totalMoney = 0;
		}

		// A non-zero change animates from the previous value.
		if (addMoney != 0) {
			StartCoroutine (this.TotalMoneyExCount (beforeMoney));
		} else if (addMoney == 0) {
			this.totalMoneyNumText.text = this.shopManager.NumberKanjiWrite (this.totalMoney);
		}

	}

	/// <summary>
	/// 資金表示のカウント演出
	/// </summary>
	/// <param name="beforeMoney">Before money.</param>
	IEnumerator TotalMoneyExCount( long beforeMoney ){

		long plus = 1;
		this.totalMoneyNumEx = beforeMoney;

		// The step is one ninth of the gap plus 999 per frame. For example, going from 0 to
		// 10,000,000 steps by 1,112,110 and passes the target on the ninth step, where it is
		// clamped.
		long moneyNumExAdd = ( this.totalMoney - this.totalMoneyNumEx ) / 9 + 999;

		// A negative step means counting down, which selects the overshoot check that ends the
		// loop.
		if (moneyNumExAdd < 0) {
			plus = -1;
		}

		while (this.totalMoney != this.totalMoneyNumEx) {
			this.totalMoneyNumEx += moneyNumExAdd;
			this.TotalMoneyNumTextCount ();
			if (plus == 1) {
				if (this.totalMoneyNumEx >= this.totalMoney) {
					this.totalMoneyNumEx = this.totalMoney;
					this.TotalMoneyNumTextCount ();
					break;
				}
			} else {
				if (this.totalMoneyNumEx <= this.totalMoney) {
					this.totalMoneyNumEx = this.totalMoney;
					this.TotalMoneyNumTextCount ();
					break;
				}
			}

			// Waiting 0 seconds resumes on the next frame.
			yield return new WaitForSeconds (0);
		}
	}

	/// <summary>
	/// 資金表示テキスト更新
	/// </summary>
	void TotalMoneyNumTextCount(){
		this.totalMoneyNumText.text = this.shopManager.NumberKanjiWrite (this.totalMoneyNumEx);
	}

	// --終了系メゾット-- //

	/// <summary>
	/// 起動・終了時処理メゾット
	/// </summary>
	/// <param name="pauseStatus">If set to <c>true</c> pause status.</param>
	public void OnApplicationPause(bool pauseStatus){

		// Nothing is saved or counted while on the title screen.
		if (this.sceneID == 0) {
			return;
		}

		// Pausing saves data and the quit time; resuming measures the time away against that quit
		// time and subtracts it from the countdown.
		if (pauseStatus) {

			this.DataSave ();

			this.TimeDataSave ();

		} else {

			this.DateTimeFormat ();

		}
	}

	// --resultプレート処理-- //


	/// <summary>
	/// resultプレート閉じる
	/// </summary>
	public void ResultPlateClose(){

		// The result plate cannot be closed from the game scene.
		if (this.sceneID == 20) {
			return;
		}

		this.soundManager.SEPlay (1, 1.0f);

		this.resultPlateObj.SetActive (false);
	}
		

	// --ヘルププレート処理-- //

	/// <summary>
	/// ヘルププレート開く
	/// </summary>
	public void HelpPlateOpenBtn(){
		this.soundManager.SEPlay (1, 1.0f);
		this.helpPlateObj.SetActive (true);
	}

	/// <summary>
	/// ヘルププレート閉じる
	/// </summary>
	public void HelpPlateCloseBtn(){
		this.soundManager.SEPlay (1, 1.0f);
		this.helpPlateObj.SetActive (false);
	}

	// --外部リンク-- //

	/// <summary>
	/// グラバナ
	/// </summary>
	public void GraphiteBannerBtn(){
		Application.OpenURL (graphiteGoogleURL);
	}


	/// <summary>
	/// 姉妹バナ
	/// </summary>
	public void GraphiteSisterApBannerBtn(){
		Application.OpenURL (sisterGameURL);
	}

	/// <summary>
	/// レビュー
	/// </summary>
	public void ReviewBtn(){
		Application.OpenURL (gameGoogleURL);
	}

	/// <summary>
	/// ナビ用テキストをインスタンスさせる
	/// </summary>
	/// <param name="word">Word.</param>
	public void NaviWordAct( string word ){
		GameObject naviWordClone = Instantiate (this.gameManager.naviWord) as GameObject;
		naviWordClone.transform.localScale = new Vector2 (0.1f, 0.1f);
		naviWordClone.transform.position = new Vector2( 58, 33 );
		// With worldPositionStays false, the (58, 33) position becomes a local offset under the
		// game scene root.
		naviWordClone.transform.SetParent (this.gameSceneObj.transform, false);
		naviWordClone.GetComponent<Text> ().text = word;

	}

	// --ゲームシーンでのソーシャルボタン-- //

	/// <summary>
	///  共有
	/// </summary>
	public void ShareStart(){
		//ツイートタイマー
		if (this.tweetTime == 0f) {
			// Setting tweetTime blocks repeat taps until the coroutine clears it.
			this.tweetTime = 1.0f;

			this.soundManager.SEPlay (1, 1.0f);

			StartCoroutine ("ScreenShootShare");
		}
	}

	/// <summary>
	/// スクリーンショット
	/// </summary>
	/// <returns>The shoot share.</returns>
	IEnumerator ScreenShootShare(){

		Application.CaptureScreenshot ("screenShot.png");

		// The capture is written at the end of the frame, so the coroutine waits a frame before
		// building the post.
		yield return new WaitForEndOfFrame ();

		string shareText = this.shopManager.NumberKanjiWrite (this.totalMoney) + "の預金残高見たことあ～る？\n" + "#毎日が給料日\n";
		string shareURL = "Android版:" + gameGoogleURL + "\n" + "iOS版:" + gameAppleURL;
		string image_url = Application.persistentDataPath + "/screenShot.png";


		// Posting only happens on iPhone or Android, but the reward below is granted on every
		// platform.
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) {
			SocialConnector.PostMessage (SocialConnector.ServiceType.Twitter, shareText, shareURL, image_url);
		} 

		// Waits tweetTime (1 s), then credits 1,000,000 with a log row and clears the busy flag.
		yield return new WaitForSeconds (this.tweetTime);

		long sharePoint = 1000000;

		this.ResultPlateRefresh ("振込/ﾂﾌﾞﾔｷ", "*" + String.Format ("{0:#,0}", sharePoint), this.totalMoney + sharePoint);
		this.logManager.ReveGrTtlCount (sharePoint);

		this.TotalMoneyAddRefresh (sharePoint);

		this.tweetTime = 0f;
		
	}
		
	/// <summary>
	/// アプリケーション終了時の処理
	/// </summary>
	public void OnApplicationQuit(){

		// Performs the same saves as pausing.
		this.DataSave ();

		this.TimeDataSave ();
	}
}
