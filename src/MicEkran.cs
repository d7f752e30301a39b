/*
 * Leaves to scene 2 on Escape or on a tap on OKDugme. A tap counts only if press and release hit
 * the same object, using a ray from Camera.main. Before leaving, if any microphone exists, it
 * starts recording on the first device into the AudioSource clip, stops the AudioSource and ends
 * the recording.
 */
using UnityEngine;

public class MicEkran : MonoBehaviour {

	string rez = string.Empty;

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			// Without this check, devices[0] would throw on a device with no microphone.
			if(Microphone.devices.Length > 0)
			{
				string ime_mic = Microphone.devices[0].ToString();
				
				// Start loops into a 1-second buffer at 44100 Hz, and End follows right away, so
				// no recording stays open when the scene changes.
				GetComponent<AudioSource>().clip = Microphone.Start(ime_mic, true, 1, 44100);
				
				GetComponent<AudioSource>().Stop();
				
				Microphone.End(ime_mic);
			}

			Application.LoadLevel(2);
		}
	///////////////
		
		if(Input.GetMouseButtonDown(0))
		{
			rez = RaycastFunct(Input.mousePosition);
			if(rez != string.Empty)
			{
				AnimateButton(GameObject.Find(rez), 1);
			}
		}
		else if(Input.GetMouseButtonUp(0))
		{
			if(rez != string.Empty)
			{
				AnimateButton(GameObject.Find(rez), 2);
				
				string rez2 =  RaycastFunct(Input.mousePosition);
				
				if(rez==rez2)
				{
					if(rez2 == "OKDugme")
					{
						Debug.Log("kliknuo ok");
						if(Microphone.devices.Length > 0)
						{
							string ime_mic = Microphone.devices[0].ToString();
							GetComponent<AudioSource>().clip = Microphone.Start(ime_mic, true, 1, 44100);
							GetComponent<AudioSource>().Stop();
							Microphone.End(ime_mic);
						}

						Application.LoadLevel(2);
					}
				}
			}
		}
	}	


	
	void AnimateButton(GameObject btn, int Onoff)
	{
		if(Onoff == 1)
		{
		}
		else
		{
		}
	}

	
	
	string RaycastFunct(Vector3 tach)
	{
		RaycastHit hit;
		Ray ray = Camera.main.ScreenPointToRay(tach + Vector3.forward *4.71f);
		if(Physics.Raycast(ray, out hit, 30 )) 
		{
			return hit.transform.name;
		}
		
		else
		{
			return string.Empty;
		}
	}
	
}
