using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// Builds the game's scene and prefabs as the editor would, fields set as in the inspector.
// A button is an object named after the method its onClick calls.
public static class Scene {

	static List<GameObject> prefabs = new List<GameObject> ();

	public static void Build () {
		prefabs.Clear ();
		// -- prefabs (not in the scene) --
		GameObject logLine = Prefab ("LogLine");
		foreach (string column in new[] { "Date_Text", "Pay_Text", "Reve_Text", "Depo_Text" }) {
			Label (column, logLine);
		}

		GameObject plate = Prefab ("Plate");
		Obj ("Thum", plate).AddComponent<Image> ();
		Label ("Name_Text", plate);
		Label ("Price_Text", plate);
		Label ("Stock_Text", plate);
		Obj ("Check_Button", plate).AddComponent<Button> ();
		GameObject lockPlate = Obj ("LockPlate", plate);
		lockPlate.AddComponent<Image> ();
		lockPlate.SetActive (false);

		GameObject money = Prefab ("Money", "catchObj");
		money.AddComponent<SpriteRenderer> ();
		money.AddComponent<Rigidbody2D> ();
		Box (money, 1.6f, 0.4f, false);

		GameObject star = Prefab ("Star");
		star.AddComponent<SpriteRenderer> ();
		GameObject rateText = Prefab ("RateText");
		rateText.AddComponent<Text> ();
		rateText.AddComponent<Rigidbody2D> ();
		GameObject powerBomb = Prefab ("PowerBomb");
		powerBomb.AddComponent<SpriteRenderer> ();
		powerBomb.AddComponent<Rigidbody2D> ();
		Box (powerBomb, 6f, 1f, true);
		PowerBomb bomb = powerBomb.AddComponent<PowerBomb> ();
		bomb.rateTxtObj = rateText;
		bomb.starEfObj = star;

		GameObject naviWord = Prefab ("NaviWord");
		naviWord.AddComponent<Text> ();
		naviWord.AddComponent<NaviWord> ();

		GameObject tapCircle = Prefab ("TapCircle");
		tapCircle.AddComponent<SpriteRenderer> ();
		Box (tapCircle, 0.6f, 0.6f, true);
		tapCircle.AddComponent<TapCircle> ();

		GameObject coin = Prefab ("coin", "sprincleObj");
		coin.AddComponent<SpriteRenderer> ();
		coin.AddComponent<Rigidbody2D> ();
		Engine.Register ("Prefab/coin", coin);
		GameObject smoke = Prefab ("smokeEf");
		smoke.AddComponent<SpriteRenderer> ();
		Engine.Register ("Prefab/smokeEf", smoke);

		// -- managers, in the order their Awake needs --
		Obj ("Main Camera", null).AddComponent<Camera> ();

		ShopManager shop = Obj ("ShopManager", null).AddComponent<ShopManager> ();
		shop.platePrefabObj = plate;
		Entity_goodslist goods = Resources.Load ("Data/GoodsList") as Entity_goodslist;
		shop.goodsCateNum = new int[3];
		foreach (Entity_goodslist.Param row in goods.sheets [0].list) {
			shop.goodsCateNum [row.Category - 1]++;
		}

		GameManager game = Obj ("GameManager", null).AddComponent<GameManager> ();
		game.moneyObj = money;
		game.powerBombObj = powerBomb;
		game.naviWord = naviWord;

		PlayerManager player = Obj ("PlayerManager", null).AddComponent<PlayerManager> ();
		player.tapCircleObj = tapCircle;

		Obj ("LogManager", null).AddComponent<LogManager> ();
		Obj ("AdManager", null).AddComponent<AdManager> ();

		SoundManager sound = Obj ("SoundManager", null).AddComponent<SoundManager> ();
		sound.seClip = Clips ("se_button", "se_money_in", "se_lady", "se_accept", "se_buy", "se_floor", "se_catch");
		sound.bgmClip = Clips ("bgm_menu", "bgm_game");

		Manager manager = Obj ("Manager", null).AddComponent<Manager> ();
		manager.logLineObj = logLine;
		manager.acceptTimeMax = 300;

		// -- screens --
		Obj ("TouchScreen", Obj ("TitleScene", null)).AddComponent<Image> ();

		GameObject header = Obj ("HeaderObj", null);
		Label ("TotalMoneyNum_Text", header);
		Buttons (header, manager, "SceneChangeMenuBtn", "HelpPlateOpenBtn");

		GameObject menu = Obj ("MenuScene", null);
		Label ("AcceptTime_Text", menu);
		Label ("TotalGoodsNum_Text", menu);
		Buttons (menu, manager, "AcceptMoneyBtn", "SceneChangeGameBtn", "SceneChangeShopBtn", "SceneChangeLogBtn",
			"GraphiteBannerBtn", "GraphiteSisterApBannerBtn", "ReviewBtn");
		Buttons (menu, player, "MoneyChange");

		GameObject gameScene = Obj ("GameScene", null);
		Label ("MoneyNum_Text", gameScene);
		Label ("PowerNum_Text", gameScene);
		Label ("WaitNum_Text", gameScene);
		GameObject lady = Obj ("lady", gameScene);
		lady.transform.localScale = new Vector3 (0.1f, 0.1f, 1f);
		lady.AddComponent<Image> ();
		Listen (lady.AddComponent<Button> (), game, "BombActBtn");
		Obj ("ReadyEf", gameScene).AddComponent<Image> ();
		Obj ("GoEf", gameScene).AddComponent<Image> ();
		Buttons (Obj ("Mode_Plate", gameScene), game, "GameModeEasyStart", "GameModeNormalStart", "GameModeHardStart");
		GameObject resultUi = Obj ("ResultUI", gameScene);
		Buttons (resultUi, game, "GameRetry", "GameEnd", "GameEndToShop");
		Buttons (resultUi, manager, "ShareStart");
		GameObject putBar = Obj ("putBar", gameScene, 2f, -3f);
		putBar.tag = "putBar";
		Box (putBar, 2f, 0.4f, false);
		Box (Obj ("Floor", gameScene, -2.5f, -5f), 3f, 0.5f, false);
		GameObject destroyArea = Obj ("DestroyArea", gameScene, 0f, -8f);
		Box (destroyArea, 12f, 2f, false);
		destroyArea.AddComponent<DestroyArea> ();

		GameObject shopScene = Obj ("ShopScene", null);
		Box (Obj ("TapArea", shopScene), 8f, 8f, false);
		for (int i = 1; i <= 3; i++) {
			GameObject plates = Obj ("PlateManageObj_" + i, shopScene);
			plates.transform.localScale = new Vector3 (0.01f, 0.01f, 1f);
			plates.AddComponent<Rigidbody2D> ().isKinematic = true;
		}
		GameObject check = Obj ("Window_Check", shopScene);
		Obj ("GoodsThum", check).AddComponent<Image> ();
		Label ("Name_Text", check);
		Label ("Price_Text", check);
		Label ("Goods_Text", check);
		Obj ("Lack_Window", check).AddComponent<Image> ();
		Buttons (check, shop, "BuyGoodsBtn", "CheckWindowClose");
		Buttons (shopScene, shop, "CateChangeBtn1", "CateChangeBtn2", "CateChangeBtn3", "ShopBackBtn", "ShopTuchoCheck");

		GameObject logScene = Obj ("LogScene", null);
		foreach (string total in new[] { "GroundTtlMoney_Text", "GroundTtlTax_Text", "ScoreGrTtl_Text", "ReveGrTtl_Text",
			"HiScore_Text", "ReveTtlNow_Text", "GoodsTtl_Text", "PutTtl_Text" }) {
			Label (total, logScene);
		}

		Buttons (Obj ("ResultPlateObj", null), manager, "ResultPlateClose");
		Buttons (Obj ("HelpPlate", null), manager, "HelpPlateCloseBtn");

		foreach (GameObject prefab in prefabs) {
			Engine.Prefab (prefab);
		}
	}

	static GameObject Obj (string name, GameObject parent, float x = 0f, float y = 0f) {
		GameObject go = new GameObject (name);
		go.transform.localPosition = new Vector3 (x, y, 0f);
		if (parent != null) {
			go.transform.SetParent (parent.transform, false);
		}
		return go;
	}

	// Taken out of the scene, with its children, once the scene is built.
	static GameObject Prefab (string name, string tag = "Untagged") {
		GameObject go = Obj (name, null);
		go.tag = tag;
		prefabs.Add (go);
		return go;
	}

	static void Label (string name, GameObject parent) {
		Obj (name, parent).AddComponent<Text> ();
	}

	static void Box (GameObject go, float width, float height, bool trigger) {
		BoxCollider2D box = go.AddComponent<BoxCollider2D> ();
		box.size = new Vector2 (width, height);
		box.isTrigger = trigger;
	}

	static void Buttons (GameObject parent, Component target, params string[] methods) {
		foreach (string method in methods) {
			Listen (Obj (method, parent).AddComponent<Button> (), target, method);
		}
	}

	static void Listen (Button button, Component target, string method) {
		button.onClick.AddListener ((UnityAction)Delegate.CreateDelegate (typeof (UnityAction), target, method));
	}

	static AudioClip[] Clips (params string[] names) {
		return Array.ConvertAll (names, n => new AudioClip (n));
	}
}
