/*
 * On Awake it moves the object's x to the right screen edge as seen by HudKamera, keeping y and z.
 */
using UnityEngine;

public class DesnoNew : MonoBehaviour {

	public Camera HudKamera;

	void Awake()
	{
		transform.position = new Vector3(HudKamera.ScreenToWorldPoint(new Vector3(Screen.width*1f,0)).x, transform.position.y, transform.position.z);
	}

	// Use this for initialization
	void Start () 
	{
	
	}
}
