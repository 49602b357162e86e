using UnityEngine;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;

/// <summary>
/// Carried over from the title scene: the video placement, the banner, the best hunter score, and
/// the leaderboard and achievements reported through Unity's Social API.
/// </summary>
public class Ads : MonoBehaviour {
	public string zoneId;
	public string bannerId;
	public string leaderboardId;
	public string[] achievementIds;
	public int[] achievementCatches; //capturas que pide cada logro
	public BannerView bannerView;
	public int totalHunter;

	void Awake () {
		DontDestroyOnLoad (gameObject);
		bannerView = new BannerView (bannerId, AdSize.Banner, AdPosition.Bottom);
		totalHunter = PlayerPrefs.GetInt ("TotalHunter");
	}

	public void AddScore () {
		Social.ReportScore (totalHunter, leaderboardId, success => { });
	}

	public void AchievementsControl (int catched) {
		for (int i = 0; i < achievementIds.Length; i++) {
			if (catched >= achievementCatches [i]) {
				Social.ReportProgress (achievementIds [i], 100.0, success => { });
			}
		}
	}

	public void Interestitial () {
		Advertisement.Show ();
	}
}
