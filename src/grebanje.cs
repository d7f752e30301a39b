/*
 * On enable, reveals Grebovi 0 to 3 one at a time: the first after 0.8 s, then one every 0.2 s.
 * Disabling stops the sequence and hides every entry, so each enable starts with none visible.
 */
using UnityEngine;
using System.Collections;

public class grebanje : MonoBehaviour {


	public GameObject[] Grebovi;
	void OnEnable()
	{

		// Started by name so that StopCoroutine with the same string in OnDisable can stop it.
		StartCoroutine("Greb");
	}

	void OnDisable()
	{
		StopCoroutine("Greb");
		for(int i=0; i<Grebovi.Length; i++)
		{
			Grebovi [i].SetActive (false);
		}
	}

	IEnumerator Greb()
	{

		yield return new WaitForSeconds (0.8f);

		Grebovi [0].SetActive (true);
		
		yield return new WaitForSeconds (0.2f);

		Grebovi [1].SetActive (true);
		
		yield return new WaitForSeconds (0.2f);

		Grebovi [2].SetActive (true);
		
		yield return new WaitForSeconds (0.2f);

		Grebovi [3].SetActive (true);

	}


}
