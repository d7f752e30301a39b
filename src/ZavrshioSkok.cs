/*
 * Hop forwards KrajJedne by SendMessage to the object named Kontrola.
 */
using UnityEngine;

public class ZavrshioSkok : MonoBehaviour {

	public void Hop(){
		GameObject.Find ("Kontrola").SendMessage ("KrajJedne");
	}

}
