/*
 * Pays out for each putObj collider this object touches and spawns decorative objects in a loop. A
 * putObj hit destroys that object, stops this body and adds money through the game manager. It
 * then shows the amount as floating text that is removed after two seconds, and raises scoreRate
 * by one so later hits pay more. missObj colliders are destroyed without any payout.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PowerBomb : MonoBehaviour {

	long scoreRate = 1;
	Manager manager;
	public GameObject rateTxtObj;

	public GameObject starEfObj;

	void Awake(){
		manager = GameObject.Find ("Manager").GetComponent<Manager>();
		StartCoroutine ("StarEffect");
	}

	void OnTriggerEnter2D( Collider2D col ) {
		switch (col.transform.tag) {
		case "putObj":
			manager.soundManager.SEPlay (5, 1);
			Destroy (col.gameObject);
			transform.GetComponent<Rigidbody2D> ().velocity = new Vector2 ( 0, 0);

			// Example: with modeMoneyRate 2, the third hit has scoreRate 3 and adds 6,000,000.
			long addNum = 1000000 * manager.gameManager.modeMoneyRate * scoreRate;
			GameObject instTxtObj = Instantiate (rateTxtObj) as GameObject;
			instTxtObj.transform.localScale = new Vector2 ( 0.1f, 0.1f ) ;
			instTxtObj.transform.position = new Vector2 ( col.transform.position.x, col.transform.position.y * 10 ) ;
			instTxtObj.transform.SetParent (manager.gameSceneObj.transform, false);
			instTxtObj.GetComponent<UnityEngine.UI.Text> ().text = "＋" + manager.shopManager.NumberKanjiWrite (addNum);
			// Upward speed is half of scoreRate, capped at 10: scoreRate 5 gives 2.5, and 20 or
			// more gives 10.
			float flyPower = scoreRate / 2f;
			if (flyPower > 10) {
				flyPower = 10;
			}
			instTxtObj.GetComponent<Rigidbody2D> ().velocity = new Vector2 ( Random.Range( -1.4f, 1.4f), flyPower);
			Destroy (instTxtObj,2.0f );
			manager.gameManager.AddMoneyNum ( addNum );
			scoreRate++;
			break;
		case "missObj":
			Destroy (col.gameObject);
			break;
		}
	}

	//餃子を生成してそれぞれ回転させます
	IEnumerator StarEffect(){
		float tweenTime = 1f;
		float posX = transform.position.x;
		while(true){
			GameObject instStarObj = Instantiate (starEfObj, new Vector2 (Random.Range (posX-2.5f, posX+2.5f), transform.position.y-1f), transform.rotation) as GameObject;
			float objScale = Random.Range (0.2f, 1f);
			instStarObj.transform.localScale = new Vector2 (objScale, objScale);
			float objY = Random.Range (0.2f, 6.0f);
			iTween.MoveTo (instStarObj, iTween.Hash ( "x", Random.Range (posX-2.5f, posX+2.5f), "y", 5f+objY, "time", tweenTime*2, "easetype", iTween.EaseType.easeInOutCubic ));
			iTween.RotateBy ( instStarObj, iTween.Hash ( "z", 3.6f, "time", tweenTime*2, "easetype", iTween.EaseType.linear));
			iTween.FadeTo (instStarObj, iTween.Hash ("alpha" , 0.25f, "time" , tweenTime));
			// posX is read once, but y is read at each spawn. Each object is destroyed after
			// tweenTime (1 second), halfway through its 2-second move and spin.
			Destroy (instStarObj, tweenTime);
			yield return new WaitForSeconds (0.1f);
		}
	}
}
