/*
 * Keeps one navigation text on screen: a new one destroys the existing clone, slides to its
 * mirrored x over 3 s, then destroys itself.
 */
using UnityEngine;

public class NaviWord : MonoBehaviour {

	void Start () {

		GameObject tmpNavi = GameObject.Find ("NaviWord(Clone)");
		if( tmpNavi != null && tmpNavi != this.gameObject){
			Destroy (tmpNavi);
		}

		float destroyTime = 3f;


		iTween.MoveTo (this.gameObject, iTween.Hash ("x", this.transform.position.x * -1, "time", destroyTime, "easetype", iTween.EaseType.linear));
	
		Destroy (this.gameObject, destroyTime);
	}
}
