/*
 * Wraps Unity Ads rewarded video behind a single persistent instance. Start picks the game ID for
 * the platform, initializes Ads and starts a cooldown. IsLoadVideoUnity reports readiness only
 * after `timeLoadVideo` has passed. ShowVideoUnity stops GoogleAds time counting, stores the
 * callback and shows the "rewardedVideo" placement. HandleShowResult restores counting and, only
 * on a finished view, restarts the cooldown and runs the callback once. The static methods forward
 * to instance, or log and do nothing without one.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class RewarVideoUnity : MonoBehaviour {
	/// <summary>
	/// Show video REWARDED
	/// </summary>
	public static RewarVideoUnity instance;
	/// <summary>
	/// Id video
	/// </summary>
	[SerializeField]
	private string idVideoIOS;
	[SerializeField]
	private string idVideoAndroid;
	/// <summary>
	/// The time to show next video.
	/// </summary>
	[SerializeField]
	private float timeToShowNextVideo;
	[SerializeField]
	private bool enableTestMode;
	private float timeLoadVideo;
	private string gameId;
	public bool showingVideo;
	System.Action callBackVideo;

	/// <summary>
	/// Kiểm tra xem load video xong chưa, load từ hàm tĩnh
	/// </summary>
	/// <returns><c>true</c>, if load video unity static was ised, <c>false</c> otherwise.</returns>
	public static bool IsLoadVideoUnityStatic()
	{
		if(instance!=null)
		{
			return instance.IsLoadVideoUnity();
		}
		else
		{
			DebugLogs();
			return false;
		}
	}

	public static void ShowVideoRewarUnityStatic(System.Action callBack = null)
	{
		if(instance!=null)
		{
			instance.ShowVideoUnity(callBack);
		}
		else
		{
			DebugLogs();
		}
	}

	static void DebugLogs()
	{
		Debug.Log("'RewarVideoUnity' chua duoc gan vao doi tuong nao");
	}

	// Use this for initialization
	void Start () {
		// Only the first instance is kept, yet every copy is marked to survive scene loads.
		if (instance == null) {
			instance = this;
		}
		DontDestroyOnLoad (gameObject);
		// The cooldown starts at Start: with timeToShowNextVideo 30 and Start at time 2,
		// IsLoadVideoUnity stays false until Time.time passes 32.
		SetTimeLoad (timeToShowNextVideo);
		// Every platform other than IPhonePlayer uses the Android ID.
		gameId = Application.platform == RuntimePlatform.IPhonePlayer ? idVideoIOS : idVideoAndroid;
		if (string.IsNullOrEmpty(gameId))
		{
			Debug.LogError("Failed to initialize Unity Ads. Game ID is null or empty.");
		}
		else if (!Advertisement.isSupported)
		{
			Debug.LogWarning("Unable to initialize Unity Ads. Platform not supported.");
		}
		else if (Advertisement.isInitialized)
		{
			Debug.Log("Unity Ads is already initialized.");
		}
		else
		{
			Debug.Log(string.Format("Initialize Unity Ads using Game ID {0} with Test Mode {1}.",
				gameId, enableTestMode ? "enabled" : "disabled"));
			Advertisement.Initialize(gameId, enableTestMode);
		}
	}

	public void ShowVideoUnity(System.Action callBack)
	{
		// Only Ads readiness is checked, not the cooldown; when not ready, nothing is shown and
		// the callback is not stored.
		if (Advertisement.IsReady())
		{
			if (GoogleAds.instance != null) {
				GoogleAds.instance.isCountTime = false;
			}
			showingVideo = true;
			callBackVideo = callBack;
			ShowOptions options = new ShowOptions();
			options.resultCallback = HandleShowResult;
			Advertisement.Show("rewardedVideo", options);
		}
	}

	public bool IsLoadVideoUnity()
	{
		if (Time.time > timeLoadVideo) {
			return Advertisement.IsReady ();
		} else {
			return false;
		}
	}

	private void HandleShowResult(ShowResult result)
	{
		if (GoogleAds.instance != null) {
			GoogleAds.instance.isCountTime = true;
		}
		showingVideo = false;
		switch (result)
		{
		// Only a finished view restarts the cooldown and consumes the callback; on Skipped or
		// Failed it stays stored until the next show replaces it.
		case ShowResult.Finished:
				SetTimeLoad (timeToShowNextVideo);
			Debug.Log("Video completed. User rewarded credits.");
				if (callBackVideo != null) {
					callBackVideo ();
					callBackVideo = null;
				}
			break;
		case ShowResult.Skipped:
			Debug.LogWarning("Video was skipped.");
			break;
		case ShowResult.Failed:
			Debug.LogError("Video failed to show.");
			break;
		}
	}
		
	void SetTimeLoad(float timeAdd)
	{
		timeLoadVideo = Time.time + timeAdd;
	}
}
