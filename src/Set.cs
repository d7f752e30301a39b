/*
 * Puts this set back under HolderSetovi before calling DodajNaKraj, so it may be the set moved
 * ahead.
 */
using UnityEngine;

public class Set : MonoBehaviour {


	public void Nevidljiv(){
		Debug.Log("PostaoNevidljivCale");
		GameObject pom = GameObject.Find ("HolderSetovi");
		transform.parent = pom.transform;
		pom.SendMessage("DodajNaKraj");
	}
}
