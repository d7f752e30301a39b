/*
 * Reports each trigger entry to Kontrola's ProsaoKroz with this platform, and deactivates the
 * platform once it goes off-screen below the camera.
 */
using UnityEngine;

public class TriggerPlatforma : MonoBehaviour {
	
	
	//za prolaz kroz platofmre
	void OnTriggerEnter(Collider other) {
		Debug.Log ("Skok");
		GameObject.Find ("Kontrola").SendMessage ("ProsaoKroz", gameObject);
		
	}

	void PostaoNevidljiv(){
		if (Camera.main.transform.position.y > transform.position.y) {
			gameObject.SetActive(false);		
		}
	}
}
