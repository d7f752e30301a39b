/*
 * Swaps between rising and falling visuals as the rigidbody's vertical velocity changes sign,
 * emitting ten particles when a fall turns into a rise; a coroutine shows an effect object for
 * half a second.
 */
using UnityEngine;
using System.Collections;

public class KarakterJump : MonoBehaviour {
	public GameObject Leti;
	public GameObject Pada;
	private bool padabre=false;

	public GameObject Efekat;

	public ParticleSystem par;

	void FixedUpdate()
	{
		if (GetComponent<Rigidbody>().velocity.y > 0 && padabre)
		{
			padabre = false;
			Leti.SetActive(true);
			Pada.SetActive(false);
			par.Emit(10);
		}

		else if (GetComponent<Rigidbody>().velocity.y < 0 && !padabre)
		{
			padabre = true;
			Leti.SetActive(false);
			Pada.SetActive(true);
		}
	}

	IEnumerator Skochi()
	{
		Efekat.SetActive (true);
		yield return new WaitForSeconds (0.5f);
		Efekat.SetActive (false);
	}
}
