/*
 * Each time the object is enabled, its particle renderer is placed on sorting layer ime_lejera
 * with order rb_u_lejeru, which sets where it draws among sprites.
 */
using UnityEngine;
using System.Collections;

public class ParticlesSortingLayers : MonoBehaviour 
{

	public string ime_lejera;
	public int rb_u_lejeru;

	void OnEnable()
	{
		GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingLayerName = ime_lejera;
		GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingOrder = rb_u_lejeru;
	}

	IEnumerator Deaktiviraj()
	{
		yield return new WaitForSeconds (0.6f);
		gameObject.SetActive (false);
	}

}
