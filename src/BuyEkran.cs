/*
 * Handles taps on a purchase screen with a press-then-release check. On press it casts a ray from
 * the HUD camera and keeps the hit object's name; on release it casts again and acts only on the
 * same name. Both the close and buy buttons send UkljuciEkran to the KontrolaSve object, and
 * buying first sets the static KontrolaSve.Otkljucano.
 */
using UnityEngine;

public class BuyEkran : MonoBehaviour {


	public Camera HudCamera;

	/// <summary>
	/// Name of the object hit on the last press, or empty if the press hit nothing; release reads
	/// it.
	/// </summary>
	string rez = string.Empty;

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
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
				
				// If the pointer slides off the button before release, the names differ and the
				// tap is dropped.
				if(rez==rez2)
				{
					Debug.Log (rez);
					if(rez2 == "xDugme")
					{
						GameObject.Find("KontrolaSve").SendMessage("UkljuciEkran", "0");
					}
					else if (rez2 == "DugmeBuy")
					{
						KontrolaSve.Otkljucano = true;
						GameObject.Find("KontrolaSve").SendMessage("UkljuciEkran", "0");
					}
				}
			}
		}
	}	


	
	void AnimateButton(GameObject btn, int Onoff)
	{
		if(Onoff == 1)
		{
			if(btn.name.Contains("Dugme"))
			{
					btn.GetComponent<Animation>()["dugmeAnimacijaKlik"].speed = 2f;
					
					btn.GetComponent<Animation>().Play("dugmeAnimacijaKlik");
			}
		}
		else
		{
			if(btn.name.Contains("Dugme"))
			{
			}
		}
	}

	
	
	string RaycastFunct(Vector3 tach)
	{
		RaycastHit hit;
		Ray ray = HudCamera.ScreenPointToRay(tach + Vector3.forward *4.71f);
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
