/*
 * When a trigger collider tagged catchObj enters, sets the game manager's catch status to 1 and
 * passes that object to CatchingObjFormat.
 */
using UnityEngine;

public class TapCircle : MonoBehaviour {
	void OnTriggerEnter2D(Collider2D col){
		if (col.tag == "catchObj") {
			//マネージャーが取得できたかチェック。
			Manager manScript = GameObject.Find ("Manager").GetComponent<Manager> ();
			if (manScript == null) {
				return;
			}
			//「ゲームコア情報」にげっとしたオブジェクトをわたす
			manScript.gameManager.objCatchStatus = 1;
			manScript.gameManager.CatchingObjFormat ( col.gameObject );
		}
	}
}
