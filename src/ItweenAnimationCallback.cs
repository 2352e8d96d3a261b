/*
 * Turns AllGameObjects on when AnimationCompleteCallBack is invoked, for example as an iTween
 * oncomplete message.
 */
using UnityEngine;

public class ItweenAnimationCallback : MonoBehaviour {

	public GameObject AllGameObjects;
	void Start () {
	}

	void Update () {
	}

	public void AnimationCompleteCallBack()
	{
		AllGameObjects.SetActive (true);			
	}
}
