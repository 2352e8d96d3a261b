using UnityEngine;
using UnityEngine.UI;

public class PauseMenu : MonoBehaviour {

	public GameObject AllGameObjects;
	public GameObject GameOver;
	public GameObject GameOverScore;
	public GameObject Restart;
	public GameObject MainMenuCanvas;
	public GameObject TapToStart;

	/// <summary>
	/// Ends the round: the gameplay objects hide and the menu comes back, so the next tap starts a
	/// new round through MainMenuController.
	/// </summary>
	public void PauseGameOver () {
		AllGameObjects.SetActive (false);
		GameOver.SetActive (true);
		GameOverScore.SetActive (true);
		Restart.SetActive (true);
		Restart.GetComponent<Button> ().enabled = true;
		Utils.IsContinue = false;
		iTween.MoveTo (TapToStart, iTween.Hash ("x", 0, "speed", 10, "name", "SideWays", "easetype", iTween.EaseType.easeOutBack, "oncomplete", "PauseTween", "oncompletetarget", TapToStart));
		iTween.MoveTo (MainMenuCanvas, iTween.Hash ("x", 0, "speed", 10, "name", "SideWays", "easetype", iTween.EaseType.easeOutBack, "oncomplete", "PauseTween", "oncompletetarget", MainMenuCanvas));
	}
}
