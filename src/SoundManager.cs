using UnityEngine;

/// <summary>
/// サウンド管理マネージャー
/// </summary>
public class SoundManager : MonoBehaviour {

	public AudioClip[] seClip;				//効果音 1:ボタン 2:束入り 3:受付嬢 4:受取・ボム 5:購入・ボム着弾 6:床 7:キャッチ
	public AudioClip[] bgmClip;				//BGM 1:メニュー 2:ゲーム

	AudioSource seSource;					//効果音用ソース
	AudioSource[] bgmSource;				//BGM用ソース（曲ごと）

	void Awake () {
		this.seSource = gameObject.AddComponent<AudioSource> ();
		this.bgmSource = new AudioSource[this.bgmClip.Length];
		for (int i = 0; i < this.bgmClip.Length; i++) {
			this.bgmSource [i] = gameObject.AddComponent<AudioSource> ();
			this.bgmSource [i].clip = this.bgmClip [i];
			this.bgmSource [i].loop = true;
		}
	}

	/// <summary>
	/// 効果音を1回鳴らす
	/// </summary>
	public void SEPlay (int num, float volume) {
		this.seSource.PlayOneShot (this.seClip [num - 1], volume);
	}

	/// <summary>
	/// 全BGMを止めて頭から再生
	/// </summary>
	public void BGMStopToPlay (int num) {
		foreach (AudioSource bgm in this.bgmSource) {
			bgm.Stop ();
		}
		this.bgmSource [num - 1].Play ();
	}

	/// <summary>
	/// 他のBGMを一時停止して続きから再生（再生中ならそのまま）
	/// </summary>
	public void BGMPauseToPlay (int num) {
		for (int i = 0; i < this.bgmSource.Length; i++) {
			if (i != num - 1) {
				this.bgmSource [i].Pause ();
			}
		}
		AudioSource bgm = this.bgmSource [num - 1];
		if (bgm.isPlaying) {
			return;
		}
		if (bgm.time > 0f) {
			bgm.UnPause ();
		} else {
			bgm.Play ();
		}
	}
}
