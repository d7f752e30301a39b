/*
 * Keeps this object across scene loads and, when S is released, saves a screenshot at three times
 * screen size. The file is named from the current time and XMLParser.jezik.
 */
using UnityEngine;
using System;

public class Slikanje : MonoBehaviour {

	void Start () 
	{
		DontDestroyOnLoad (gameObject);
	}

	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyUp (KeyCode.S))
		{
			Application.CaptureScreenshot (Application.persistentDataPath + "/" + DateTime.Now.ToLongTimeString () + XMLParser.jezik + ".png", 3);
			Debug.Log (Application.persistentDataPath + "/" + DateTime.Now.ToLongTimeString () + XMLParser.jezik + ".png");
		}
			
	}
}
