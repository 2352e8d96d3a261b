/*
 * Drives a jumping egg that rests on a nest until a tap or the F key launches it upward, then
 * counts as landed when it enters a trigger. Update snaps the egg onto its current nest, switches
 * the colliders named "2" and "3" so the egg can rise through them, and handles falls below -3.5
 * by spending one of the remaining eggs or ending the game. OnTriggerEnter2D scores each landing,
 * with a +5 bonus inside 3 seconds, and stores new high scores locally, on Facebook when logged
 * in, and on a score server through WaitForRequest. The flag and IsJump fields carry the state
 * between the two: flag is true while the egg is in flight.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Assets;
using Facebook.Unity;
using GoogleMobileAds.Api;
using System.Collections.Generic;
using UnityEngine.Advertisements;


public class EggController : MonoBehaviour
{
	/// <summary>
	/// While true, Update pins the egg onto the nest in go, or onto Nest1 before the first landing,
	/// instead of letting physics move it.
	/// </summary>
	public bool IsJump = true;
	private Rigidbody2D eggRigidBody;
	/// <summary>
	/// Nest the egg last landed on, found by the trigger collider's name; null until the first
	/// landing.
	/// </summary>
	private GameObject go;
	private float AnimationTimer = 5f;
	public int CurrentIndex;
	GameObject goFirstNest;
	CircleCollider2D EggCollider2D;
	BoxCollider2D collider2;
	BoxCollider2D collider3;
	GameObject goCollider2;
	GameObject goCollider3;
	/// <summary>
	/// Eggs left; each frame spent below -3.5 removes one and destroys one RemainingEggs1 icon.
	/// </summary>
	public int EggsCount;
	GameObject EggCollider;
	Rigidbody2D eggRigidBody1;
	public string str;
	int i;
	/// <summary>
	/// IsAlreadyShowed stays true until the Unity Ads video has been shown once.
	/// </summary>
	bool IsAlreadyDone = true, IsAlreadyDone1 = true, IsAlreadyShowed = true;
	/// <summary>
	/// True from a jump until the next landing or fall; it blocks further jumps and makes Update
	/// ease the rotation instead of setting it.
	/// </summary>
	public bool flag;
	public Text Score;
	public bool IsAlreadyInvoke;
	public int ScoreCount;
	/// <summary>
	/// Seconds since the last landing, counted only while an IsLastPanel object exists; under 3 at
	/// landing earns the bonus.
	/// </summary>
	float timeLeft;
	float YValue;
	public AudioClip EggJumpSound, EggPotSound;
	AudioSource source;
	private InterstitialAd interstitial;
	private AdRequest request;
	bool AdShow, IsInterstitial;
	AdmobAds objAds;
	public GameObject ScoreContainer,goHighScore;
	public GameObject[] Backgrounds;
	public GameObject NewHighScoreGO,PlusFive;
	bool IsHighScoreAnimDone;
	public GameObject GameOverScore;
	public GameObject AllGameObjects;
	GameObject goFryEgg;
	Animator goFryEggAnim;
	public AudioClip shootSound;
	void Awake()
	{
		source = GetComponent<AudioSource>();
	}

	/// <summary>
	/// Follows the record lookup started in OnTriggerEnter2D: when the reply text isn't "0" it
	/// posts user id, name and ScoreCount to the update endpoint, then posts the score to Facebook
	/// whatever the reply was.
	/// </summary>
	IEnumerator WaitForRequest(WWW www)
	{
		yield return www;
		if (www.text != "0")
		{
			string urlInsert = "http://scores.example/EggJump/UpdateUserRecord.php";
			WWWForm form1 = new WWWForm();
			// CREATE SELECT FORM
			form1.AddField("Userid", PlayerPrefs.GetString("UserId"));
			form1.AddField("UserName", PlayerPrefs.GetString("UserName"));
			form1.AddField("Score", ScoreCount);
			WWW result = new WWW(urlInsert, form1);
			yield return result;
		
		}

		var scoreData = new Dictionary<string, string>();
		scoreData ["score"] = ScoreCount.ToString();

		FB.API("/me/scores", HttpMethod.POST, delegate (IGraphResult result)
			{
			}, scoreData);	
	}



	// Use this for initialization
	void Start()
	{
		Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");

		PlayerPrefs.SetInt("CurrentScene", 1);
		PlayerPrefs.Save();
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		IsAlreadyInvoke = false;
		AdmobAds.Instance.ShowBanner();
		Score.text = ScoreCount.ToString();
		// Twelve eggs per run; CurrentIndex counts landings from zero.
		EggsCount = 12;
		CurrentIndex = 0;
	}
	void Update()
	{
		// Scores under 10 get a leading zero, e.g. 7 shows as "07" and 12 as "12".
		Score.text = ScoreCount < 10 ? "0" + ScoreCount : ScoreCount.ToString();
		if (GameObject.FindGameObjectWithTag("IsLastPanel"))
		{
			GetYValue getYValue = GameObject.FindGameObjectWithTag("IsLastPanel").GetComponent<GetYValue>();
			YValue = getYValue.YValue;
			if (YValue != 0.06f)
				timeLeft += Time.deltaTime;
		}
		eggRigidBody = this.gameObject.GetComponent<Rigidbody2D>();



		// In flight the angle moves a Time.deltaTime*5 share of the way toward (0,0,360) each
		// frame; on a nest it is set at once.
		if (flag)
		{
			Vector3 to = new Vector3(0, 0, 360);
			this.gameObject.transform.eulerAngles = Vector3.Lerp(this.gameObject.transform.rotation.eulerAngles, to, Time.deltaTime * 5);
		}
		else
		{
			this.gameObject.transform.eulerAngles = new Vector3(0,0,360);
		}
		//Moves For Last Nest

		if (go != null && IsJump)
		{
			// Sits 0.3 units above the landed nest; before any landing, 0.4 units above Nest1.
			this.gameObject.transform.position = new Vector2(go.transform.position.x, go.transform.position.y + 0.3f);
		}
		else if (IsJump)
		{
			goFirstNest = GameObject.Find("Nest1");
			if (goFirstNest != null)
			{
				this.gameObject.transform.position = (Vector2)goFirstNest.transform.position + (Vector2.up * 0.4f);
			}
		}

		goCollider2 = GameObject.Find("2");
		goCollider3 = GameObject.Find("3");
		if (goCollider2 != null)
		{
			collider2 = goCollider2.gameObject.GetComponent<BoxCollider2D>();
		}
		if (goCollider3 != null)
		{
			collider3 = goCollider3.gameObject.GetComponent<BoxCollider2D>();
		}

		if (goCollider2 != null)
		{
			// The collider stays off while the egg is less than 0.8 units above its object, so the
			// egg rises through it, and turns on once the egg is higher so it can land.
			if (this.gameObject.transform.position.y < goCollider2.transform.position.y + 0.8f)
			{
				collider2.enabled = false;
			}
			else
			{
				collider2.enabled = true;
			}
		}
		if (goCollider3 != null)
		{
			if (this.gameObject.transform.position.y < goCollider3.transform.position.y + 0.8f)
			{
				collider3.enabled = false;
			}
			else
			{
				collider3.enabled = true;
			}
		}

		//End
		if (!Utils.Pause)
		{
			// A jump also needs YValue 0 and no selected UI element, so tapping a button doesn't
			// launch the egg; a missing EventSystem ends the whole Update early.
			if (Input.GetKeyDown("f") && !flag && Utils.IsContinue && YValue == 0)
			{
				if (EventSystem.current == null)
					return;
				GameObject currentSelectedGameObject = EventSystem.current.currentSelectedGameObject;
				if (currentSelectedGameObject == null)
				{
					source.PlayOneShot(EggJumpSound);
					eggRigidBody.isKinematic = false;
					// The body must be dynamic for the 12.5 upward impulse to move it; IsJump
					// false stops the snap to the nest.
					eggRigidBody.AddForce(new Vector2(0f, 12.5F), ForceMode2D.Impulse);
					IsJump = false;
					flag = true;
				}
			}
		}
		if (!Utils.Pause)
		{
			// After the first began touch sets flag, later touches in the same frame are ignored.
			foreach (Touch touch in Input.touches)
			{
				if (touch.phase == TouchPhase.Began && !flag && Utils.IsContinue && YValue == 0)
				{
					if (EventSystem.current == null)
						return;
					GameObject currentSelectedGameObject = EventSystem.current.currentSelectedGameObject;
					if (currentSelectedGameObject == null)
					{
						source.PlayOneShot(EggJumpSound);
						eggRigidBody.isKinematic = false;
						eggRigidBody.AddForce(new Vector2(0f, 12.5F), ForceMode2D.Impulse);
						IsJump = false;
						flag = true;
					}
				}
			}

			if (this.gameObject.transform.position.y < -3.5f && AllGameObjects.activeInHierarchy)
			{
				// With one egg or none left, the game ends once: the body freezes, the pause menu
				// shows game over with the score, and an interstitial follows.
				if (!IsAlreadyInvoke && EggsCount <= 1)
				{
					IsJump = false;
					IsAlreadyInvoke = true;
					eggRigidBody.isKinematic = true;

					if (GameObject.Find("PauseMenuPanel") != null)
					{
						GameOverScore.GetComponent<Text>().text = "Score : "+ScoreCount.ToString();
						PauseMenu p = GameObject.Find("PauseMenuPanel").GetComponent<PauseMenu>();
						p.PauseGameOver();
						this.gameObject.transform.position=new Vector2(0,-5.4f);
					}
					AdmobAds.Instance.ShowInterstitial();

				}
				else if (EggsCount >= 1 && !IsAlreadyInvoke)
				{
					// Otherwise the egg returns to snap mode, so the next Update puts it back on
					// its nest.
					IsJump = true;
					flag = false;
					eggRigidBody.isKinematic = true;
				}
				if (EggsCount > 0)
				{
					// E.g. a fall with 12 eggs drops the count to 11 and destroys icon 11; falling
					// from 7 to 6 shows the video the one time.
					EggsCount--;
					GameObject[] g = GameObject.FindGameObjectsWithTag("RemainingEggs1");
					if (g.Length > 0)
					{
						Destroy(g[EggsCount]);
					}
						if (EggsCount < 7 && IsAlreadyShowed)
						{
							var options = new ShowOptions();
							Advertisement.Show(string.Empty, options);
							IsAlreadyShowed = false;
						}
				}
				if (AllGameObjects.activeInHierarchy)
				{
					// Earlier fried-egg effects are removed first, so only one FryEgg prefab,
					// spawned at the egg's position, plays at a time.
					GameObject[] FryEgg = GameObject.FindGameObjectsWithTag("FryEgg");
					if (FryEgg.Length > 0)
					{
						foreach (GameObject t in FryEgg)
						{
							Destroy(t);
						}
					}
					source.PlayOneShot(shootSound);
					goFryEgg = Instantiate(Resources.Load("FryEgg")) as GameObject;
					goFryEgg.transform.position = this.gameObject.transform.position;
					goFryEggAnim=goFryEgg.GetComponent<Animator>();
					goFryEggAnim.Play("FryEggAnimation");
				}
			}
		}
	}
	/// <summary>
	/// Slides the banner to y 0, holds 1.5 seconds and slides it back to -7.15; both tweens share
	/// the name "SideWays".
	/// </summary>
	IEnumerator NewHighScore()
	{
		iTween.MoveTo(NewHighScoreGO, iTween.Hash("y", 0, "speed", 10, "name", "SideWays", "easetype", iTween.EaseType.easeOutBack));
		yield return new WaitForSeconds(1.5f);
		iTween.MoveTo(NewHighScoreGO, iTween.Hash("y", -7.15, "speed", 10, "name", "SideWays", "easetype", iTween.EaseType.easeOutBack));
	}
	IEnumerator PlusFiveAnim()
	{
		iTween.MoveTo(PlusFive, iTween.Hash("y", 1, "speed", 20, "name", "SideWays", "easetype", iTween.EaseType.easeOutBack));
		yield return new WaitForSeconds(0.5f);
		iTween.MoveTo(PlusFive, iTween.Hash("y", -7.15, "speed", 20, "name", "SideWays", "easetype", iTween.EaseType.easeOutBack));
	}
	/// <summary>
	/// Any trigger entered counts as a nest landing; the nest is looked up by the collider's name,
	/// kept in go and deactivated.
	/// </summary>
	void OnTriggerEnter2D(Collider2D coll)
	{
		source.PlayOneShot(EggPotSound);

		// E.g. landing 2.1 seconds after the last landing adds 5; after 3.4 seconds it adds 1.
		if (timeLeft < 3f)
		{
			StartCoroutine(PlusFiveAnim());
			ScoreCount += 5;
			if (ScoreCount < 10)
			{
				Score.text = "0" + ScoreCount.ToString();

			}
			else
			{
				Score.text = ScoreCount.ToString();
			}
				
		
		}
		else
		{
			ScoreCount += 1;
			if (ScoreCount < 10)
			{
				Score.text = "0" + ScoreCount.ToString();

			}
			else
			{
				Score.text = ScoreCount.ToString();
			}
		}
		int GetCurrentHighScore = PlayerPrefs.GetInt("HighScore");
		
		// Once passed, every later landing in the run passes the stored value again and resubmits,
		// but the banner plays only once per run.
		if (ScoreCount > GetCurrentHighScore)
		{
			if (!IsHighScoreAnimDone)
			{
				StartCoroutine(NewHighScore());
				IsHighScoreAnimDone = true;
			}

			if (FB.IsLoggedIn)
			{
				var scoreData = new Dictionary<string, string>();
				scoreData ["score"] = ScoreCount.ToString();

				FB.API("/me/scores", HttpMethod.POST, delegate (IGraphResult result)
					{
					}, scoreData);	
			}

		
				// The server lookup runs only when a UserId is stored.
				if (PlayerPrefs.GetString("UserId") != string.Empty) {
					
				string url = "http://scores.example/EggJump/GetRecordByUserId.php";
						WWWForm form = new WWWForm();
						// CREATE SELECT FORM
						form.AddField("Userid", PlayerPrefs.GetString("UserId"));
						WWW www = new WWW(url, form);
						StartCoroutine(WaitForRequest(www));
				}
			PlayerPrefs.SetInt("HighScore", ScoreCount);
		}
		// Resets the bonus timer and freezes the egg back into snap mode on the landed nest.
		timeLeft = 0;
		go = GameObject.Find(coll.name);
		go.SetActive(false);
		eggRigidBody.isKinematic = true;
		IsJump = true;
		flag = false;
		

		CurrentIndex++;
	}
}
