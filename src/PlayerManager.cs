/*
 * Turns pointer input into scene actions according to Manager.sceneID. On the title, a tap opens
 * the menu only after ReadyCount's one-second delay. In the game scene, each press spawns a brief
 * tap marker and a release frees a held object. In the shop, FixedUpdate lets a drag scroll the
 * selected category's plate vertically, clamps it between bottom and top limits, and flicks it
 * with the drag speed on release.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// プレイヤーの操作関係のスクリプトです
/// </summary>
public class PlayerManager : MonoBehaviour {

	/* -------------------- 変数定義 -------------------- */

	public bool readyGo;		//タイトルのタップ受付用

	public bool moneyChange;	//おかねの切替フラグ
	public Vector2 tapVector;	//タップした座標に変形したVector2
	public Vector2 tapPoint;	//タップポジションVector2
	public GameObject tapCircleObj;		//タップエフェクトの丸オブジェクト
	public GameObject[] moneyObj;	//カードのオブジェクト取得しておくためのオブジェクト保存
	RaycastHit2D hitObject;		//レイオブジェクト用

	Manager manager;			//マネージャー参照用

	/* ---- ショップ用オブジェクト操作 ---- */

	[SerializeField]
	public GameObject moveObj;	//ショップで動かす用のオブジェクトを入れる
	public bool objMoveFlag;	//オブジェクト移動用のフラグ
	public float moveObjY;		//移動前の開始ポジション
	public Vector2 tapVectorBefore;	//移動前のタップポジション
	float posYpow;				//飛ばす用のモノ


	/* -------------------- 関数 -------------------- */


	// ゲーム開始時
	void Awake(){
		this.manager = GameObject.Find ("Manager").GetComponent<Manager>();
	}


	// Use this for initialization
	void Start () {
		this.moveObjY = 0f;

	}

	/// <summary>
	/// ゲーム開始直後は一定時間タップを受け付けない
	/// </summary>
	public IEnumerator ReadyCount() {
		// Until this completes, taps on the title are ignored.
		yield return new WaitForSeconds (1f);
		this.readyGo = true;
	}

	// Update is called once per frame
	void Update () {

		switch (this.manager.sceneID) {
		//タイトル
		case 0:
			
			if (Input.GetMouseButtonUp (0) && this.readyGo == true) {
				this.manager.SceneChange (10);
			}

			break;
		//メニュー
		case 10:

			break;
		//ゲーム
		case 20:

			this.tapVector = Camera.main.ScreenToWorldPoint (new Vector2(Input.mousePosition.x, Input.mousePosition.y));

			//--タップエフェクト--//
			if (Input.GetMouseButtonDown (0)) {

				GameObject tapCircle = Instantiate (this.tapCircleObj, this.tapVector, transform.rotation) as GameObject;
				Destroy (tapCircle, 0.1f);
			}
			//--タップエフェクト--//

			if (Input.GetMouseButtonUp (0) && this.manager.gameManager.objCatchStatus != 0) {
				//離したとき
				this.manager.gameManager.CatchingObjRelease ();
			}

			break;
		//ショップ
		case 30:

			break;

		default:
			break;
		}
			
	}

	void FixedUpdate () {
		switch (this.manager.sceneID) {
		//ショップ
		case 30:

			//座標を取得を先に
			this.tapVector = Camera.main.ScreenToWorldPoint (new Vector2(Input.mousePosition.x, Input.mousePosition.y));

			// A drag starts only on the object named TapArea; moveObj is bound to the selected
			// category's plate and rebound whenever the category changes.
			if (Input.GetMouseButtonDown (0)) {

				this.tapPoint = new Vector2 (this.tapVector.x, this.tapVector.y);

				Collider2D hitCheck = Physics2D.OverlapPoint( this.tapPoint );

				if (hitCheck) {

					//レイ
					RaycastHit2D hit = Physics2D.Raycast (this.tapPoint, -Vector2.zero);

					if (hit) {

						if (hit.collider.transform.name == "TapArea") {

							//動かすオブジェクトの初期化
							if(this.moveObj == null ){
								this.moveObj = this.manager.shopManager.plateManageObj[ this.manager.shopManager.selectCateNum ];
							}
							else{
								if( this.moveObj.name != this.manager.shopManager.plateManageObj[ this.manager.shopManager.selectCateNum ].name  ){
									this.moveObj = this.manager.shopManager.plateManageObj[ this.manager.shopManager.selectCateNum ];

								}
							}

							this.objMoveFlag = true;

							this.tapVectorBefore = this.tapVector;

							// Clearing posYpow and the vertical velocity stops any glide under the
							// finger.
							this.posYpow = 0.0f;

							//動かすオブジェクトの速度に0を入れる
							Vector2 resetMove = new Vector2( this.moveObj.rigidbody2D.velocity.x, 0.0f );
							this.moveObj.transform.rigidbody2D.velocity = resetMove;
						}
					}
				}
			}

			// While no shop window is open (windowStatus 0), the plate follows the finger's
			// vertical movement one to one; posYpow stores the current vertical velocity plus 2.5
			// times the last step, for use on release.
			if( this.objMoveFlag == true && this.tapVector.y != this.tapVectorBefore.y && this.manager.shopManager.windowStatus == 0  ){
				float speed = this.tapVector.y - this.tapVectorBefore.y;
				this.posYpow = this.moveObj.rigidbody2D.velocity.y + speed * 2.5f;

				this.moveObj.transform.position = new Vector2( this.moveObj.transform.position.x, this.moveObj.transform.position.y + speed );


				this.tapVectorBefore = this.tapVector;
			}

			if (this.moveObj != null) {
				// The plate cannot go below moveObjY, which Start sets to 0, and its vertical
				// velocity is cleared when it reaches that limit.
				if (this.moveObj.transform.position.y < this.moveObjY) {
					Vector2 resetMove = new Vector2 (this.moveObj.transform.position.x, this.moveObjY);
					Vector2 resetVec = new Vector2( this.moveObj.rigidbody2D.velocity.x, 0.0f );
					this.moveObj.transform.position = resetMove;
					this.moveObj.transform.rigidbody2D.velocity = resetVec;
				}

				/* -- 移動範囲の上部にも制限 -- */

				float upperLimit = this.manager.shopManager.goodsCateNum [ this.manager.shopManager.selectCateNum ] * 1.6f - 3.2f;

				// The top limit is 1.6 per goods in the category minus 3.2; for example, 10 goods
				// allow 12.8 above moveObjY.
				if (this.moveObj.transform.position.y > this.moveObjY + upperLimit) {
					Vector2 moveBottom = new Vector2 (this.moveObj.transform.position.x, this.moveObjY + upperLimit);
					Vector2 resetVec = new Vector2( this.moveObj.rigidbody2D.velocity.x, 0.0f );
					this.moveObj.transform.position = moveBottom;
					this.moveObj.transform.rigidbody2D.velocity = resetVec;

				}

				/* タップ解除後 */

				if (Input.GetMouseButtonUp (0)) {
					// On release, the plate is flicked at 5 × posYpow vertically; for example, a
					// last step of 0.2 from rest gives 0.5 × 5 = 2.5.
					this.objMoveFlag = false;
					Vector2 resetMove = new Vector2( this.moveObj.rigidbody2D.velocity.x, this.posYpow * 5.0f );
					this.moveObj.transform.rigidbody2D.velocity = resetMove;
				} 
			}

			break;

		default:
			break;
		}

	}

	/// <summary>
	/// おかね交換
	/// </summary>
	public void MoneyChange() {
		if (this.moneyChange == false) {
			this.moneyChange = true;
		} else {
			this.moneyChange = false;
		}
	}
}
