/*
 * Destroys anything that collides with or triggers this area. A collision with an object tagged
 * dropObj, putObj or catchObj also ends the round through EndToResult, which ignores repeat calls.
 */
using UnityEngine;

/// <summary>
/// オブジェクトのデストロイエリア
/// </summary>
public class DestroyArea : MonoBehaviour
{
	private Manager manager;

	void  Awake ()
	{

		manager = GameObject.Find ("Manager").GetComponent <Manager> ();

	}

	/// <summary>
	/// オブジェクトの衝突とデストロイ処理
	/// </summary>
	void OnCollisionEnter2D (Collision2D col)
	{		
		if (col.transform.tag == "dropObj" || col.transform.tag == "putObj"
			|| col.transform.tag == "catchObj") {
			manager.gameManager.EndToResult ();
		}

		Destroy (col.gameObject);

	}

	/// <summary>
	/// トリガー接触による消去処理
	/// </summary>
	void OnTriggerEnter2D (Collider2D col)
	{
		Destroy (col.gameObject);
	}
		
}
