/*
 * When this renderer leaves every camera's view, sends PostaoNevidljiv to the parent object.
 */
using UnityEngine;

public class NevidljivSpriteJumper : MonoBehaviour {

	void OnBecameInvisible()
	{
		transform.parent.gameObject.SendMessage ("PostaoNevidljiv");
	}
}
