/*
 * Scores or misses a dropped coin on contact. While the coin is tagged dropObj, touching a putObj
 * or putBar credits money and power and plays sound and smoke; touching anything else retags it
 * missObj and swaps in the miss sprite. Both outcomes remove this script, so a contact is handled
 * only once and the body keeps falling.
 */
using UnityEngine;

/// <summary>
/// おかねオブジェクトのスクリプト
/// </summary>
public class MoneyObj : MonoBehaviour {

	Manager manager;		//マネージャーの参照用
	public bool catching;
	public GameObject smokeEf;		//煙エフェクト

	void Awake(){
		this.manager = GameObject.Find ("Manager").GetComponent<Manager> ();
	}

	void OnCollisionStay2D( Collision2D col ){

		// The tag checked is the coin's own, so only coins still in flight react.
		if (tag == "dropObj") {

			switch (col.transform.tag) {

			case "putObj":

				/* -- スコアに入ったとき -- */

				this.SetAndScriptDestroy ();

				break;

			case "putBar":

				/* -- スコアに入ったとき -- */

				this.SetAndScriptDestroy ();

				break;

			default:

				/* -- 床に当たったとき -- */

				tag = "missObj";

				/* --- SE floor --- */

				this.manager.soundManager.SEPlay (6, 1.0f);

				/* -- missスプライト -- */

				SpriteRenderer spriteRendererClone = GetComponent<SpriteRenderer>();
				spriteRendererClone.sprite = Resources.Load<Sprite> ("Image/missobj");

				/* -- スクリプト削除で落下 -- */

				Destroy (GetComponent<MoneyObj> ());

				break;

			}
		}
	}

	/// <summary>
	/// 得点処理をしてスクリプトを削除
	/// </summary>
	void SetAndScriptDestroy(){
		
		/* --- SE money in --- */
		this.manager.soundManager.SEPlay (2, 1.0f);

		//金額数値更新（モード倍率を掛ける）
		this.manager.gameManager.AddMoneyNum(1000000 * manager.gameManager.modeMoneyRate);

		//パワー数値更新
		this.manager.gameManager.AddPowerNum (1);

		// Retagging as putObj turns this coin into a scoring surface for later coins that land on
		// it.
		tag = "putObj";

		// Put totals are counted only when gameStatus is 1.
		if (this.manager.gameManager.gameStatus == 1) {
			this.manager.logManager.PutTtlCount (1);

		}

		if (this.manager.gameManager.ladyBtn.enabled == false) {
			this.manager.gameManager.putNum++;
		}

		//--働くエフェクト--//

		float mvSc = 1.0f;
		float xPos = transform.position.x;
		float yPos = transform.position.y;

		this.smokeEf = Resources.Load ("Prefab/smokeEf") as GameObject;

		// Three smoke puffs are scattered within 0.8 of the coin and drawn one layer above it;
		// each fades over 1 s and is destroyed after 1 s.
		for (int si = 0; si < 3; si++) {
			GameObject smokeInclone = Instantiate (this.smokeEf, new Vector2 (Random.Range (xPos - 0.8f, xPos + 0.8f), yPos - 0.3f), transform.rotation) as GameObject;
			smokeInclone.GetComponent<SpriteRenderer> ().sortingOrder = GetComponent<SpriteRenderer> ().sortingOrder + 1;

			iTween.MoveTo (smokeInclone, iTween.Hash ("x", Random.Range (xPos - 0.5f, xPos + 0.5f), "Y", Random.Range (yPos, Random.Range(yPos, yPos + 0.6f)), "time", mvSc + Random.Range (-0.5f, 0.5f), "easetype", iTween.EaseType.easeInBack));
			iTween.FadeTo (smokeInclone, iTween.Hash ("alpha", 0.25f, "time", mvSc));
			Destroy (smokeInclone, mvSc);
		}

		//--働くエフェクト--//


		GetComponent<Rigidbody2D>().collisionDetectionMode = CollisionDetectionMode2D.None;
		Destroy (GetComponent<MoneyObj> ());

	}

}
