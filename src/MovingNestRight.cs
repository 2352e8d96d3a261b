/*
 * Moves a nest back and forth between two x bounds, starting rightward, and each frame reads the
 * last panel's GetYValue. At 0 the nest slides sideways; at 0.060 it drops with the panels. It is
 * destroyed once below y -5.
 */
using UnityEngine;

public class MovingNestRight : MonoBehaviour {

	float value;
	float YValue;
	GameObject goEgg;
	Animator animEgg;
	public bool IsSlow;
	public bool IsFast;
	public bool IsSmallDistance;
	public bool IsCenterSmallDistance;
	public bool IsRightSmallDistance;
	public bool IsLeftSmallDistance;
	float EndPointXPositive;
	float EndPointXNegative;

	/// <summary>
	/// IsSlow is checked before IsFast, so it wins if both are set. IsSmallDistance and
	/// IsLeftSmallDistance give the same bounds, 0 and -2.2.
	/// </summary>
	void Start () {
		if (IsSlow) {
			value = 0.010f;
		} else if (IsFast) {
			value = 0.035f;
		} else {
			value = 0.020f;
		}
		if (IsSmallDistance) {
			EndPointXPositive = 0.0f;
			EndPointXNegative = -2.2f;
		} else if (IsRightSmallDistance) {
			EndPointXPositive = 2.2f;
			EndPointXNegative = 0.0f;
		} else if (IsLeftSmallDistance) {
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
		if (GameObject.Find ("IsLastPanel") != null) {
			GetYValue getYValue = GameObject.FindGameObjectWithTag ("IsLastPanel").GetComponent<GetYValue> ();
			YValue = getYValue.YValue;
			goEgg = GameObject.FindGameObjectWithTag ("Egg");
			animEgg = goEgg.GetComponent<Animator> ();
			// Direction flips only while YValue is 0. For example, at default speed and x 2.2 the
			// step turns to -0.020.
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

		// Steps are per frame, not scaled by time. For a YValue other than exactly 0 or 0.060, the
		// nest does not move.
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
