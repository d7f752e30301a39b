/*
 * On any trigger entry, tells the object named Kontrola that the player died.
 */
using UnityEngine;

public class KillZone : MonoBehaviour {

	void OnTriggerEnter (Collider other) {
		Debug.Log ("Poginuo");
		GameObject.Find ("Kontrola").SendMessage ("Poginuo");
	
	}

}
