/*
 * Plays EggsGame with frame counts and taps and checks scoring, the high score, eggs lost, nest
 * panel spawning and ad calls, along with the loading screen, the frame-rate label and the
 * purchase handler. The frame counts are the timings that the assertions pin: checking just before
 * and just after a boundary, such as 118 and 119 frames or 34 and 36, fixes when a delayed action
 * fires.
 */
using System.Linq;
using System.Text.RegularExpressions;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoundTests : Game {

	[Fact]
	public void LoadingScreenHidesItsMenuAndLoadsTheGameTwoSecondsLater () {
		// After 118 frames the scene is still Loading, and one more frame switches it to EggsGame.
		Run ("scene Loading", "click LoadingCanvas Play", "frames 118");
		Assert.False (Find ("LoadingCanvas").GetComponent<Canvas> ().enabled);
		Assert.Equal ("Loading", Host.scene);
		Run ("frames 1");
		Assert.Equal ("EggsGame", Host.scene);
	}

	[Fact]
	public void TapStartsARoundAndAllowsJumpsLater () {
		// The stored high score shows on the label; before the first tap no AllGameObjects exists
		// and only one Background does.
		PlayerPrefs.SetInt ("HighScore", 12);
		Run ("scene EggsGame", "frames 2");
		Assert.Equal ("High Score : 12", TextOf ("HighScore"));
		Assert.Equal (1, Count ("Background"));
		Assert.Null (Find ("AllGameObjects"));
		Run ("tap");
		// The tap moves the menu canvas and TapToStart to x 5.2 and x -6.36 and sets out 12
		// remaining eggs.
		Assert.Equal (5.2f, Find ("MainMenuCanvas").transform.position.x);
		Assert.Equal (-6.36f, Find ("TapToStart").transform.position.x);
		Assert.NotNull (Find ("AllGameObjects"));
		Assert.Equal (12, GameObject.FindGameObjectsWithTag ("RemainingEggs1").Length);
		// Jumps are only allowed once IsContinue turns true, which happens between 34 and 36
		// frames after the tap.
		Run ("frames 34");
		Assert.False (Utils.IsContinue);
		Run ("frames 2");
		Assert.True (Utils.IsContinue);
	}

	[Fact]
	public void TapOnAUIElementPausesAndTheNextTapResumes () {
		// A tap that lands on a UI element pauses the game instead of starting a round; the next
		// plain tap resumes and starts it.
		Run ("scene EggsGame", "frames 2", "tap PauseButton");
		Assert.True (Utils.Pause);
		Assert.Null (Find ("AllGameObjects"));
		Run ("tap");
		Assert.False (Utils.Pause);
		Assert.NotNull (Find ("AllGameObjects"));
	}

	[Fact]
	public void QuickLandingScoresFiveAndALaterOneScoresOne () {
		StartRound ();
		// A landing 40 frames after the start scores 5, shown with two digits as "05", and raising
		// the high score moves NewHighScore to y 0.
		Run ("frames 40", "tap", "frames 60");
		Assert.Equal ("05", TextOf ("Score"));
		Assert.Equal (5, PlayerPrefs.GetInt ("HighScore"));
		Assert.Equal (0f, Find ("NewHighScore").transform.position.y);
		// The second landing, about 380 frames later, adds only 1, which gives "06".
		Run ("frames 380", "key f", "frames 100");
		Assert.Equal ("06", TextOf ("Score"));
		Assert.Equal (6, PlayerPrefs.GetInt ("HighScore"));
	}

	[Fact]
	public void LowerScoreLeavesTheHighScore () {
		// With 50 stored, a round worth 5 leaves the high score alone, and NewHighScore stays at y
		// -7.15.
		PlayerPrefs.SetInt ("HighScore", 50);
		StartRound ();
		Run ("frames 40", "tap", "frames 60");
		Assert.Equal ("05", TextOf ("Score"));
		Assert.Equal (50, PlayerPrefs.GetInt ("HighScore"));
		Assert.Equal (-7.15f, Find ("NewHighScore").transform.position.y);
	}

	[Fact]
	public void MissCostsAnEggAndShowsAFriedEgg () {
		StartRound ();
		// Waiting 138 frames sets the phase so that the Miss timing falls back off the swinging
		// nest.
		Run ("frames 138");
		Miss ();
		Assert.Equal (11, Egg.EggsCount);
		Assert.Equal (11, GameObject.FindGameObjectsWithTag ("RemainingEggs1").Length);
		Assert.Single (GameObject.FindGameObjectsWithTag ("FryEgg"));
		Assert.Equal (-2.6f, Find ("Egg").transform.position.y);
	}

	[Fact]
	public void TwelveMissesEndTheRoundWithAdsAndATapStartsTheNext () {
		StartRound ();
		Assert.Contains ("BannerView.LoadAd", Output);
		Assert.Contains ("BannerView.Show", Output);
		Run ("frames 138");
		// The sixth miss shows a video ad and the twelfth ends the round with an interstitial;
		// "video ad" appears only once in all the output.
		for (int i = 0; i < 5; i++) {
			Miss ();
		}
		Assert.DoesNotContain ("video ad", Output);
		Miss ();
		Assert.Contains ("video ad", Output);
		for (int i = 0; i < 5; i++) {
			Miss ();
		}
		Assert.DoesNotContain ("InterstitialAd.Show", Output);
		Miss ();
		Assert.Single (Regex.Matches (Output, "video ad"));
		Assert.Contains ("InterstitialAd.Show", Output);
		Assert.Equal ("Score : 0", TextOf ("GameOverScore"));
		Assert.NotNull (Find ("GameOver"));
		Assert.True (Find ("Restart").GetComponent<Button> ().enabled);
		Assert.Null (Find ("AllGameObjects"));
		Assert.Equal (0f, Find ("MainMenuCanvas").transform.position.x);
		// After game over a tap starts a new round with 12 eggs and the egg back at y -2.6.
		Run ("tap");
		Assert.NotNull (Find ("AllGameObjects"));
		Assert.Null (Find ("GameOver"));
		Assert.Equal (12, Egg.EggsCount);
		Assert.Equal (-2.6f, Find ("Egg").transform.position.y);
	}

	[Fact]
	public void NestsSpawnPerEvenLandingAndScrollDownAfterALanding () {
		StartRound ();
		// At 40 frames only NestPanel0 exists; landing on index 1 first sets the IsLastPanel
		// scroll value to 0.060, then to 0 once the scroll is done.
		Run ("frames 40");
		Assert.Equal (1, Count ("NestPanel0"));
		GetYValue scroll = Find ("IsLastPanel").GetComponent<GetYValue> ();
		Run ("tap", "frames 52");
		Assert.Equal (1, Egg.CurrentIndex);
		Assert.Equal (0.060f, scroll.YValue);
		Run ("frames 60");
		Assert.Equal (0f, scroll.YValue);
		Assert.Null (Find ("Nest1"));
		float x = Find ("3").transform.position.x;
		Run ("frames 10");
		Assert.NotEqual (x, Find ("3").transform.position.x);
		// NestPanel1 appears only after the second landing, at index 2, so panels spawn on even
		// landings.
		Assert.Equal (0, Count ("NestPanel1"));
		Run ("tap", "frames 100");
		Assert.Equal (2, Egg.CurrentIndex);
		Assert.Equal (1, Count ("NestPanel1"));
	}

	[Fact]
	public void PanelsElevenToEighteenRepeatAfterTheLast () {
		StartRound ();
		Run ("frames 2");
		InstantiateNestPanels spawner = Find ("NestPanelManager").GetComponent<InstantiateNestPanels> ();
		// Forcing i past the last panel makes the spawner start again within 12 to 19 and create
		// NestPanel(i-1), which is one of 11 to 18.
		spawner.i = 19;
		spawner.IsInstantiated = true;
		Run ("frames 1");
		Assert.InRange (spawner.i, 12, 19);
		Assert.Equal (1, Count ("NestPanel" + (spawner.i - 1)));
	}

	[Fact]
	public void FrameRateLabelShowsAtTheTopLeft () {
		Run ("scene EggsGame", "frames 60");
		// The single label has the form "12.3 ms (81 fps)".
		Assert.Matches (@"^\d+\.\d ms \(\d+ fps\)$", Host.labels.Single ());
	}

	/// <summary>
	/// Records whether the handler finished the purchase.
	/// </summary>
	class Purchase : IInAppPurchaseResult {
		public bool Finished;
		public void FinishPurchase () { Finished = true; }
	}

	[Fact]
	public void PurchaseHandlerAcceptsTheTestSkuAndFinishesAPurchase () {
		GoogleMobileAdsDemoHandler handler = new GoogleMobileAdsDemoHandler ();
		// Of these two test SKUs, only the purchased one is accepted.
		Assert.True (handler.IsValidPurchase ("android.test.purchased"));
		Assert.False (handler.IsValidPurchase ("android.test.canceled"));
		Purchase purchase = new Purchase ();
		handler.OnInAppPurchaseFinished (purchase);
		Assert.True (purchase.Finished);
		Assert.Equal ("Purchase Succeeded! Credit user here.", GoogleMobileAdsDemoScript.OutputMessage);
	}
}
