/*
 * Builds each scene's objects in code and registers the builders with Host under their scene
 * names. Each builder creates named, tagged objects through Make, adds the game's components and
 * assigns their fields directly. Some objects go to Host.Prefab or Host.Resource, which take them
 * out of the scene so they exist only as templates. EggsGame wires the egg, 19 nest panels, the
 * menus, the pause handling and the score board.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Facebook.Unity.Example;

/// <summary>
/// The engine's part of the scenes: builds each scene's objects from the game's classes and wires
/// their fields as the scene would. The art is left out: objects are blank.
/// </summary>
public static class Scenes {

	/// <summary>
	/// These keys are the names that Program and Application.LoadLevel hand to Host. Host.LoadScene
	/// indexes this table, so any other name throws.
	/// </summary>
	public static void Register () {
		Host.Scenes ["Loading"] = Loading;
		Host.Scenes ["EggsGame"] = EggsGame;
		Host.Scenes ["FacebookMenus"] = FacebookMenus;
	}

	static GameObject Make (string name, GameObject parent = null, float x = 0, float y = 0, string tag = "Untagged") {
		GameObject go = new GameObject (name) { tag = tag };
		if (parent != null) {
			go.transform.SetParent (parent.transform);
		}
		// The position is set after SetParent, so x and y are world coordinates whatever the
		// parent.
		go.transform.position = new Vector2 (x, y);
		return go;
	}

	static Text Label (string name, GameObject parent, string text) {
		Text label = Make (name, parent).AddComponent<Text> ();
		label.text = text;
		return label;
	}

	static GameObject Hidden (GameObject go) {
		// Children keep activeSelf but drop out of Host.Active too, because activeInHierarchy
		// checks every parent. Their scripts don't run and Find can't reach them.
		go.SetActive (false);
		return go;
	}

	static void Loading () {
		GameObject canvas = Make ("LoadingCanvas");
		LoadingEggScript loading = canvas.AddComponent<LoadingEggScript> ();
		loading.MenuPanel = canvas.AddComponent<Canvas> ();
		loading.loadingPanelEgg = Make ("LoadingEgg", canvas);
		Make ("Play", canvas).AddComponent<Button> ();
		Make ("FPSDisplay").AddComponent<FPSDisplay> ();
	}

	static void FacebookMenus () {
		GameObject menus = Make ("FacebookMenus");
		menus.AddComponent<AccessTokenMenu> ();
		menus.AddComponent<AppEvents> ();
		menus.AddComponent<AppLinks> ();
	}

	/// <summary>
	/// A panel's nest, with its trigger child. The first panel's nests start where a jump soon after
	/// the round starts lands; the others spread over the three movers and their flags.
	/// </summary>
	static void Nest (GameObject panel, int n, float y, string trigger) {
		// The y argument is an offset from the panel: a panel at 3 with offset 3 puts the nest at
		// world y 6.
		GameObject nest = Make ("Nest", panel, 0, panel.transform.position.y + y);
		// The trigger is made at x 0 while the nest is still at x 0, so its local offset is zero
		// and it follows the nest when the lines below move it.
		BoxCollider2D box = Make (trigger, nest, 0, nest.transform.position.y).AddComponent<BoxCollider2D> ();
		box.isTrigger = true;
		box.size = new Vector2 (1.0f, 1.1f);
		// n % 3 picks the mover and n % 4 its flags. For right movers, n 0 sets none, n 3 sets
		// IsCenterSmallDistance, n 6 IsFast and n 9 IsSlow.
		if (n % 3 == 0) {
			MovingNestRight right = nest.AddComponent<MovingNestRight> ();
			right.IsSlow = n % 4 == 1;
			right.IsFast = n % 4 == 2;
			right.IsCenterSmallDistance = n % 4 == 3;
			nest.transform.position = new Vector2 (-1.6f, nest.transform.position.y);
		} else if (n % 3 == 1) {
			NestMovingLeft left = nest.AddComponent<NestMovingLeft> ();
			left.IsSlow = n % 4 == 1;
			left.IsFast = n % 4 == 2;
			nest.transform.position = new Vector2 (1.6f, nest.transform.position.y);
		} else {
			// NestMovingDown moves only from one of its limits.
			NestMovingDown down = nest.AddComponent<NestMovingDown> ();
			// The path advances once every three n. n 2 gives path 0 (start x -2.2), n 5 path 1
			// (-2.2), n 8 path 2 (0.8), n 11 path 3 (-0.8), and n 14 wraps to path 0.
			int path = n / 3 % 4;
			down.DownRightFromZero = path == 0;
			down.DownLeftFromZero = path == 1;
			down.UpLeftFromZero = path == 2;
			down.UpRightFromZero = path == 3;
			float[] starts = { -2.2f, -2.2f, 0.8f, -0.8f };
			nest.transform.position = new Vector2 (starts [path], nest.transform.position.y);
		}
	}

	static GameObject ScoreRow (string name, bool picture) {
		GameObject row = Make (name);
		string[] texts = { "Points", "Rank", "Name" };
		for (int i = 0; i < texts.Length; i++) {
			Label (texts [i], Make ("Image" + (i + 1), row), "");
		}
		if (picture) {
			Make ("ProfilePic", row).AddComponent<Image> ();
		}
		// Host.Prefab takes the row and its children out of the scene, so rows appear only as
		// copies.
		return Host.Prefab (row);
	}

	static void EggsGame () {
		Make ("EventSystem").AddComponent<EventSystem> ();
		Make ("FPSDisplay").AddComponent<FPSDisplay> ();
		GameObject all = Make ("AllGameObjects");
		Text score = Label ("Score", all, "");
		// Hidden after the Score label is added. The label is reached through eggController.Score,
		// since Find skips inactive objects.
		Hidden (all);
		Make ("PauseButton", null, 2, 4.5f, "PauseButton").AddComponent<Button> ();

		// The menu starts at x -5.2, so children made at world x 0 get local x 5.2. When
		// PauseGameOver has iTween move the menu to x 0, they end at x 5.2.
		GameObject menu = Make ("MainMenuCanvas", null, -5.2f);
		menu.AddComponent<ItweenAnimationCallback> ().AllGameObjects = all;
		GameObject menuPanel = Make ("MenuPanel", menu);
		Text highScore = Label ("HighScore", menu, "");
		GameObject connect = Make ("ConnectToFacebook", menu);
		connect.AddComponent<Image> ();
		connect.AddComponent<Button> ();
		Text connectFirst = Label ("ConnectWithFbFirst", menu, "Connect with Facebook first");
		GameObject tapToStart = Label ("TapToStart", null, "Tap to start").gameObject;
		tapToStart.transform.position = new Vector2 (-6.36f, 0);
		GameObject quit = Label ("QuitConfirmation", null, "Quit the game?").gameObject;
		quit.transform.position = new Vector2 (-8f, 0);
		GameObject gameOver = Hidden (Label ("GameOver", null, "Game Over").gameObject);
		GameObject gameOverScore = Hidden (Label ("GameOverScore", null, "").gameObject);
		GameObject restart = Label ("Restart", null, "Tap to play again").gameObject;
		restart.AddComponent<Button> ();

		// y -2.6 is the height GetYValue compares against with a strict >, so an egg resting here
		// yields YValue 0.
		GameObject egg = Make ("Egg", null, 0, -2.6f, "Egg");
		EggController eggController = egg.AddComponent<EggController> ();
		Rigidbody2D body = egg.AddComponent<Rigidbody2D> ();
		// Kinematic, so Host.Physics skips the egg until a script clears isKinematic. Then
		// gravityScale 2 adds about -0.327 to its y velocity each frame (9.81 × 2 / 60).
		body.isKinematic = true;
		body.gravityScale = 2f;
		// Centred over a nest trigger of 1.0 by 1.1, the egg overlaps it while the vertical
		// distance is under 0.85 (0.55 half height plus 0.3 radius).
		egg.AddComponent<CircleCollider2D> ().radius = 0.3f;
		egg.AddComponent<SpriteRenderer> ();
		egg.AddComponent<Animator> ();
		egg.AddComponent<AudioSource> ();
		eggController.Score = score;
		eggController.GameOverScore = gameOverScore;
		eggController.NewHighScoreGO = Label ("NewHighScore", null, "New High Score").gameObject;
		eggController.NewHighScoreGO.transform.position = new Vector2 (0, -7.15f);
		eggController.PlusFive = Make ("PlusFive", null, 0, -7.15f);
		eggController.AllGameObjects = all;

		Make ("Nest1", null, 0, -3f).AddComponent<NestMovingDown> ();
		// GetYValue looks the Egg up by tag every frame, which needs the egg above to stay active.
		Make ("IsLastPanel", null, 0, 0, "IsLastPanel").AddComponent<GetYValue> ();
		GameObject[] panels = new GameObject[19];
		for (int k = 0; k < panels.Length; k++) {
			// Panel 0 sits at y 0 and every later panel at y 3. Each holds nest n = 2k at its own
			// height and n = 2k + 1 three above, with triggers named 2 and 3.
			GameObject panel = Make ("NestPanel" + k, null, 0, k == 0 ? 0f : 3f);
			Nest (panel, 2 * k, 0f, "2");
			Nest (panel, 2 * k + 1, 3f, "3");
			// Each panel is taken out of the scene, so none of the 19 is live until copied.
			panels [k] = Host.Prefab (panel);
		}
		InstantiateNestPanels spawner = Make ("NestPanelManager", null, 0, 0, "NestPanelManager").AddComponent<InstantiateNestPanels> ();
		spawner.goNest = panels;
		spawner.AllGameObjects = all;

		MainMenuController main = Make ("MainMenuController").AddComponent<MainMenuController> ();
		main.gameObject.AddComponent<AudioSource> ();
		main.MainMenuCanvas = menu;
		main.AllGameObjects = all;
		main.TapToStart = tapToStart;
		main.Backgrounds = new GameObject[7];
		for (int i = 0; i < main.Backgrounds.Length; i++) {
			main.Backgrounds [i] = Host.Prefab (Make ("Background" + i));
		}
		main.RemainingEggs = new GameObject[12];
		for (int i = 0; i < main.RemainingEggs.Length; i++) {
			main.RemainingEggs [i] = Host.Prefab (Make ("RemainingEgg" + i, null, -2.5f + 0.3f * i, 4.5f, "RemainingEggs1"));
		}
		main.HighScore = highScore;
		main.Restart = restart;
		main.GameOver = gameOver;
		main.GameOverScore = gameOverScore;
		main.ConnectToFacebook = connect;

		PauseMenu pause = Make ("PauseMenuPanel").AddComponent<PauseMenu> ();
		pause.AllGameObjects = all;
		pause.GameOver = gameOver;
		pause.GameOverScore = gameOverScore;
		pause.Restart = restart;
		pause.MainMenuCanvas = menu;
		pause.TapToStart = tapToStart;

		GameObject fryEgg = Label ("FryEgg", null, "a fried egg").gameObject;
		fryEgg.tag = "FryEgg";
		fryEgg.AddComponent<Animator> ();
		// Resource makes the object a prefab that Resources.Load returns by this name. LoadScene
		// clears these before each builder runs.
		Host.Resource ("FryEgg", fryEgg);
		Host.Resource ("Help", Label ("Help", null, "Tap to jump from nest to nest").gameObject);

		GameObject board = Hidden (Make ("TopAndFbCanvas"));
		main.TopAndFbCanvas = board;
		GameObject scoreView = Make ("ScoreView", board);
		GameObject scoreView1 = Make ("ScoreView1", board);
		GameObject topTab = Make ("TopScoresButton", board);
		GameObject facebookTab = Make ("FacebookScoreButton", board);
		topTab.AddComponent<Image> ();
		facebookTab.AddComponent<Image> ();
		Disable tabs = board.AddComponent<Disable> ();
		tabs.goTopScore = topTab;
		tabs.goFacebook = facebookTab;

		ClickEvents clicks = Make ("ClickEvents", null, 0, 0, "ButtonCickEvents").AddComponent<ClickEvents> ();
		clicks.gameObject.AddComponent<AudioSource> ();
		clicks.MenuPanel = menuPanel;
		clicks.HighScore = highScore;
		clicks.ConnectWithFbFirst = connectFirst;
		clicks.ConnectToFacebook = connect;
		clicks.TapToStart = tapToStart;
		clicks.QuitConfirmation = quit;
		clicks.TopAndFbCanvas = board;
		clicks.ScoreView = scoreView;
		clicks.ScoreView1 = scoreView1;
		// The chained assignment hands the same two objects to ClickEvents and Disable.
		// ContentPanel lies under ScoreView1 and ContentPanel1 under ScoreView.
		clicks.ContentPanel = tabs.ContentPanel = Make ("ContentPanel", scoreView1);
		clicks.ContentPanel1 = tabs.ContentPanel1 = Make ("ContentPanel1", scoreView);
		clicks.TopScoreLoading = Label ("TopScoreLoading", scoreView1, "Loading...");
		clicks.FacebookLoading = Label ("FacebookLoading", scoreView, "");
		clicks.BehindImage = Make ("BehindImage", board).AddComponent<Image> ();
		clicks.ScoreEntryTopPanel = ScoreRow ("ScoreEntryTopPanel", false);
		clicks.ScoreEntry = ScoreRow ("ScoreEntry", true);
	}
}
