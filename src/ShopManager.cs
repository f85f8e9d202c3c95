/*
 * Runs the shop screen. It loads the goods table asset, sorts its rows into three category arrays
 * by the Category column, builds one UI plate per item under three containers, and handles the
 * check window and purchase. Awake sizes the arrays from goodsCateNum, and ShopListLoad must fill
 * entityGoodsList before PlateInstantiate reads it. CheckWindowOpen stores the chosen category
 * array and position, which BuyGoodsBtn later reads, while selectCateNum from CateChange names the
 * plate to update. Owned counts come from Manager's parallel stockIdList and stockNumList arrays,
 * capped at 99.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopManager : MonoBehaviour {

	public int windowStatus;//0:通常, 1:チェックウインドウ表示中
	public int selectCateNum;
	public GameObject platePrefabObj;

	public GameObject plateObj;

	/// <summary>
	/// Filled in Awake by looking up PlateManageObj_1 to PlateManageObj_3 by name. Index k holds
	/// the plates of category k+1, and CateChange keeps one of them active.
	/// </summary>
	public GameObject[] plateManageObj = new GameObject[3];
	//生成したプレートを格納するゲームオブジェクトのリスト
	public GameObject[] instPlateObj1;
	public GameObject[] instPlateObj2;
	public GameObject[] instPlateObj3;

	/// <summary>
	/// Declared but never read or written.
	/// </summary>
	int[,] goodsSortNum;
	public GameObject checkWinObj;
	//選択中のカテゴリーとキーになる数字
	public int[] goodsCateSelectList;
	/// <summary>
	/// A position inside goodsCateSelectList, not a table row; the table row is
	/// goodsCateSelectList[goodsSelectNum].
	/// </summary>
	public int goodsSelectNum;

	//商品の配列の数やリストの数を定義する
	public int[] goodsCateNum;
	/// <summary>
	/// Each element is a row index into sheets[0].list, not an item ID, filled in table order by
	/// GoodsCateIdSearch.
	/// </summary>
	public int[] goodsCate1_List;
	public int[] goodsCate2_List;
	public int[] goodsCate3_List;

	//スクリプタブルオブジェクトを格納する場所
	public Entity_goodslist entityGoodsList;
	//エクセルに記載している商品アイテムの数
	public int totalGoodsNum;

	Manager manager;

	void Awake(){
		manager = GameObject.Find ("Manager").GetComponent<Manager> () ;
		// GameObject.Find returns only active objects, so Window_Check must be active in the scene
		// when Awake runs; it is hidden on the next line.
		checkWinObj = GameObject.Find ("Window_Check");
		checkWinObj.SetActive (false);

		for (int i = 0; i < 3; i++) {
			plateManageObj [i] = GameObject.Find ("PlateManageObj_" + (i + 1));
		}

		//カテゴリー別にIDを格納する配列を個数分セットする
		goodsCate1_List = new int[goodsCateNum [0]];
		goodsCate2_List = new int[goodsCateNum [1]];
		goodsCate3_List = new int[goodsCateNum [2]];
		// goodsCateNum must hold at least three counts before Awake runs. Each count sizes both
		// the row index array and the plate array of its category.
		instPlateObj1 = new GameObject[goodsCateNum [0]];
		instPlateObj2 = new GameObject[goodsCateNum [1]];
		instPlateObj3 = new GameObject[goodsCateNum [2]];
	}

	void Start () {
	}
	
	/// <summary>
	/// Loads the table only while entityGoodsList is null, so repeated calls reuse the first asset.
	/// When the field already holds an asset, totalGoodsNum is not recounted here.
	/// </summary>
	public void ShopListLoad(){
		//スクリプタブルに入っている商品のエクセルのデータを取ってくる
		if (entityGoodsList == null) {
			entityGoodsList = Resources.Load("Data/GoodsList") as Entity_goodslist;
			if(entityGoodsList == null){
				Application.Quit ();
			}
			// Counts only the first sheet, which is the one every lookup in this class reads.
			totalGoodsNum = entityGoodsList.sheets [0].list.Count;
		}	
	}

	//プレートの生成
	public void PlateInstantiate () {
		//それぞれのカテゴリーごとに、リストの配列にIDの数値を格納する
		GoodsCateIdSearch (goodsCate1_List, 1, goodsCate1_List.Length);
		GoodsCateIdSearch (goodsCate2_List, 2, goodsCate2_List.Length);
		GoodsCateIdSearch (goodsCate3_List, 3, goodsCate3_List.Length);
		//カテゴリーごとのプレート生成
		for (int k = 0; k < 3; k++) {
			// Plates stack downward by 160 from 260: i = 0 sits at 260, i = 1 at 100, i = 2 at
			// -60. SetParent with false keeps these values as the local position inside the
			// category container.
			for (int i = 0; i < goodsCateNum [k]; i++) {
				plateObj = Instantiate (platePrefabObj) as GameObject;
				// BuyGoodsBtn finds this plate with GameObject.Find using the Plate_k_i name, so
				// the two patterns must stay in step.
				plateObj.name = "Plate_" + k + "_" + i;
				//生成オブジェクトのサイズを調整
				plateObj.transform.localScale = new Vector2 (1, 1);
				//生成オブジェクトの場所を調整
				plateObj.transform.position = new Vector2 (0, 260 - i * 160);
				//生成オブジェクトの親を設定
				plateObj.transform.SetParent (plateManageObj [k].transform, false);
				switch (k) {
				case 0:
					instPlateObj1 [i] = plateObj;
					break;
				case 1:
					instPlateObj2 [i] = plateObj;
					break;
				case 2:
					instPlateObj3 [i] = plateObj;
					break;
				}
				// Children are matched by exact name, so a prefab child renamed away from Thum,
				// Name_Text, Price_Text, Stock_Text or Check_Button is left unfilled.
				foreach (Transform item in plateObj.transform) {
					if (item.name == "Thum") {
						//商品の画像を読み込みます
						switch (k) {
						case 0:
							GoodsThumLoad (item.gameObject, goodsCate1_List, i);
							break;
						case 1:
							GoodsThumLoad (item.gameObject, goodsCate2_List, i);
							break;
						case 2:
							GoodsThumLoad (item.gameObject, goodsCate3_List, i);
							break;
						}
					}
					if (item.name == "Name_Text") {
						//商品の名前を読み込みます
						switch (k) {
						case 0:
							GoodsNameInput (item.gameObject, goodsCate1_List, i);
							break;
						case 1:
							GoodsNameInput (item.gameObject, goodsCate2_List, i);
							break;
						case 2:
							GoodsNameInput (item.gameObject, goodsCate3_List, i);
							break;
						}
					}
					if (item.name == "Price_Text") {
						//商品の値段を読み込みます
						switch (k) {
						case 0:
							GoodsPriceInput (item.gameObject, goodsCate1_List, i);
							break;
						case 1:
							GoodsPriceInput (item.gameObject, goodsCate2_List, i);
							break;
						case 2:
							GoodsPriceInput (item.gameObject, goodsCate3_List, i);
							break;
						}
					}
					if (item.name == "Stock_Text") {
						//商品の在庫状況を読み込みます
						switch (k) {
						case 0:
							GoodsStockInput (item.gameObject, goodsCate1_List, i, k);
							break;
						case 1:
							GoodsStockInput (item.gameObject, goodsCate2_List, i, k);
							break;
						case 2:
							GoodsStockInput (item.gameObject, goodsCate3_List, i, k);
							break;
						}
					}
					//生成した時点でボタン情報を設定しておく
					if (item.name == "Check_Button") {
						// A for loop variable is one variable shared by all iterations. Copying i
						// into b gives each lambda its own position; capturing i directly would
						// hand every button the value reached when the loop ends.
						int b = i;
						switch (k) {
						case 0:
							item.GetComponent<Button> ().onClick.AddListener ( () => { CheckWindowOpen ( b, goodsCate1_List );});
							break;
						case 1:
							item.GetComponent<Button> ().onClick.AddListener ( () => { CheckWindowOpen ( b, goodsCate2_List );});
							break;
						case 2:
							item.GetComponent<Button> ().onClick.AddListener ( () => { CheckWindowOpen ( b, goodsCate3_List );});
							break;
						}
					}
				}
			}
		}

		//最後にカテゴリー変更を実行しておく
		CateChange (0);
	}

	//チェックウインドウオープン
	public void CheckWindowOpen( int listNum , int[] goodsCateList ){
		manager.soundManager.SEPlay (1, 1);
		if (manager.resultPlateObj.activeSelf) {
			manager.resultPlateObj.SetActive (false);
		}
		// Acts only while windowStatus is 0. A click while the window is open still plays the
		// sound and hides the result plate, but changes nothing else.
		if (windowStatus == 0) {
			windowStatus = 1;
			checkWinObj.SetActive (true);
			//カテゴリーとキーになる数字をそれぞれ保存しておく
			goodsCateSelectList = goodsCateList;
			goodsSelectNum = listNum;
			foreach (Transform item in checkWinObj.transform) {
				if (item.name == "GoodsThum") {
					//商品の画像を読み込みます
					GoodsThumLoad (item.gameObject, goodsCateList, listNum);
				}
				if (item.name == "Name_Text") {
					GoodsNameInput (item.gameObject, goodsCateList, listNum);
				}
				if (item.name == "Price_Text") {
					GoodsPriceInput (item.gameObject, goodsCateList, listNum);
				}
				if (item.name == "Goods_Text") {
					GoodsTextInput (item.gameObject, goodsCateList, listNum);
				}
			}
			//持っている個数で表示を切り替える
			GameObject lackObj = checkWinObj.transform.Find ( "Lack_Window" ).gameObject;
			// A price equal to the money counts as affordable, matching BuyGoodsBtn, which refuses
			// only when totalMoney is below the price.
			if ( entityGoodsList.sheets[0].list [goodsCateList [listNum]].Price > manager.totalMoney ) {
				lackObj.SetActive (true);
			} else {
				lackObj.SetActive (false);
			}
		}
	}

	//チェックウインドウクローズ
	public void CheckWindowClose(){
		manager.soundManager.SEPlay (1, 1);
		checkWinObj.SetActive (false);
		windowStatus = 0;
	}

	//チェックウインドウの購入ボタンを押した時
	public void BuyGoodsBtn(){
		manager.soundManager.SEPlay (5, 1);
		// Looks for the stock slot whose ID equals the selected item's ID; when no slot matches,
		// the button only plays the sound.
		for (int i = 0; i < manager.stockIdList.Length; i++) {
			if (manager.stockIdList[i] == entityGoodsList.sheets[0].list [goodsCateSelectList [goodsSelectNum]].ID ) {
				// The cast drops any fraction of the double price, so 1500.9 becomes 1500, and
				// that whole number is what is charged and logged.
				long price = (long)entityGoodsList.sheets [0].list [goodsCateSelectList[goodsSelectNum] ].Price;
				//もし要求金額が持っている金額より高い場合、または所有数が上限の場合は処理終了
				if (manager.totalMoney < price || manager.stockNumList [i] >= 99) {
					return;
				}
				manager.TotalMoneyAddRefresh (- price);
				if ( manager.stockNumList [i] < 99 ){
					manager.stockNumList [i]++;
					manager.logManager.GoodsTtlCount (price);
				}

				//買い物結果のポップを作成する
				manager.ResultPlateRefresh ( "*" + string.Format ("{0:#,0}", price), entityGoodsList.sheets [0].list [goodsCateSelectList [goodsSelectNum]].Log, manager.totalMoney);

				//ストック数を加算し表示を切り替え
				GameObject instPlateObj = GameObject.Find ("Plate_"+selectCateNum+"_"+goodsSelectNum);
				instPlateObj.transform.Find ("Stock_Text").GetComponent <UnityEngine.UI.Text>().text = "所有数:"+manager.stockNumList [i] + "/99";

				// Buying unlocks the next plate of the same category: buying position 2 clears the
				// LockPlate of position 3. The last position has no next plate, so nothing
				// changes.
				int nextListNum = goodsSelectNum + 1;
				switch (selectCateNum) {
				case 0:
					if (nextListNum < instPlateObj1.Length) {
						GoodsLock (instPlateObj1, nextListNum, false);
					}
					break;
				case 1:
					if (nextListNum < instPlateObj2.Length) {
						GoodsLock (instPlateObj2, nextListNum, false);
					}
					break;
				case 2:
					if (nextListNum < instPlateObj3.Length) {
						GoodsLock (instPlateObj3, nextListNum, false);
					}
					break;
				}

				// Income is recomputed from the new stock counts before the window closes and the
				// data is saved.
				AcceptMoneySet ();
				CheckWindowClose ();
				//アイテム購入時にデータセーブ
				manager.DataSave ();
				// Stops after the first matching slot, so a duplicated ID in stockIdList is bought
				// only once.
				break;
			}
		}
	}



	/*
		商品検索　ここから
	 */
		//カテゴリー、商品で並び替え
	void GoodsCateIdSearch(int[] goodsCateList, int searchCateId, int searchCateNum){
		int itemCount = 0;
		int i = 0;
		while (true) {
			if (entityGoodsList.sheets [0].list [itemCount].Category == searchCateId) {
				goodsCateList [i] = itemCount;
				i++;
			}
			itemCount++;
			if (itemCount > 999 || i >= searchCateNum) {
				break;
			}
		}
	}

	//商品画像の取得
	void GoodsThumLoad(GameObject obj, int[] goodsCateList, int listNum){
		// The sprite is loaded from Resources at Image/ followed by the row's ImgName.
		obj.GetComponent <UnityEngine.UI.Image>().sprite = Resources.Load <Sprite> ("Image/" + entityGoodsList.sheets [0].list [goodsCateList [listNum]].ImgName);
	}

	//商品の名前の取得
	void GoodsNameInput(GameObject obj, int[] goodsCateList, int listNum){
		obj.GetComponent <UnityEngine.UI.Text>().text = "【" + entityGoodsList.sheets [0].list [goodsCateList [listNum]].Name + "】";
	}

	//商品の説明文の取得
	void GoodsTextInput(GameObject obj, int[] goodsCateList, int listNum){
		obj.GetComponent <UnityEngine.UI.Text>().text = entityGoodsList.sheets [0].list [goodsCateList [listNum]].Text;
	}

	//商品金額の取得
	void GoodsPriceInput(GameObject obj, int[] goodsCateList, int listNum){
		obj.GetComponent <UnityEngine.UI.Text>().text = NumberKanjiWrite ( (long)entityGoodsList.sheets [0].list [goodsCateList [listNum]].Price );
	}

	/// <summary>
	/// Builds a Japanese numeral price from groups of 兆 (10^12), 億 (10^8), 万 (10^4) and a
	/// remainder, skipping any group that is zero. Example: 123456789 has 億 group 1, 万 group 2345
	/// and remainder 6789, giving 1億2345万6789円. 10000 gives 1万円 because the empty remainder is
	/// dropped, and 0 returns 0円.
	/// </summary>
	public string NumberKanjiWrite ( long price ){
		string cho = string.Empty;
		string oku = string.Empty;
		string man = string.Empty;
		string yen = string.Empty;
		if (price >= 1000000000000) {
			cho = (price / 1000000000000) + "兆";
		}
		if (price >= 100000000) {
			// The modulo removes the 兆 part first, so 1,500,000,000,000 gives 兆 group 1 and 億
			// group 5000.
			long getNum = ((price % 1000000000000) / 100000000);
			oku = getNum + "億";
			if (getNum == 0) {
				oku = string.Empty;
			}
		}
		if(price >= 10000){
			long getNum = ((price % 100000000) / 10000);
			man = getNum + "万";
			if (getNum == 0) {
				man = string.Empty;
			}
		}
		long getYen = (price % 10000);
		yen = getYen.ToString ();
		if (getYen == 0) {
			yen = string.Empty;
		}
		if (price == 0) {
			return "0円";
		} else {
			return cho + oku + man + yen + "円";
		}
	}

	//商品の所有数の取得
	void GoodsStockInput(GameObject obj, int[] goodsCateList, int listNum, int cateNum){
		/*入手している商品のIDがエクセル内商品のIDと一致した時に、その個数を表示*/
		for( int i = 0; i < manager.stockIdList.Length; i++ ){
			// When no slot holds this ID, the text keeps its prefab content.
			if (manager.stockIdList[i] == entityGoodsList.sheets [0].list [goodsCateList [listNum]].ID ) {
				obj.GetComponent <UnityEngine.UI.Text>().text = "所有数:"+manager.stockNumList[i] + "/99";
				break;
			}
		}
		/*前の商品の入手状況によって、鍵のかかるプレートを操作する*/
		if (listNum > 0) {
			for ( int i = 0; i < manager.stockIdList.Length; i++ ){
				if (manager.stockIdList[i] == entityGoodsList.sheets [0].list [goodsCateList [listNum-1]].ID ) {
					if (manager.stockNumList [i] == 0) {
						switch (cateNum) {
						case 0:
							GoodsLock (instPlateObj1, listNum, true);
							break;
						case 1:
							GoodsLock (instPlateObj2, listNum, true);
							break;
						case 2:
							GoodsLock (instPlateObj3, listNum, true);
							break;
						}
					}
					break;
				}
			}
		}
	}

	/*
		商品検索　ここまで
	 */

	void GoodsLock( GameObject[] goodsObjList, int listNum, bool flag){
		// true activates the LockPlate child of the plate at listNum, and false hides it.
		goodsObjList [listNum].transform.Find ("LockPlate").gameObject.SetActive (flag);
	}

	//合計の金額の計算
	public void AcceptMoneySet(){
		// For each owned item, adds 2.5 percent of price times count, truncated to a whole number,
		// plus 1; a base of 10,000,000 is then added. Example: one slot with price 1000 and count
		// 4 adds 101, so acceptMoneyBefore becomes 10,000,101. Slots with count 0, or with an ID
		// missing from the table, add nothing.
		long tempAcceptMoney = 0;
		for (int i = 0; i < manager.stockIdList.Length; i++) {
			for (int k = 0; k < entityGoodsList.sheets [0].list.Count; k++) {
				if (entityGoodsList.sheets [0].list [k].ID == manager.stockIdList [i]) {
					if (manager.stockNumList [i] > 0) {
						tempAcceptMoney += (long)( (entityGoodsList.sheets [0].list [k].Price * manager.stockNumList [i]) * 0.025f ) + 1;
					}
					// Stops at the first row with the ID, so a repeated ID in the table counts
					// only its first row.
					break;
				}
			}
		}
		// The cap applies before the base is added.
		if (tempAcceptMoney > 9000000000000000) {
			tempAcceptMoney = 9000000000000000;
		}
		manager.acceptMoneyBefore = tempAcceptMoney + 10000000;
		manager.logManager.ReveTtlNowCount ( manager.acceptMoneyBefore );
		// The amount ZekinSet returns for the gross value is subtracted to give acceptMoney, while
		// acceptMoneyBefore keeps the gross.
		long zekin = manager.ZekinSet ( (tempAcceptMoney + 10000000) , false );
		manager.acceptMoney = tempAcceptMoney + 10000000 - zekin;
	}

	/*
		カテゴリーのボタン
	 */
	public void CateChangeBtn1(){
		manager.soundManager.SEPlay (1, 1);
		CateChange (0);
	}

	public void CateChangeBtn2(){
		manager.soundManager.SEPlay (1, 1);
		CateChange (1);
	}
	public void CateChangeBtn3(){
		manager.soundManager.SEPlay (1, 1);
		CateChange (2);
	}

	/// <summary>
	/// Unlike the other buttons it plays no sound. It clears any open window and the result plate
	/// before asking Manager for scene 10.
	/// </summary>
	public void ShopBackBtn(){
		if (windowStatus != 0) {
			CheckWindowClose ();
		}
		if (manager.resultPlateObj.activeSelf) {
			manager.resultPlateObj.SetActive (false);
		}
		manager.SceneChange (10);
	}

	//通帳チェック
	public void ShopTuchoCheck(){
		manager.soundManager.SEPlay (1, 1);
		if (windowStatus != 0) {
			CheckWindowClose ();
		}
		// Runs after the check window is closed, so repeated presses show and hide the result
		// plate.
		if (manager.resultPlateObj.activeSelf) {
			manager.resultPlateObj.SetActive (false);
		} else {
			manager.resultPlateObj.SetActive (true);
		}
	}

	/*
		カテゴリーのボタン実行部分
	 */
	void CateChange ( int cateNum ){
		// The check window and result plate are closed first, so switching category never leaves
		// them open over the new list.
		if (windowStatus != 0) {
			CheckWindowClose ();
		}
		if (manager.resultPlateObj.activeSelf) {
			manager.resultPlateObj.SetActive (false);
		}
		selectCateNum = cateNum;
		// Values other than 0 to 2 still update selectCateNum but leave the containers as they
		// were.
		switch (selectCateNum) {
		case 0:
			plateManageObj [0].SetActive (true);
			plateManageObj [1].SetActive (false);
			plateManageObj [2].SetActive (false);
			break;
		case 1:
			plateManageObj [0].SetActive (false);
			plateManageObj [1].SetActive (true);
			plateManageObj [2].SetActive (false);
			break;
		case 2:
			plateManageObj [0].SetActive (false);
			plateManageObj [1].SetActive (false);
			plateManageObj [2].SetActive (true);
			break;
		}
	}
}
