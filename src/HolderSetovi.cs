/*
 * Moves a random pooled child 35 units past the previous last set on x and detaches it from the
 * pool.
 */
using UnityEngine;

public class HolderSetovi : MonoBehaviour {
	private float pom=210; // pocetna Pozicija poslednjeg seta



	public void DodajNaKraj()
	{
		pom += 35;
		int rand = Random.Range (0, transform.childCount);
		transform.GetChild (rand).position = new Vector3 (pom, 0, 0);
		transform.GetChild (rand).parent = null;

	}
}
