/*
 * Play hides the menu canvas, then a coroutine waits two seconds and loads the EggsGame scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoadingEggScript : MonoBehaviour {

	public GameObject loadingPanelEgg;
	public Canvas MenuPanel;
	Animator animEgg;
	Animator animBg;
	GoogleMobileAdsDemoScript objAds;

	void Start () {
		// WaitForSeconds uses scaled time, so a timeScale of 0 would stall Wait.
		Time.timeScale = 1f;
	}

	void Update () {		
	}

	IEnumerator Wait () {
		yield return new WaitForSeconds (2.0f);
		Application.LoadLevel ("EggsGame");
	}

	public void Play () {
		MenuPanel.enabled = false;
		StartCoroutine (Wait ());
	}
}
