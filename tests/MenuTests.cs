/*
 * Clicks ClickEvents and TopAndFbCanvas handlers of EggsGame and checks the menu's effects through
 * object positions, tab colours, score rows and printed output.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Game {

	[Fact]
	public void MenuButtonsDoWhatTheySay () {
		Run ("scene EggsGame", "frames 2", "click ClickEvents Rate");
		Assert.Contains ("Application.OpenURL: market://details?id=com.FenneNia.Eggs", Output);
		// Exit slides QuitConfirmation to x 0 and hides TapToStart; No slides it back to x -8 and
		// brings TapToStart back.
		Run ("click ClickEvents Exit");
		Assert.Equal (0f, Find ("QuitConfirmation").transform.position.x);
		Assert.Null (Find ("TapToStart"));
		Run ("click ClickEvents No");
		Assert.Equal (-8f, Find ("QuitConfirmation").transform.position.x);
		Assert.NotNull (Find ("TapToStart"));
		Run ("click ClickEvents Yes");
		Assert.Contains ("Application.Quit", Output);
		Run ("click ClickEvents Help");
		Assert.Null (Find ("MenuPanel"));
		Assert.Equal ("Tap to jump from nest to nest", TextOf ("Help"));
		// Play reloads EggsGame, so the ClickEvents found afterwards is a new instance and the
		// banner is destroyed.
		ClickEvents before = Clicks;
		Run ("click ClickEvents Play");
		Assert.Contains ("Application.LoadLevel: EggsGame", Output);
		Assert.Contains ("BannerView.Destroy", Output);
		Assert.NotSame (before, Clicks);
		Assert.NotNull (Find ("MenuPanel"));
	}

	[Fact]
	public void TopScoresListServerRecordsBestFirstOnce () {
		// The records are unsorted; QueryScore must list them by score from highest and rank them
		// 1 to 3.
		File.WriteAllLines (ServerFile, new[] { "a,Ann,40", "b,Bob,75", "c,Cid,9" });
		Run ("scene EggsGame", "frames 2", "click ClickEvents QueryScore");
		Assert.NotNull (Find ("TopAndFbCanvas"));
		Assert.Equal (new[] { "1", "2", "3" }, Rows (Clicks.ContentPanel, "Image2"));
		Assert.Equal (new[] { "Bob", "Ann", "Cid" }, Rows (Clicks.ContentPanel, "Image3"));
		Assert.Equal (new[] { "75", "40", "9" }, Rows (Clicks.ContentPanel, "Image1"));
		// A second QueryScore leaves three rows, so the rows are not added twice.
		Run ("click ClickEvents QueryScore");
		Assert.Equal (3, Clicks.ContentPanel.transform.childCount);
		Run ("click ClickEvents CrossFriendsPanel");
		Assert.Null (Find ("TopAndFbCanvas"));
	}

	[Fact]
	public void TabsSwapPanelsAndColours () {
		// The tab whose panel is hidden takes a green channel of 112/255, and the tab whose panel
		// is shown takes 1.
		Run ("scene EggsGame", "frames 2", "click ClickEvents QueryScore");
		Image top = Find ("TopScoresButton").GetComponent<Image> ();
		Image facebook = Find ("FacebookScoreButton").GetComponent<Image> ();
		Assert.NotNull (Find ("ScoreView"));
		Assert.Null (Find ("ScoreView1"));
		Run ("click TopAndFbCanvas TopScoreDisable");
		Assert.Null (Find ("ScoreView"));
		Assert.NotNull (Find ("ScoreView1"));
		Assert.Equal (112 / 255f, top.color.g);
		Assert.Equal (1f, facebook.color.g);
		Run ("click TopAndFbCanvas FacebookPanelDisable");
		Assert.NotNull (Find ("ScoreView"));
		Assert.Null (Find ("ScoreView1"));
		Assert.Equal (1f, top.color.g);
		Assert.Equal (112 / 255f, facebook.color.g);
	}
}
