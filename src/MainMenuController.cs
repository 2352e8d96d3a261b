/*
 * Runs the menu and the tap that starts or resumes a round. Start picks a random background,
 * animates the tap prompt and slides the menu in. Update shows the Facebook button only while
 * logged out. While the game objects are inactive or Utils.Pause is set, Update treats a new touch
 * as start or resume. Starting a round resets EggController and InstantiateNestPanels and slides
 * the menu out, naming AnimationCompleteCallBack as the move's completion message.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MainMenuController : MonoBehaviour {

	public GameObject MainMenuCanvas;
	public GameObject AllGameObjects;
	public GameObject TapToStart;
	public GameObject[] Backgrounds;
	public GameObject[] goNest;
	int nestIndex;
	int indexOffset;
	int selectedPage;
	public Text HighScore;
	public GameObject Restart;
	public GameObject GameOverScore;
	public GameObject GameOver;
	public GameObject[] RemainingEggs;
	public GameObject TopAndFbCanvas;
	public GameObject ConnectToFacebook;
	AudioSource source;
	public AudioClip shootSound;
	bool IsInstantiated = true;

	void Start () {
		source = GetComponent<AudioSource> ();
		// Flag 1 lets the first round of this session spawn the RemainingEggs prefabs; Update then
		// sets it to 2, so later rounds skip them.
		PlayerPrefs.SetInt ("PrefesForInstantiateRemEggs", 1);
		PlayerPrefs.Save ();
		Restart.SetActive (false);
		Restart.GetComponent<Button> ().enabled = false;
		HighScore.text = "High Score : " + PlayerPrefs.GetInt ("HighScore");
		// The int Random.Range excludes 7, so indices 0 to 6 are drawn and Backgrounds needs at
		// least seven entries.
		int backgroundindex = Random.Range (0, 7);
		Instantiate (Backgrounds [backgroundindex]);
		StartCoroutine (TapTextAnimation ());	
		iTween.MoveTo (TapToStart, iTween.Hash ("x", 0, "speed", 10, "name", "SideWays", "easetype", iTween.EaseType.easeOutBack, "oncomplete", "PauseTween", "oncompletetarget", TapToStart));
		iTween.MoveTo (MainMenuCanvas, iTween.Hash ("x", 0, "speed", 10, "name", "SideWays", "easetype", iTween.EaseType.easeOutBack, "oncomplete", "PauseTween", "oncompletetarget", MainMenuCanvas));
	}

	void Update()
	{		
		if (Facebook.Unity.FB.IsLoggedIn) {
			ConnectToFacebook.GetComponent<Image> ().enabled = false;
			ConnectToFacebook.GetComponent<Button> ().enabled = false;
		} else {
			ConnectToFacebook.GetComponent<Image> ().enabled = true;
			ConnectToFacebook.GetComponent<Button> ().enabled = true;
		}
		// Looked up every frame, so an object tagged Egg with an EggController must exist while
		// the menu runs.
		EggController eggController = GameObject.FindGameObjectWithTag ("Egg").GetComponent<EggController> ();
		if (!AllGameObjects.activeInHierarchy || Utils.Pause) {
			if (Input.touchCount > 0) {
				// Only the start of the first touch counts, and not while TopAndFbCanvas is shown.
				if (Input.GetTouch (0).phase == TouchPhase.Began && !TopAndFbCanvas.activeInHierarchy) {
					
					GameObject goButton = GameObject.FindWithTag ("PauseButton");
					if (goButton != null) {
						Button buttonComp = goButton.GetComponent<Button> ();
						buttonComp.interactable = true;
					}
						
					// A tap while not paused begins a new round: index 0, 12 eggs, score 0, and
					// the nest spawner back at prefab 0 with its latch armed. A tap while paused
					// only clears the pause.
					if (!Utils.Pause) {
						eggController.CurrentIndex = 0;
						eggController.flag = false;
						eggController.IsAlreadyInvoke =false;	
						eggController.EggsCount = 12;
						eggController.ScoreCount = 0;
						InstantiateNestPanels instantiateNestPanels = GameObject.FindGameObjectWithTag ("NestPanelManager").GetComponent<InstantiateNestPanels> ();
						instantiateNestPanels.i = 0;
						instantiateNestPanels.IsInstantiated = true;
					} else {
						Utils.Pause = false;
					}

					EventSystem eventSysRef = EventSystem.current;
					if (eventSysRef == null)
					return;

					GameObject selectedObj = eventSysRef.currentSelectedGameObject;
					// No selected UI object means the tap hit empty screen, so the round starts. A
					// tap that selected a UI object sets Pause again instead, after the reset
					// above.
					if (selectedObj == null) {	
						StartCoroutine (IsContinueAfterSomeSeconds ());
						GameOverScore.SetActive (false);
						GameOver.SetActive (false);
						iTween.MoveTo (MainMenuCanvas, iTween.Hash ("x", 5.20f, "speed", 15, "name", "SideWays", "easetype", iTween.EaseType.easeOutBack, "oncomplete", "AnimationCompleteCallBack", "oncompletetarget", MainMenuCanvas));
						iTween.MoveTo (TapToStart, iTween.Hash ("x", -6.36, "speed", 15, "name", "SideWays", "easetype", iTween.EaseType.easeOutBack, "oncompletetarget", TapToStart));
						if (PlayerPrefs.GetInt ("PrefesForInstantiateRemEggs") == 1) {
							for (int i = 0; i < RemainingEggs.Length; i++) {
								Instantiate (RemainingEggs [i]);
							}
							PlayerPrefs.SetInt ("PrefesForInstantiateRemEggs", 2);
							PlayerPrefs.Save ();
						}
						eggController.transform.position = new Vector2 (0.0f, -2.6f);
					} else {	
						Utils.Pause = true;
					}	
				}
			}		
		}
	}

	IEnumerator TapTextAnimation () {	
		// Loops for the object's lifetime. Every 1.5 s the prompt punches 90 degrees about z, then
		// punches its scale half a second later.
		while (true) {
			yield return new WaitForSeconds (1.0f);
			iTween.PunchRotation (TapToStart, new Vector3 (0, 0, 90), 0.50f);
			yield return new WaitForSeconds (0.50f);
			iTween.PunchScale (TapToStart, new Vector3 (1.20f, 1.20f, 1.20f), 0.50f);
		}	
	}

	IEnumerator WaitForSomeSeconds () {
		yield return new WaitForSeconds (0.10f);
		AllGameObjects.SetActive (true);
	}

	IEnumerator IsContinueAfterSomeSeconds () {
		// Raises IsContinue 0.6 s after the tap, once the menu has begun sliding away.
		yield return new WaitForSeconds(0.60f);
		Utils.IsContinue = true;
	}
}
