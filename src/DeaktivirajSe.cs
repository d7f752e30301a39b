/*
 * Every time the object is enabled, it turns itself off after VremeTrajanja seconds (0 to 3 in the
 * Inspector).
 */
using UnityEngine;
using System.Collections;

public class DeaktivirajSe : MonoBehaviour {

	[Range (0f,3f)]
	public float VremeTrajanja = 1f;

	void OnEnable()
	{
		StartCoroutine ("Deaktiviraj");
	}

	IEnumerator Deaktiviraj()
	{
		yield return new WaitForSeconds (VremeTrajanja);
		gameObject.SetActive (false);
	}
}
