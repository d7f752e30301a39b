using UnityEngine;

public class SkrozIspred : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		GetComponent<Renderer>().sortingLayerName = "Naocare";
	}
}
