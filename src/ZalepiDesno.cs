/*
 * Waits 0.05 s after Start, then moves this object's world x to the right screen edge as seen by
 * HudKamera, keeping y and z; in scene index 2 it then sends SrediDesno to 1Glavni.
 */
using UnityEngine;
using System.Collections;

public class ZalepiDesno : MonoBehaviour {
	public Camera HudKamera;
	

	void Awake (){

	}
	
	void Start () {
		StartCoroutine("Zakasni");
		
	}


	
	IEnumerator Zakasni()
	{
		yield return new WaitForSeconds(0.05f);

		transform.position = new Vector3 (HudKamera.ScreenToWorldPoint(new Vector3(Screen.width, 0.0f)).x, transform.position.y, transform.position.z);

		if(Application.loadedLevel==2)
		{
			GameObject.Find("1Glavni").SendMessage("SrediDesno");
		}


		
	}
}
