/*
 * Four seconds after the renderer is no longer seen by any camera, the local scale is reset to
 * one.
 */
using UnityEngine;
using System.Collections;

public class DeteSat : MonoBehaviour
{

	void OnBecameInvisible()
	{
		StartCoroutine ("Cekaj");
	}


	IEnumerator Cekaj ()
	{
		yield return new WaitForSeconds (4);
		transform.localScale = new Vector3 (1f,1f,1f);
	}

}
