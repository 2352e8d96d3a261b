using UnityEngine;

public class GetYValue : MonoBehaviour {

	public float YValue;

	/// <summary>
	/// 0.060 while the egg rests in a nest above the height a round starts it at, so the nests
	/// scroll down until that nest reaches the bottom; 0 otherwise. The callers compare exactly.
	/// </summary>
	void Update () {
		GameObject goEgg = GameObject.FindGameObjectWithTag ("Egg");
		EggController eggController = goEgg.GetComponent<EggController> ();
		if (eggController.IsJump && goEgg.transform.position.y > -2.6f) {
			YValue = 0.060f;
		} else {
			YValue = 0.0f;
		}
	}
}
