/*
 * On any trigger entry, sends DodajVreme to KontrolaSkoka and plays the sat animation.
 */
using UnityEngine;

public class SatKolizija : MonoBehaviour
{
	void OnTriggerEnter(Collider col)
	{
		GameObject.Find("KontrolaSkoka").SendMessage("DodajVreme");
		GetComponent<Animation>().Play("sat");
	}
}
