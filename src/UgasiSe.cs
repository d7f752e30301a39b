/*
 * Each time it is enabled, the object turns itself off after 0.55 seconds.
 */
using UnityEngine;
using System.Collections;

public class UgasiSe : MonoBehaviour {

	void OnEnable()
	{
		StartCoroutine ("Ugasi");
	}

	IEnumerator Ugasi()
	{
		yield return new WaitForSeconds (0.55f);
		gameObject.SetActive (false);
	}

}
