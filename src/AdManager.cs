/*
 * Sets up banner and full-screen ads through the ad plugin as soon as this object wakes.
 * AdGoogleLoad uses the first set of IDs. It registers and starts a banner spot and shows it
 * centered at the bottom. It then registers a full-screen spot, adds this GameObject's name as an
 * observer and starts that spot. AdAppleLoad repeats the same steps with the second set of IDs.
 * InterStitialShow only shows the full-screen spot by its ID, so the registration in AdGoogleLoad
 * has to run first.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 広告管理マネージャー
/// </summary>
public class AdManager : MonoBehaviour
{

	//IMobile（アンドロイド）の変数
	private const string IMOBILE_BANNER_PID		= "YOUR_PUBLISHER_ID";			//パブリッシャーID
	private const string IMOBILE_BANNER_MID		= "YOUR_ANDROID_MEDIA_ID";			//メディアID
	private const string IMOBILE_BANNER_SID		= "YOUR_ANDROID_BANNER_SPOT_ID";			//バナー用スポットID
	private const string IMOBILE_INTERSTITIAL_PID		= "YOUR_PUBLISHER_ID";			//パブリッシャーID
	private const string IMOBILE_INTERSTITIAL_MID		= "YOUR_ANDROID_MEDIA_ID";			//メディアID
	private const string IMOBILE_INTERSTITIAL_SID		= "YOUR_ANDROID_INTERSTITIAL_SPOT_ID";			//インタースティシャル用
	
	//IMobile（アップル）の変数
	private const string IMOBILE_BANNER_PID_APPLE      = "YOUR_PUBLISHER_ID";            //パブリッシャーID
	private const string IMOBILE_BANNER_MID_APPLE      = "YOUR_IOS_MEDIA_ID";           //メディアID
	private const string IMOBILE_BANNER_SID_APPLE      = "YOUR_IOS_BANNER_SPOT_ID";           //バナー用スポットID
	private const string IMOBILE_INTERSTITIAL_PID_APPLE        = "YOUR_PUBLISHER_ID";            //パブリッシャーID
	private const string IMOBILE_INTERSTITIAL_MID_APPLE        = "YOUR_IOS_MEDIA_ID";           //メディアID
	private const string IMOBILE_INTERSTITIAL_SID_APPLE        = "YOUR_IOS_INTERSTITIAL_SPOT_ID";           //インタースティシャル用

	/// <summary>
	/// Ads are set up in Awake rather than Start, so the banner is requested when the object is
	/// created, before any Start runs.
	/// </summary>
	void  Awake ()
	{
		AdGoogleLoad ();
	}

	void  Start ()
	{
	}

	//広告読み込み
	public void AdGoogleLoad ()
	{
		//Imobile
		IMobileSdkAdsUnityPlugin.registerInline(IMOBILE_BANNER_PID, IMOBILE_BANNER_MID, IMOBILE_BANNER_SID);
		// Each spot is registered with its publisher, media and spot IDs before start and show are
		// called with that same spot ID.
		IMobileSdkAdsUnityPlugin.start(IMOBILE_BANNER_SID);
		IMobileSdkAdsUnityPlugin.show(IMOBILE_BANNER_SID, IMobileSdkAdsUnityPlugin.AdType.Banner, IMobileSdkAdsUnityPlugin.AdAlignPosition.Center, IMobileSdkAdsUnityPlugin.AdValignPosition.Bottom, true);
		IMobileSdkAdsUnityPlugin.registerFullScreen(IMOBILE_INTERSTITIAL_PID, IMOBILE_INTERSTITIAL_MID, IMOBILE_INTERSTITIAL_SID);
		// The observer is passed as this GameObject's name, so renaming the object changes the
		// name that is registered.
		IMobileSdkAdsUnityPlugin.addObserver(gameObject.name);
		IMobileSdkAdsUnityPlugin.start(IMOBILE_INTERSTITIAL_SID);

	}	

	//アップル用広告読み込み
	public void AdAppleLoad()
	{
		//Imobile
		IMobileSdkAdsUnityPlugin.registerInline(IMOBILE_BANNER_PID_APPLE, IMOBILE_BANNER_MID_APPLE, IMOBILE_BANNER_SID_APPLE);
		IMobileSdkAdsUnityPlugin.start(IMOBILE_BANNER_SID_APPLE);
		IMobileSdkAdsUnityPlugin.show(IMOBILE_BANNER_SID_APPLE, IMobileSdkAdsUnityPlugin.AdType.Banner, IMobileSdkAdsUnityPlugin.AdAlignPosition.Center, IMobileSdkAdsUnityPlugin.AdValignPosition.Bottom, true);
		IMobileSdkAdsUnityPlugin.registerFullScreen(IMOBILE_INTERSTITIAL_PID_APPLE, IMOBILE_INTERSTITIAL_MID_APPLE, IMOBILE_INTERSTITIAL_SID_APPLE);
		IMobileSdkAdsUnityPlugin.addObserver(gameObject.name);
		IMobileSdkAdsUnityPlugin.start(IMOBILE_INTERSTITIAL_SID_APPLE);

	}

	//Imobile広告表示(全画面)
	public void InterStitialShow ()
	{
		// Shows the full-screen spot that AdGoogleLoad registered and started, using the same spot
		// ID.
		IMobileSdkAdsUnityPlugin.show (IMOBILE_INTERSTITIAL_SID);
	}

}
