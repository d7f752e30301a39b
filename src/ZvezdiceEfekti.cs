/*
 * Each time the object is enabled, the particle limit is set to 100. After 0.6 seconds, Update
 * lowers it by 3 per frame and turns the object off once the limit is not above 0, which takes
 * about 34 frames. OnDisable clears the flag for the next enable.
 */
using UnityEngine;
using System.Collections;

public class ZvezdiceEfekti : MonoBehaviour {

	bool smanji;

	void OnEnable () 
	{
		GetComponent<ParticleSystem>().maxParticles = 100;
		StartCoroutine ("SmanjiPartikle");
	}

	void OnDisable()
	{
		smanji = false;
	}

	IEnumerator SmanjiPartikle()
	{
		yield return new WaitForSeconds (0.6f);
		smanji = true;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(smanji)
		{
			if(GetComponent<ParticleSystem>().maxParticles > 0)
				GetComponent<ParticleSystem>().maxParticles = GetComponent<ParticleSystem>().maxParticles - 3;
			else
				gameObject.SetActive (false);
		}
	}
}
