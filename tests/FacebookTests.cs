/*
 * Drives Facebook sign-in end to end: each test sets FB_ACCOUNT, or leaves it null to cancel,
 * loads EggsGame, clicks ClickEvents handlers and then checks PlayerPrefs, the scene and both
 * score files. Each file holds one "id,name,score" line per player; ServerFile is the game's own
 * record and FacebookFile the Facebook score list, and both start empty for every test.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FacebookTests : Game {

	/// <summary>
	/// The account is "id,first,last"; "42,Eve,Egg" becomes UserId "42" and UserName "Eve Egg",
	/// joined with a space.
	/// </summary>
	void SignInAs (string account) {
		System.Environment.SetEnvironmentVariable ("FB_ACCOUNT", account);
	}

	[Fact]
	public void SignInSavesThePlayerCreatesTheRecordAndPostsTheScore () {
		// The stored high score of 7 is what sign-in posts, so both files end up holding "42,Eve
		// Egg,7".
		SignInAs ("42,Eve,Egg");
		PlayerPrefs.SetInt ("HighScore", 7);
		Run ("scene EggsGame", "frames 2", "click ClickEvents ConnectWithFacebook", "frames 2");
		Assert.Equal ("42", PlayerPrefs.GetString ("UserId"));
		Assert.Equal ("Eve Egg", PlayerPrefs.GetString ("UserName"));
		Assert.Equal (new[] { "42,Eve Egg,7" }, File.ReadAllLines (ServerFile));
		Assert.Equal (new[] { "42,Eve Egg,7" }, File.ReadAllLines (FacebookFile));
		// Once signed in, the connect button's Image and Button are disabled and the
		// ConnectWithFbFirst prompt is removed.
		Assert.False (Find ("ConnectToFacebook").GetComponent<Image> ().enabled);
		Assert.False (Find ("ConnectToFacebook").GetComponent<Button> ().enabled);
		Assert.Null (Find ("ConnectWithFbFirst"));
	}

	[Fact]
	public void NewHighScoreInPlayIsPostedWhenSignedIn () {
		SignInAs ("42,Eve,Egg");
		// This is the quick landing that RoundTests scores as 5; because the player signed in
		// first, the new high score reaches both files.
		Run ("scene EggsGame", "frames 2", "click ClickEvents ConnectWithFacebook", "frames 2", "tap", "frames 40", "tap", "frames 60");
		Assert.Equal (new[] { "42,Eve Egg,5" }, File.ReadAllLines (ServerFile));
		Assert.Equal (new[] { "42,Eve Egg,5" }, File.ReadAllLines (FacebookFile));
	}

	[Fact]
	public void CancelledSignInLeavesTheGameGoingOn () {
		// Without SignInAs, FB_ACCOUNT is still null from the Game constructor, so sign-in is
		// cancelled.
		Run ("scene EggsGame", "frames 2", "click ClickEvents ConnectWithFacebook", "frames 2");
		Assert.Contains ("FB: sign-in cancelled", Output);
		Assert.DoesNotContain ("Exception", Output);
		Assert.Equal ("", PlayerPrefs.GetString ("UserId"));
		Assert.NotNull (Find ("ConnectWithFbFirst"));
		// A tap after the cancel must still start a round, which creates AllGameObjects.
		Run ("tap");
		Assert.NotNull (Find ("AllGameObjects"));
	}

	[Fact]
	public void LaterStartUpdatesTheRecordAndTakesAHigherFacebookScore () {
		SignInAs ("42,Eve,Egg");
		Run ("scene EggsGame", "frames 2", "click ClickEvents ConnectWithFacebook", "frames 2");
		PlayerPrefs.SetInt ("HighScore", 60);
		// The reload does not click connect again, yet the record becomes 60, so the sign-in
		// outlasts the scene load.
		Run ("scene EggsGame", "frames 3");
		Assert.Equal (new[] { "42,Eve Egg,60" }, File.ReadAllLines (ServerFile));
		// A Facebook score of 90, above the local 60, is taken over on the next start by
		// PlayerPrefs, the label and the server record.
		File.WriteAllLines (FacebookFile, new[] { "42,Eve Egg,90" });
		Run ("scene EggsGame", "frames 3");
		Assert.Equal (90, PlayerPrefs.GetInt ("HighScore"));
		Assert.Equal ("High Score : 90", TextOf ("HighScore"));
		Assert.Equal (new[] { "42,Eve Egg,90" }, File.ReadAllLines (ServerFile));
	}

	[Fact]
	public void FacebookScoresListEveryPlayerBestFirstWithPictures () {
		SignInAs ("42,Eve,Egg");
		// The rows are written out of order; QueryScore lists them by score from highest, so 75,
		// 40, 12 get ranks 1 to 3.
		File.WriteAllLines (FacebookFile, new[] { "7,Ann,40", "42,Eve Egg,12", "8,Bob,75" });
		Run ("scene EggsGame", "frames 2", "click ClickEvents ConnectWithFacebook", "click ClickEvents QueryScore");
		Assert.Equal (new[] { "Bob", "Ann", "Eve Egg" }, Rows (Clicks.ContentPanel1, "Image3"));
		Assert.Equal (new[] { "75", "40", "12" }, Rows (Clicks.ContentPanel1, "Image1"));
		Assert.Equal (new[] { "1", "2", "3" }, Rows (Clicks.ContentPanel1, "Image2"));
		Assert.All (Clicks.ContentPanel1.transform.Cast<Transform> (), row => Assert.NotNull (row.Find ("ProfilePic").GetComponent<Image> ().sprite));
	}

	[Fact]
	public void ExampleMenusButtonsReachFacebook () {
		SignInAs ("42,Eve,Egg");
		// "gui" presses a named button on the FacebookMenus scene; each check reads the JSON or
		// status line that the menu prints.
		Run ("scene EggsGame", "frames 2", "click ClickEvents ConnectWithFacebook", "scene FacebookMenus", "gui Refresh Access Token");
		Assert.Contains ("Log: {\"user_id\":\"42\"}", Output);
		Run ("gui Log FB App Event");
		Assert.Contains ("FB.LogAppEvent: fb_mobile_achievement_unlocked", Output);
		Assert.Contains ("Status: Logged FB.AppEvent", Output);
		Run ("gui Get App Link");
		Assert.Contains ("Log: {\"url\":\"\"}", Output);
		Run ("gui Fetch Deferred App Link");
		Assert.Contains ("Log: {\"did_complete\":true}", Output);
	}
}
