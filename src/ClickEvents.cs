/*
 * Drives the game's main menu: on start it requests ads, shows the stored high score, and, when a
 * user id is stored, asks a remote score server for that user and inserts or updates the record
 * while also posting the score to Facebook. Logging in asks for publish permission, stores the
 * user id, looks up the name, registers the user on the server, then asks for read permission.
 * Once a name is stored and login is active, Update reads the player's Facebook scores once, and a
 * larger one raises the local high score. The score screen fills one list from the server and one
 * from the app's Facebook scores, and other buttons play, rate, show help or slide a quit prompt.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Facebook;
using Facebook.Unity;
using Facebook.MiniJSON;
using System;
using System.Collections.Generic;
using GoogleMobileAds.Api;
using Assets;
public class ClickEvents : MonoBehaviour {

    public Animator anim;
    public Button btn;

    public AudioClip shootSound;
    private AudioSource source;

    public GameObject MenuPanel;

    GameObject goHelpScreen;
    private AdmobAds objAds;
    public Text HighScore;
    public Text FacebookLoading;
    public Text TopScoreLoading;
    public Text got3eggs;
    public Text ConnectWithFbFirst;

    public Text Loading; 
	// Use this for initialization
	void Awake () {
        // Facebook setup begins in Awake, before Start and Update, which read FB.IsLoggedIn; the
        // init callback is empty and the hide callback pauses time.
        FB.Init(SetInit, OnHideUnity);
        // Sounds in QueryScore, Yes, No and Exit use this, so the GameObject needs an AudioSource.
        source = GetComponent<AudioSource>();

       
	}
    public Rect windowRect = new Rect(0, 0, 100, 50);
    private bool IsWifiOff = true;

    public GameObject ScorePrefeb;

    public GameObject ContentPanel;
    public GameObject ContentPanel1;

    public Image goImage;

	// Use this for initialization
	void Start () {
        // This component keeps its own banner, separate from the AdmobAds singleton's banner, so
        // that OnDestroy can release it.
        RequestBanner();
       
        if (BehindImage != null)
        {
            BehindImage.enabled = false;
        }
        // The menu opens with ScoreView active and ScoreView1 hidden.
        HideTopScorePanel();
        if (HighScore!=null)
        {
            // PlayerPrefs.GetInt returns 0 for a missing key, so a first run shows a score of 0.
            HighScore.text = "High Score : " + PlayerPrefs.GetInt("HighScore");
        }
        Assets.AdmobAds.Instance.RequestInterstitial();
        // A stored UserId comes from an earlier Facebook login; without one, no server sync runs
        // at start.
        if (PlayerPrefs.GetString("UserId") != string.Empty)
        {
            string urlForInsert = "http://galralin.com/EggJump/GetRecordByUserId.php";
            WWWForm form = new WWWForm();
            form.AddField("Userid", PlayerPrefs.GetString("UserId"));
            WWW www = new WWW(urlForInsert, form);
            // WaitForRequest chooses between inserting a new record and updating the existing one,
            // based on the server's reply.
            StartCoroutine(WaitForRequest(www));
        }
	}

    void SetInit()
    {
    }

    void OnHideUnity(bool isGameShown)
    {
        // Setting timeScale to 0 freezes time-based game updates while the Facebook overlay covers
        // the game; 1 resumes them.
        if (!isGameShown)
        {
            // Pause the game - we will need to hide
            Time.timeScale = 0;
        }
        else
        {
            // Resume the game - we're getting focus again
            Time.timeScale = 1;
        }
    }


    /// <summary>
    /// Makes the Facebook score read happen at most once per scene load; it is cleared only when
    /// the request is actually sent.
    /// </summary>
    bool IsRun = true;
	void Update () {
        if (IsRun)
        {
            // UserName is written by CallBackUserName, so this waits for the name lookup after
            // login, or uses a name stored in an earlier session.
            if (PlayerPrefs.GetString("UserName") != string.Empty)
            {
                if (FB.IsLoggedIn)
                {
                    FB.API("/me/scores/", HttpMethod.GET, CurrentFacebookScore);
                    IsRun = false;
                }
            }
        }


        // Runs every frame, so the connect prompt hides as soon as login succeeds and reappears
        // after logout.
        if (FB.IsLoggedIn)
        {
            ConnectWithFbFirst.gameObject.SetActive(false);
        }
        else
        {
            ConnectWithFbFirst.gameObject.SetActive(true);
        }
	}

    /// <summary>
    /// Uses the same banner setup as AdmobAds.RequestBanner, but stores the view in this
    /// component's fields.
    /// </summary>
    public void RequestBanner()
    {
        string adUnitId = "YOUR_BANNER_AD_UNIT_ID";
        bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);
        // Create an empty ad request.
        request =
            new AdRequest.Builder().Build();
        bannerView.LoadAd(request);
    }

    void OnDestroy()
    {
        // Releases the banner built in Start when this object goes away, for example when Play
        // loads another scene.
        bannerView.Destroy();
    }


    public void ConnectWithFacebook()
    {
        List<string> permissions = new List<string>();
        // Publish permission is requested because the score posts to /me/scores write data for the
        // user.
        permissions.Add("publish_actions");
        FB.LogInWithPublishPermissions(permissions, AuthCallBack);
    }
  
    void AuthCallBack(IResult result)
    {
        if (result.Error != null)
        {
          print(result.Error);
        }
        else
        {
            if (FB.IsLoggedIn)
            {
                // The id is stored first because the server requests in Start and
                // WaitForRequestFirstTime send it.
                PlayerPrefs.SetString("UserId",AccessToken.CurrentAccessToken.UserId);

                // Name Api call
                FB.API("/me?fields=first_name,last_name", HttpMethod.GET, CallBackUserName);

                // First Time Entry
                List<string> permissions = new List<string>();
                permissions.Add("user_friends");
               
                // The second login asks for friends read permission; its result is only printed on
                // error.
                FB.LogInWithReadPermissions(permissions, ReadPermissionsCallBack);

            }
        }
    }

    void ReadPermissionsCallBack(IResult result)
    {
        if (result.Error != null)
        {
            print(result.Error);
        }
    }

    void CallBackUserName(IGraphResult result)
    {
        var dict = Json.Deserialize(result.RawResult) as IDictionary;
        string FirstName = dict["first_name"].ToString();
        string LastName = dict["last_name"].ToString();
        // The first and last name are joined with one space; a non-empty value here also lets
        // Update start the Facebook score read.
        PlayerPrefs.SetString("UserName", FirstName + " " + LastName);

        string urlForInsert = "http://galralin.com/EggJump/GetRecordByUserId.php";
        WWWForm form = new WWWForm();
        form.AddField("Userid", AccessToken.CurrentAccessToken.UserId);
        WWW www = new WWW(urlForInsert, form);
        // The server lookup for this user continues in WaitForRequestFirstTime.
        StartCoroutine(WaitForRequestFirstTime(www));
    }

    IEnumerator WaitForRequestFirstTime(WWW www)
    {
        yield return www;
         
            // Once logged in, the connect button is made invisible and unclickable.
            if (FB.IsLoggedIn)
            {
                ConnectToFacebook.GetComponent<Image>().enabled = false;
                ConnectToFacebook.GetComponent<Button>().enabled = false;
            }
          
            if (www.error == null)
            {
                // A reply of exactly "0" means the server has no record for this user, so the
                // local high score is posted to Facebook and a new record is inserted. A network
                // error or any other reply changes nothing here.
                if (www.text == "0")
                {

                    Dictionary<string, string> scoreData = new Dictionary<string, string>();
                    scoreData["score"] = PlayerPrefs.GetInt("HighScore").ToString();
                    // The post's result is ignored by the empty callback.
                    FB.API("/me/scores", HttpMethod.POST, delegate(IGraphResult result)
                    {
                    }, scoreData);
                    string urlInsert = "http://galralin.com/EggJump/InsertRecords.php";
                    WWWForm formInsert = new WWWForm();
                    formInsert.AddField("Userid", PlayerPrefs.GetString("UserId"));
                    formInsert.AddField("UserName", PlayerPrefs.GetString("UserName"));
                    formInsert.AddField("Score", PlayerPrefs.GetInt("HighScore"));

                    WWW www1 = new WWW(urlInsert, formInsert);
                    // Waits for the insert to finish; its reply is not read.
                    yield return www1;
                }
            }

        }     


    /// <summary>
    /// Fills ContentPanel from the server reply, in which each record is "userId,name,score" and
    /// records are separated by "&lt;br&gt;".
    /// </summary>
    IEnumerator BindTopScoresList(WWW www)
    {
        yield return www;
        int Counter = 1;
            // Rows are built only while ContentPanel is empty, so reopening the screen keeps the
            // first list instead of appending duplicates.
            if (ContentPanel.transform.childCount == 0)
            {
                string[] RecordsFromDB = www.text.Split(new[] { "<br>" }, StringSplitOptions.None);
                // Length - 1 skips the piece after the final "<br>"; e.g.
                // "u1,P1,30<br>u2,P2,20<br>" splits into three pieces and yields two rows, ranked
                // 1 and 2.
                for (int i = 0; i < RecordsFromDB.Length - 1; i++)
                {
                    GameObject ScorePanel = Instantiate(ScoreEntryTopPanel) as GameObject;

                    ScorePanel.transform.SetParent(ContentPanel.transform);
                    // SetParent keeps the world scale by default, so the local scale is reset to
                    // make the row match the layout.
                    ScorePanel.transform.localScale = new Vector3(1, 1, 1);

                    // The row prefab must have children named Image3, Image1 and Image2 for the
                    // name, score and rank, each with a Text as its first child.
                    Transform ThisScoreName = ScorePanel.transform.Find("Image3");
					Transform ThisScoreScore = ScorePanel.transform.Find("Image1");
					Transform Index = ScorePanel.transform.Find("Image2");
                    var TxtScoreName = ThisScoreName.transform.GetChild(0).transform.GetComponent<Text>();
                    var TxtScoreScore = ThisScoreScore.transform.GetChild(0).transform.GetComponent<Text>();
                    var txtIndex = Index.transform.GetChild(0).transform.GetComponent<Text>();

                    string[] RecordsAfterSplit = RecordsFromDB[i].Split(new[] { "," }, StringSplitOptions.None);

                    string UserId = RecordsAfterSplit[0];
                    lstUserIds.Add(UserId);
                    if (TopScoreLoading != null)
                    {
                        TopScoreLoading.text = string.Empty;
                    }
                    // The loading label is cleared and removed once a row arrives, so an empty
                    // reply leaves it showing.
                    Destroy(TopScoreLoading);
                    TxtScoreName.text = RecordsAfterSplit[1];
                    TxtScoreScore.text = RecordsAfterSplit[2];
                    txtIndex.text = Counter.ToString();
                    Counter = Counter + 1;
                }
            }

    }

    /// <summary>
    /// Makes a blocking request to the Graph picture endpoint and returns the address the response
    /// finally came from, which follows any redirect. Any exception gives an empty string, and the
    /// finally block closes a response whenever one was received.
    /// </summary>
    public static string GetPictureUrl(string faceBookId)
    {
        System.Net.WebResponse response = null;
        string pictureUrl = string.Empty;
        try
        {
            System.Net.WebRequest request = System.Net.WebRequest.Create(
                string.Format("https://graph.facebook.com/{0}/picture", faceBookId));
            response = request.GetResponse();
            pictureUrl = response.ResponseUri.ToString();
        }
        catch (Exception)
        {
        }
        finally
        {
            if (response != null)
                response.Close();
        }
        return pictureUrl;
    }

    public void QueryFacebookScores()
    {
        // The "Loading..." label is set only when logged in and when the label still exists.
        if (FB.IsLoggedIn && FacebookLoading != null)
        {
            FacebookLoading.text = "Loading...";
        }
        // Requests the app's score entries with their score and user fields; ScoresCallback builds
        // the list.
        FB.API("/app/scores?fields=score,user.limit(30)", HttpMethod.GET, ScoresCallback);
    }


    void ScoresCallback(IGraphResult result)
    {
        // Returns if the user logged out before the reply arrived.
        if (!FB.IsLoggedIn) {
            return;
        }
        // Each element is treated as a dictionary with a "score" value and a "user" dictionary
        // holding "name" and "id".
        var scoresList = Util.DeserializeScores(result.RawResult);

        int Counter = 1;

        // Unlike the top-score list, this list is cleared and rebuilt on every query.
        foreach (Transform child in ContentPanel1.transform)
        {
            GameObject.Destroy(child.gameObject);
        } 


        foreach (object score in scoresList)
        {
            var entry = (Dictionary<string, object>)score;
            var user = (Dictionary<string, object>)entry["user"];
            // Rows use the ScoreEntry prefab, which also needs a ProfilePic child with an Image.
            GameObject ScorePanel = Instantiate(ScoreEntry) as GameObject;
            
            ScorePanel.transform.SetParent(ContentPanel1.transform);
            ScorePanel.transform.localScale = new Vector3(1, 1, 1);
            if (FacebookLoading != null)
            {
                FacebookLoading.text = string.Empty;
            }
          
            Destroy(FacebookLoading);
 
             Transform ThisScoreName = ScorePanel.transform.Find("Image3");
             Transform ThisScoreScore = ScorePanel.transform.Find("Image1");
             Transform ThisScorePic = ScorePanel.transform.Find("ProfilePic");
            Transform Index = ScorePanel.transform.Find("Image2");
             var TxtScoreName = ThisScoreName.transform.GetChild(0).transform.GetComponent<Text>();
             var TxtScoreScore = ThisScoreScore.transform.GetChild(0).transform.GetComponent<Text>();
             var ImgAvatar = ThisScorePic.GetComponent<Image>();
             var txtIndex = Index.transform.GetChild(0).transform.GetComponent<Text>();
             
             TxtScoreName.text = user["name"].ToString();
             TxtScoreScore.text = entry["score"].ToString();
             // Counter gives the 1-based rank in the order the reply lists the entries.
             txtIndex.text = Convert.ToString(Counter);
 
             Counter = Counter + 1; 
            // ImgAvatar is declared inside the loop body, so each picture reply sets its own row's
            // image. The sprite rectangle is 100 by 100, the same size the request asks for, and
            // an error leaves the avatar unchanged.
            FB.API(user["id"].ToString() + "/picture?type=square&height=100&width=100", HttpMethod.GET,
                   delegate(IGraphResult pictureResult)
                   {
                       if (pictureResult.Error != null)
                       {
                       }
                       else if (ImgAvatar != null)
                           ImgAvatar.sprite = Sprite.Create(pictureResult.Texture, new Rect(0, 0, 100, 100), new UnityEngine.Vector2());
                   });

        }
    }
    private List<string> lstUserIds = new List<string>();
    public void QueryTopScores()
    {
        // The backdrop image, hidden in Start, becomes visible while the score screen is open.
        if (BehindImage != null)
        {
            BehindImage.enabled = true;
        }
        ind = 0;
        string urlForInsert = "http://galralin.com/EggJump/test.php";
        // The request is also kept in the www field; BindTopScoresList waits for it.
        www = new WWW(urlForInsert);
        StartCoroutine(BindTopScoresList(www));
    }

    public void QueryScore()
    {
        // Plays the click sound and opens the score canvas; the Facebook list is queried only when
        // logged in, while the server list is always queried.
        source.PlayOneShot(shootSound);
        TopAndFbCanvas.SetActive(true);
        ind = 0;
        if (FB.IsLoggedIn) {
            QueryFacebookScores();
        }
        QueryTopScores();
    }



    /// <summary>
    /// Raises the local high score to any larger Facebook score, e.g. a local 12 and a Facebook 20
    /// store 20, then sends the resulting high score to the server's update endpoint.
    /// </summary>
    public void CurrentFacebookScore(IGraphResult result)
    {

        if (!FB.IsLoggedIn) {
            return;
        }
        var scoresList = Util.DeserializeScores(result.RawResult);

        foreach (object score in scoresList)
        {

            var entry = (Dictionary<string, object>)score;
            string FacebookScore = entry["score"].ToString();
            if (Convert.ToInt32(FacebookScore) > PlayerPrefs.GetInt("HighScore"))
            {
                PlayerPrefs.SetInt("HighScore", Convert.ToInt32(FacebookScore));
                HighScore.text = "High Score : " + PlayerPrefs.GetInt("HighScore");
            }
        }


        
        string urlForInsert = "http://galralin.com/EggJump/UpdateUserRecord.php";
        WWWForm form = new WWWForm();

        form.AddField("Userid", PlayerPrefs.GetString("UserId"));
        form.AddField("UserName", PlayerPrefs.GetString("UserName"));
        form.AddField("Score", PlayerPrefs.GetInt("HighScore").ToString());


        // The WWW request starts when it is constructed; nothing waits for it and its reply is not
        // read.
        WWW www = new WWW(urlForInsert, form);
    }
    public void CrossFriendsPanel()
    {
        TopAndFbCanvas.SetActive(false);
    }


    
    
    IEnumerator WaitForRequest(WWW www)
    {
        yield return www;
        // This is the same "0" rule as WaitForRequestFirstTime, but without an error check, so any
        // other reply takes the update branch, which updates the server before posting to
        // Facebook.
        if (www.text == "0")
        {

            Dictionary<string, string> scoreData = new Dictionary<string, string>();
            scoreData["score"] = PlayerPrefs.GetInt("HighScore").ToString();
            FB.API("/me/scores", HttpMethod.POST, delegate(IGraphResult result)
            {
            }, scoreData);
            string urlInsert = "http://galralin.com/EggJump/InsertRecords.php";
            WWWForm formInsert = new WWWForm();
            formInsert.AddField("Userid", PlayerPrefs.GetString("UserId"));
            formInsert.AddField("UserName", PlayerPrefs.GetString("UserName"));
            formInsert.AddField("Score", PlayerPrefs.GetInt("HighScore"));

            WWW www1 = new WWW(urlInsert, formInsert);
            yield return www1;
        }
        else
        {
            string urlInsert = "http://galralin.com/EggJump/UpdateUserRecord.php";
            WWWForm formInsert = new WWWForm();
            formInsert.AddField("Userid", PlayerPrefs.GetString("UserId"));
            formInsert.AddField("UserName", PlayerPrefs.GetString("UserName"));
            formInsert.AddField("Score", PlayerPrefs.GetInt("HighScore"));

            WWW www1 = new WWW(urlInsert, formInsert);
            yield return www1;

            Dictionary<string, string> scoreData = new Dictionary<string, string>();
            scoreData["score"] = PlayerPrefs.GetInt("HighScore").ToString();
            FB.API("/me/scores", HttpMethod.POST, delegate(IGraphResult result)
            {
            }, scoreData);
        }
    }


    
	/// <summary>
	/// Disable.FacebookPanelDisable calls this; it is also called from Start.
	/// </summary>
	public void HideTopScorePanel()
    {
        ScoreView1.SetActive(false);
        ScoreView.SetActive(true);
    }

    /// <summary>
    /// Disable.TopScoreDisable calls this, making ScoreView1 the visible view.
    /// </summary>
    public void HideFacebookPanel()
    {
        ScoreView.SetActive(false);
        ScoreView1.SetActive(true);
    }


    public void Play()
    {
        
        // Loading the scene by name destroys this menu object, which triggers OnDestroy.
        Application.LoadLevel("EggsGame");
    }

    public void Rate()
    {
        Application.OpenURL("market://details?id=com.FenneNia.Eggs");
    }

    public void Help()
    {
        MenuPanel.SetActive(false);
        // Loads the "Help" prefab from a Resources folder and keeps a reference to the instance;
        // the menu panel stays hidden.
        goHelpScreen = Instantiate(Resources.Load("Help")) as GameObject;


    }

    public void Yes()
    {
        source.PlayOneShot(shootSound);
        Application.Quit();
    }
    public void No()
    {
        TapToStart.SetActive(true);
        source.PlayOneShot(shootSound);
        // Slides the quit prompt back to x -8 and restores the tap-to-start object; Exit slides it
        // to x 0. Both tweens are named "SideWays" and call PauseTween on QuitConfirmation when
        // they finish.
        iTween.MoveTo(QuitConfirmation, iTween.Hash(
        "x", -8f,
        "speed", 25,
        "name", "SideWays",
        "easetype", iTween.EaseType.easeOutBack,
        "oncomplete", "PauseTween",
        "oncompletetarget", QuitConfirmation

        ));
    }

	public void Exit()
	{
        TapToStart.SetActive(false);
		source.PlayOneShot(shootSound);
		iTween.MoveTo(QuitConfirmation, iTween.Hash(
			"x", 0,
			"speed", 25,
			"name", "SideWays",
			"easetype", iTween.EaseType.easeOutBack,
			"oncomplete", "PauseTween",
			"oncompletetarget", QuitConfirmation

		));
	}


    /// <summary>
    /// ScoreEntry is the row prefab for Facebook scores, and ScoreEntryTopPanel is the row prefab
    /// for the server list.
    /// </summary>
    public GameObject ScoreEntry;
    public GameObject ScoreEntryTopPanel;
    public Canvas MainCanvas;
    public GameObject ScoreView;
    public GameObject ScoreView1;
    public GameObject ConnectToFacebook;
    public GameObject LoadingTopScore;
    public GameObject LoadingFacebook;
    public GameObject CrossButton;
    public GameObject TopScoresButton;
    public GameObject FacebookScoreButton;
    private WWW www;
    private int ind;

    public Image BehindImage;



    private BannerView bannerView;
    private AdRequest request;
    public GameObject TopAndFbCanvas;
    public GameObject QuitConfirmation;

    public GameObject TapToStart;
}
