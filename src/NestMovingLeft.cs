/*
 * Moves a nest back and forth between two x bounds, starting leftward, and follows the last
 * panel's GetYValue. YValue 0 slides it sideways and 0.060 drops it with the panels; below y -5 it
 * is destroyed.
 */
using UnityEngine;

public class NestMovingLeft : MonoBehaviour {

	float value;
	public float YValue;
	GameObject goEgg;
	public bool IsSlow;
	public bool IsFast;
	public bool IsSmallDistance;
	public bool IsCenterSmallDistance;
	float EndPointXPositive;
	float EndPointXNegative;

	/// <summary>
	/// IsSlow takes priority over IsFast; with neither set, the speed is 0.020 per frame.
	/// </summary>
	void Start () {
		if (IsSlow) {
			value = -0.010f;
		} else if (IsFast) {
			value = -0.035f;
		} else {
			value = -0.020f;
		}
		// With positive bound 0 and negative bound -2.2, x at or above 0 steps left and at or
		// below -2.2 steps right. The nest then travels between -2.2 and 0.
		if (IsSmallDistance) {
			EndPointXPositive = 0.0f;
			EndPointXNegative = -2.2f;
		} else if (IsCenterSmallDistance) {
			EndPointXPositive = 1.2f;
			EndPointXNegative = -1.2f;
		} else {
			EndPointXPositive = 2.2f;
			EndPointXNegative = -2.2f;
		} 
	}

	void Update () {	
		// When no IsLastPanel object exists, YValue keeps its previous value and the direction is
		// not rechecked, but movement continues.
		if (GameObject.FindGameObjectWithTag ("IsLastPanel") != null) {
			GetYValue getYValue = GameObject.FindGameObjectWithTag ("IsLastPanel").GetComponent<GetYValue> ();
			YValue = getYValue.YValue;
			goEgg = GameObject.FindGameObjectWithTag ("Egg");
			if (YValue == 0.0f) {
				if (gameObject.transform.position.x >= EndPointXPositive) {
					if (IsSlow) {
						value = -0.010f;
					} else if (IsFast) {
						value = -0.035f;
					} else {
						value = -0.020f;
					}
				} else if (gameObject.transform.position.x <= EndPointXNegative) {
					if (IsSlow) {
						value = 0.010f;
					} else if (IsFast) {
						value = 0.035f;
					} else {
						value = 0.020f;
					}
				}
			}
		}
		// Motion is per frame, not scaled by time. Any YValue besides exactly 0 or 0.060 leaves
		// the nest still.
		if (!Utils.Pause) {
			if (YValue == 0.0f) {
				gameObject.transform.position = new Vector2 (gameObject.transform.position.x + value, gameObject.transform.position.y - YValue);
			} else if (YValue == 0.060f) {
				gameObject.transform.position = new Vector2 (gameObject.transform.position.x, gameObject.transform.position.y - YValue);
			}
		}
		if (gameObject.transform.position.y <= -5.0f) {
			Destroy (gameObject);
		}
	}
}
