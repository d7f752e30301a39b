/*
 * On a trigger entry it sends PovecajBroj to the Kontrola object once, then ignores entries for
 * 1.5 seconds until Cekaj sets moze again.
 */
using UnityEngine;
using System.Collections;

public class CollTrigger : MonoBehaviour 
{
	bool moze=true;

	void OnTriggerEnter(Collider col)
	{
		if(moze)
		{
			moze=false;
			Debug.Log("PROSAO JE: "+col.name);
			GameObject.Find("Kontrola").SendMessage("PovecajBroj");
			StartCoroutine("Cekaj");
		}
	
	}

	IEnumerator Cekaj()
	{
		yield return new WaitForSeconds (1.5f);
		moze = true;
	}

}
