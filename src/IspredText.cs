/*
 * Puts this object's renderer on the TextMeni sorting layer once, at Start.
 */
using UnityEngine;

public class IspredText : MonoBehaviour {


	void Start () {
		GetComponent<Renderer>().sortingLayerName = "TextMeni";
	}
	

}
