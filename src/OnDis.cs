/*
 * Reactivates the first child whenever this object is disabled.
 */
using UnityEngine;

public class OnDis : MonoBehaviour {
	void OnDisable() {
		transform.GetChild (0).gameObject.SetActive (true);
	}
}
