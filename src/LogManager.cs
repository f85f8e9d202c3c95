/*
 * Keeps the game's running totals, shows each as text and stores each with PlayerPrefsX under its
 * own key. LogFormat must run before any other method, because it fetches the Manager and every
 * text field by object name, and nothing here does that in Awake. Adding to the received or
 * not-received totals also recomputes the company total as their sum. The tax, received,
 * not-received and putTtlNum totals are capped at logMaxNum after each addition. LogTextAllRefresh
 * redraws every text from the current fields.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 数値のログ管理
/// </summary>
public class LogManager : MonoBehaviour
{

	//会社の総金額
	public long groundTtlMoneyNum;

	//会社の総納税額
	public long groundTotalTaxNum;

	//受付額の総合計
	public long scoreGrTtlNum;

	//入金できなかった総合計
	public long reveGrTtlNum;

	//商品・装飾品の購入総金額
	public long goodsTtlNum;

	//最高額受付額
	public long hiScoreNum;

	//累積売り上げ
	public long reveTtlNowNum;

	//束累計カウント
	public long putTtlNum;

	//会社の総金額
	public Text groundTtlMoneyText;

	//会社の総納税額
	public Text groundTotalTaxText;

	//受付額の総合計
	public Text scoreGrTtlText;

	//入金できなかった総合計
	public Text reveGrTtlText;

	//最高額受付額
	public Text hiScoreText;

	//累積売り上げ
	public Text reveTtlNowText;

	//商品・装飾品の購入総金額
	public Text goodsTtlText;

	//累積束カウント
	public Text putTtlText;

	private Manager manager;
	/// <summary>
	/// Eighteen nines, well below the long maximum of about 9.2e18, so the company total of two
	/// capped values, at most about 2e18, still fits.
	/// </summary>
	private long logMaxNum = 999999999999999999;

	//各ログのフォーマット
	public void LogFormat ()
	{

		//マネージャーの参照取得
		manager = GameObject.Find ("Manager").GetComponent <Manager> ();

		//参照取得
		groundTtlMoneyText = GameObject.Find ("GroundTtlMoney_Text").GetComponent <Text> ();
		groundTotalTaxText = GameObject.Find ("GroundTtlTax_Text").GetComponent <Text> ();
		scoreGrTtlText = GameObject.Find ("ScoreGrTtl_Text").GetComponent <Text> ();
		reveGrTtlText = GameObject.Find ("ReveGrTtl_Text").GetComponent <Text> ();
		hiScoreText = GameObject.Find ("HiScore_Text").GetComponent <Text> ();
		reveTtlNowText = GameObject.Find ("ReveTtlNow_Text").GetComponent <Text> ();
		goodsTtlText = GameObject.Find ("GoodsTtl_Text").GetComponent <Text> ();
		putTtlText = GameObject.Find ("PutTtl_Text").GetComponent <Text> ();

	}

	//会社の総金額カウント
	public void GroundTtlMoneyCount ()
	{

		//受付額と振込額を加算
		groundTtlMoneyNum = scoreGrTtlNum + reveGrTtlNum;

		//テキストの更新
		groundTtlMoneyText.text = manager.shopManager.NumberKanjiWrite (groundTtlMoneyNum);

		//保存
		PlayerPrefsX.SetLong ("groundttlmoneynum", groundTtlMoneyNum);
	}

	//会社の総納税額カウント
	public void GroundTotalTaxCount (long num)
	{
		//数値取得
		groundTotalTaxNum += num;

		//割と大きいので抑える
		if (groundTotalTaxNum > logMaxNum) {
			// Clamped after the addition, so the stored and saved value never exceeds logMaxNum.
			groundTotalTaxNum = logMaxNum;
		}

		//テキストの更新
		groundTotalTaxText.text = manager.shopManager.NumberKanjiWrite (groundTotalTaxNum);

		//保存
		PlayerPrefsX.SetLong ("groundtotaltaxnum", groundTotalTaxNum);
	}

	//受付額合計カウント
	public void ScoreGrTtlCount (long num)
	{

		//数値取得
		scoreGrTtlNum += num;

		//割と大きいので抑える
		if (scoreGrTtlNum > logMaxNum) {
			// Capped before GroundTtlMoneyCount reads it, so the company total always sums two
			// capped values.
			scoreGrTtlNum = logMaxNum;
		}

		//テキストの更新
		scoreGrTtlText.text = manager.shopManager.NumberKanjiWrite (scoreGrTtlNum);

		//会社の総金額カウント
		GroundTtlMoneyCount ();

		//保存
		PlayerPrefsX.SetLong ("scoregrttlnum", scoreGrTtlNum);
	}

	//受付クレーム額合計カウント
	public void ReveGrTtlCount (long num)
	{

		//数値取得
		reveGrTtlNum += num;

		//割と大きいので抑える
		if (reveGrTtlNum > logMaxNum) {
			// Uses the same cap and the same company-total recomputation as the received total.
			reveGrTtlNum = logMaxNum;
		}

		//テキストの更新
		reveGrTtlText.text = manager.shopManager.NumberKanjiWrite (reveGrTtlNum);

		//会社の総金額カウント
		GroundTtlMoneyCount ();

		//保存
		PlayerPrefsX.SetLong ("revegrttlnum", reveGrTtlNum);
	}

	//ハイスコアカウント
	public void HiScoreCount (long num)
	{

		//数値取得
		hiScoreNum = num;

		//テキストの更新
		hiScoreText.text = manager.shopManager.NumberKanjiWrite (hiScoreNum);

		//保存
		PlayerPrefsX.SetLong ("hiscorenum", hiScoreNum);
	}

	//累積売り上げカウント
	public void ReveTtlNowCount (long num)
	{
		//数値取得
		reveTtlNowNum = num;

		//テキストの更新
		reveTtlNowText.text = manager.shopManager.NumberKanjiWrite (reveTtlNowNum);

		//保存
		PlayerPrefsX.SetLong ("revettlnownum", reveTtlNowNum);
	}

	//商品・装飾の購入額合計
	public void GoodsTtlCount (long num)
	{
		//数値取得
		goodsTtlNum += num;

		//テキストの更新
		goodsTtlText.text = manager.shopManager.NumberKanjiWrite (goodsTtlNum);

		//保存
		PlayerPrefsX.SetLong ("goodsttlnum", goodsTtlNum);
	}

	//束累積カウント
	public void PutTtlCount (long num)
	{		
		//束数を数値取得
		putTtlNum += num;	
		//大きいので抑える
		if (putTtlNum > logMaxNum) {
			// Shown as a plain number with the 束 suffix rather than through NumberKanjiWrite.
			putTtlNum = logMaxNum;
		}

		//テキストの更新
		putTtlText.text = putTtlNum + "束";

		//保存
		PlayerPrefsX.SetLong ("putttlnum", putTtlNum);
	}
		
	//ログテキスト全書き換え
	public void LogTextAllRefresh ()
	{

		// Redraws every text from the current field values; nothing is written to PlayerPrefsX
		// here.
		groundTtlMoneyText.text = manager.shopManager.NumberKanjiWrite (groundTtlMoneyNum);
		groundTotalTaxText.text = manager.shopManager.NumberKanjiWrite (groundTotalTaxNum);
		scoreGrTtlText.text = manager.shopManager.NumberKanjiWrite (scoreGrTtlNum);
		reveGrTtlText.text = manager.shopManager.NumberKanjiWrite (reveGrTtlNum);
		hiScoreText.text = manager.shopManager.NumberKanjiWrite (hiScoreNum);
		reveTtlNowText.text = manager.shopManager.NumberKanjiWrite (reveTtlNowNum);
		goodsTtlText.text = manager.shopManager.NumberKanjiWrite (goodsTtlNum);
		putTtlText.text = putTtlNum + "束";

	}
}
