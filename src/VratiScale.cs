/*
 * Resets local scale to 1 each time the object is enabled.
 */
using UnityEngine;

public class VratiScale : MonoBehaviour {

	void OnEnable()
	{
		transform.localScale=new Vector3(1,1,1);
	}
}
