/*
 * Relays a child's DeteNevidljivo notice one level up as Nevidljiv to its parent.
 */
using UnityEngine;

public class PostaoNevidljiv : MonoBehaviour {
	public void DeteNevidljivo(){
		Debug.Log("PostaoNevidljiv");
		transform.parent.gameObject.SendMessage ("Nevidljiv");
	}
}
