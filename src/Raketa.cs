/*
 * On trigger entry, tells Kontrola to start the rocket and hides this pickup.
 */
using UnityEngine;

public class Raketa : MonoBehaviour {
	void OnTriggerEnter(Collider other) {
		Debug.Log ("Poginuo");
		GameObject.Find ("Kontrola").SendMessage ("Raketa");
		gameObject.SetActive (false);
	}
}
