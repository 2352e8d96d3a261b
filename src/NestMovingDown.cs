/*
 * Moves a nest along a diagonal between two x bounds set by one of four mode flags, and drops it
 * 0.060 per frame while the last panel's YValue is 0.060. Steps start at 0, so sideways motion
 * begins only once x lies at or past a bound of the active mode. If several flags are set, the
 * later block wins.
 */
using UnityEngine;

public class NestMovingDown : MonoBehaviour {

	float value;
	public float YValue;
	GameObject goEgg;
	Animator animEgg;
	public bool IsSlow;
	public bool IsFast;
	public bool IsSmallDistance;
	public bool IsCenterSmallDistance;
	public bool DownRightFromZero;
	public bool UpLeftFromZero;
	public bool DownLeftFromZero;
	public bool UpRightFromZero;
	float EndPointXPositive;
	float EndPointXNegative ;
	float XValueDown;
	float YValueDown;
	bool AlreadyAnimated;

	void Start () {		
	}

	void Update () {
		// At x -2.2 the nest steps +0.040 in x and -0.009 in y, moving right and down; at 2.2 it
		// reverses, moving left and up.
		if (DownRightFromZero) {
			if (gameObject.transform.position.x <= -2.2f) {
				XValueDown = 0.040f;
				YValueDown = 0.009f;
			} else if (gameObject.transform.position.x >= 2.2f) {
				XValueDown = -0.040f;
				YValueDown = -0.009f;
			}
		}
		if (DownLeftFromZero) {
			if (gameObject.transform.position.x <= -2.2f) {
				YValueDown = -0.020f;
				XValueDown = 0.030f;
			} else if (gameObject.transform.position.x >= 0.0f) {
				XValueDown = -0.030f;
				YValueDown = 0.020f;
			}
		}
		if (UpLeftFromZero) {
			if (gameObject.transform.position.x >= 0.8f) {
				YValueDown = -0.020f;
				XValueDown = -0.030f;
			} else if (gameObject.transform.position.x <= -2.2) {
				XValueDown = 0.030f;
				YValueDown = 0.020f;
			}
		}
		if (UpRightFromZero) {
			if (gameObject.transform.position.x <= -0.8f) {
				XValueDown = 0.030f;
				YValueDown = -0.020f;
			} else if (gameObject.transform.position.x >= 2.2) {
				XValueDown = -0.030f;
				YValueDown = 0.020f;
			}
		}	

		// This lookup has no null guard, so a tagged IsLastPanel object must exist every frame.
		GetYValue getYValue = GameObject.FindGameObjectWithTag ("IsLastPanel").GetComponent<GetYValue> ();
		YValue = getYValue.YValue;
		if (!Utils.Pause) {
			if (YValue == 0.060f) {
				gameObject.transform.position = new Vector2 (gameObject.transform.position.x, gameObject.transform.position.y - 0.060f);
			} else if (YValue == 0.0f) {
				gameObject.transform.position = new Vector2 (gameObject.transform.position.x + XValueDown, gameObject.transform.position.y - YValueDown);
			}
		}
		if (gameObject.transform.position.y <= -5.0f) {
			Destroy (gameObject);
		}
	}
}
