/*
 * Covers sharing and quitting: taking a photo in the catch scene through SaveScreen, sharing the
 * photo or the game through Android send intents that Host records as text, and Escape handling in
 * RateAndExit, where the stored Rated preference decides whether a rating prompt is offered before
 * exit.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ShareAndLeaveTests : Play {
	[Fact]
	public void A_photo_writes_a_PNG_and_opens_the_share_panel () {
		SaveScreen photo = Session.Find<SaveScreen> ();
		Meet ();
		Do ("click SaveScreen.TakePhoto true");
		Assert.True (photo.btn_Photo.activeSelf);
		Do ("click SaveScreen.TakePhoto false", "click ManagerCatch.Back");
		Meet (1, 0, 0, 0);
		// Outside photo mode the screenshot button writes nothing, as the later single-file check
		// requires.
		Do ("click SaveScreen.ButtonScreenShot", "click SaveScreen.TakePhoto true");
		// Photo mode hides the cubeball so it is not in the shot.
		Assert.False (Ball.gameObject.activeSelf);
		Do ("click SaveScreen.ButtonScreenShot");
		Assert.Equal (new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes (Assert.Single (Directory.GetFiles (folder, "*.png"))).Take (4));
		Assert.True (photo.panelShare.activeSelf);
		Texture first = photo.imageShot.texture;
		// A second screenshot replaces the shown texture and destroys the first one.
		Do ("click SaveScreen.ClosePanelShare", "click SaveScreen.ButtonScreenShot");
		Assert.True (first.destroyed && !photo.imageShot.texture.destroyed);
		Do ("click SaveScreen.ClosePanelShare", "click SaveScreen.TakePhoto false");
		Assert.False (photo.panelShare.activeSelf);
		Assert.True (Ball.gameObject.activeSelf);
	}

	[Fact]
	public void The_photo_is_shared_through_an_Android_send_intent () {
		Meet (1, 0, 0, 0);
		Do ("click SaveScreen.TakePhoto true", "click SaveScreen.ButtonScreenShot", "click SaveScreen.ShareImage");
		// The intent's stream URI must point at the PNG written in the save folder.
		string png = Directory.GetFiles (folder, "*.png") [0];
		Assert.Contains (Host.records, r => r.StartsWith ("intent started: android.content.Intent setAction(ACTION_SEND)")
			&& r.Contains ("putExtra(EXTRA_STREAM, android.net.Uri parse(file://" + png + "))") && r.EndsWith ("setType(image/png)"));
	}

	[Fact]
	public void The_game_is_shared_through_an_Android_send_intent_with_the_store_link () {
		Do ("click ShareApp.shareText");
		Assert.Contains (Host.records, r => r.StartsWith ("intent started: android.content.Intent setAction(ACTION_SEND) setType(text/plain)")
			&& r.Contains ("putExtra(EXTRA_TEXT, ") && r.Contains ("https://play.google.com/store/apps/details?id="));
	}

	/// <summary>
	/// Escape can open the exit panel instead of the rate panel, so the loop declines and presses
	/// again up to 40 times.
	/// </summary>
	static void EscapeUntilTheRatePanel (RateAndExit rate) {
		Do ("key Escape");
		for (int i = 0; i < 40 && !rate.panelRate.activeSelf; i++)
			Do ("click RateAndExit.Exit false", "key Escape");
	}

	[Fact]
	public void Escape_asks_for_a_rating_which_opens_the_store_and_quits () {
		RateAndExit rate = Session.Find<RateAndExit> ();
		EscapeUntilTheRatePanel (rate);
		Assert.True (rate.panelRate.activeSelf);
		// Declining the rating falls through to the exit panel.
		Do ("click RateAndExit.Rate false");
		Assert.True (rate.panelExit.activeSelf && !rate.panelRate.activeSelf);
		Do ("click RateAndExit.Exit false");
		Assert.True (City.mainCameraCity.enabled);
		EscapeUntilTheRatePanel (rate);
		Do ("click RateAndExit.Rate true");
		// Agreeing opens the store page, quits and stores Rated as Yes.
		Assert.True (Recorded ("URL opened: https://play.google.com/store/apps/details?id=") && Host.quit);
		Assert.Equal ("Yes", PlayerPrefs.GetString ("Rated"));
	}

	[Fact]
	public void Once_rated_escape_only_offers_to_exit () {
		// The preference is set before Restart so the new session reads it at start.
		PlayerPrefs.SetString ("Rated", "Yes");
		Restart ();
		RateAndExit rate = Session.Find<RateAndExit> ();
		EscapeUntilTheRatePanel (rate);
		Assert.False (rate.panelRate.activeSelf);
		Assert.True (rate.panelExit.activeSelf);
		Do ("click RateAndExit.Exit true");
		Assert.True (Recorded ("application quit"));
	}
}
