/*
 * On Start it moves the object's x to the left screen edge as seen by HudKamera, keeping y and z.
 */
using UnityEngine;

public class LevoNew : MonoBehaviour {
	
	public Camera HudKamera;
	
	// Use this for initialization
	void Start () {
		transform.position = new Vector3(HudKamera.ScreenToWorldPoint(new Vector3(0,0)).x, transform.position.y, transform.position.z);
	}
	
}
