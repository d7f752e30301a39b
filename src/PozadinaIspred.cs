/*
 * On start, puts this renderer in the "Naocare" sorting layer at order 3.
 */
using UnityEngine;

public class PozadinaIspred : MonoBehaviour {
	// Use this for initialization
	void Start () {
		GetComponent<Renderer>().sortingLayerName = "Naocare";
		GetComponent<Renderer>().sortingOrder = 3;
	}
	

}
