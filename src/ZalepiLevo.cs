/*
 * Waits 0.05 s after Start, then moves this object's world x to the left screen edge as seen by
 * HudKamera. With PrvaScena set and that edge below x 5, it sets local x to -2.609022 instead. In
 * scene index 2 it then sends SrediLevo to 1Glavni.
 */
using UnityEngine;
using System.Collections;

public class ZalepiLevo : MonoBehaviour {
	public Camera HudKamera;
	public bool PrvaScena;


	void Awake (){

	}
	
	void Start () {
		StartCoroutine("Zakasni");
		
	}


	
	IEnumerator Zakasni()
	{
		yield return new WaitForSeconds(0.05f);

		transform.position = new Vector3 (HudKamera.ScreenToWorldPoint(new Vector3(0.0f,0.0f)).x, transform.position.y, transform.position.z);
		if(PrvaScena==true)
		{
			if(transform.position.x<5f)
			{
				transform.localPosition = new Vector3 (-2.609022f, transform.localPosition.y, transform.localPosition.z);
			}
		}

		if(Application.loadedLevel==2)
		{
			GameObject.Find("1Glavni").SendMessage("SrediLevo");
		}
		
		
	}
}
