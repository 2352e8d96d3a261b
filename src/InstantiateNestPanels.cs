/*
 * While AllGameObjects is active, spawns one nest panel prefab each time the egg's CurrentIndex
 * turns even. The IsInstantiated latch re-arms it when CurrentIndex turns odd, and i walks through
 * goNest in order.
 */
using UnityEngine;

public class InstantiateNestPanels : MonoBehaviour {

	public GameObject[] goNest;
	public int i = 0;
	int indexOffset;
	public GameObject AllGameObjects;
	public bool IsInstantiated = true;

	void Start () {	
	}

	void Update () {
		if (AllGameObjects.activeInHierarchy) {
			EggController eggController = GameObject.FindGameObjectWithTag ("Egg").GetComponent<EggController> ();
			eggController.GetComponent<SpriteRenderer> ().sortingOrder = 2;
			if (eggController.CurrentIndex == 0 || eggController.CurrentIndex == 1) {
				indexOffset = 0;
			}
			if ((eggController.CurrentIndex + indexOffset) % 2 == 0) {
				if (IsInstantiated) {
					// At 19, i jumps to a random index from 11 to 18, since the int Random.Range
					// excludes its upper bound.
					if (i == 19) {
						i = Random.Range (11, 19);
					}
					Instantiate (goNest [i]);
					IsInstantiated = false;
					i++;
				} 
			} else {
				IsInstantiated = true;
			}		
		}
	}
}
