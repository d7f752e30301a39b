/*
 * When this renderer leaves every camera's view, sends DeteNevidljivo to the parent transform.
 */
using UnityEngine;

public class SpriteNevidljiv : MonoBehaviour {
	
	void OnBecameInvisible()
	{
		Debug.Log("postao nevidljiv sprite");
		transform.parent.SendMessage ("DeteNevidljivo");
	}
}
