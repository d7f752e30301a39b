using UnityEngine;

public class IzaSvegaPoz : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		GetComponent<Renderer>().sortingLayerName = "IzaSvega";
	}
}
