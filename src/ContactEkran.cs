/*
 * Handles input on a contact screen. Each frame, Escape sends "1" to UkljuciEkran on the
 * KontrolaSve object. A left click counts as a press only when the raycast hits the same named
 * object on both button-down and button-up. A matched press on xDugme switches screens. One of the
 * five sharing buttons plays sound 25 through ZvuciSve and sends the matching message with "1" to
 * Komunikacija.
 */
using UnityEngine;

public class ContactEkran : MonoBehaviour {
	/// <summary>
	/// Name hit on press, or empty if the press hit nothing; an empty value makes the release
	/// branch skip entirely, and a differing release hit cancels the press.
	/// </summary>
	string rez  = string.Empty;
	public Camera HudCamera;
	public static string Odakle="0";

	// Update is called once per frame
	void Update () {

		if(Input.GetKeyUp(KeyCode.Escape))
		{
			GameObject.Find("KontrolaSve").SendMessage("UkljuciEkran", "1");
		}


		if (Input.GetMouseButtonDown(0)) { //Initial Player's touch
			rez = RaycastFunct (Input.mousePosition);
			if(rez!=string.Empty)
			{
				AnimateButton(GameObject.Find(rez),1);
			}
		}
		else if (Input.GetMouseButtonUp (0) && rez != string.Empty) { //Finished Touch
			AnimateButton(GameObject.Find(rez),2);

			string rezStopped = RaycastFunct(Input.mousePosition);
			if(rez == rezStopped)
			{
				if(rezStopped=="xDugme")
				{
					GameObject.Find("KontrolaSve").SendMessage("UkljuciEkran", "1");
				}
				else if(rezStopped=="FacebookDugme")
				{
					GameObject.Find("ZvuciSve").SendMessage("PustiZvuk",25);
					GameObject.Find("Komunikacija").SendMessage ("Facebook","1");
				}
				else if(rezStopped=="MailDugme")
				{
					GameObject.Find("ZvuciSve").SendMessage("PustiZvuk",25);
					GameObject.Find("Komunikacija").SendMessage ("Mail","1");
				}
				else if(rezStopped=="RateDugme")
				{
					GameObject.Find("ZvuciSve").SendMessage("PustiZvuk",25);
					GameObject.Find("Komunikacija").SendMessage ("Rate","1");
				}
				else if(rezStopped=="ShareDugme")
				{
					GameObject.Find("ZvuciSve").SendMessage("PustiZvuk",25);
					GameObject.Find("Komunikacija").SendMessage ("Share","1");
				}
				else if(rezStopped=="TwitterDugme")
				{
					GameObject.Find("ZvuciSve").SendMessage("PustiZvuk",25);
					GameObject.Find("Komunikacija").SendMessage ("Twitter","1");
				}
			}

		}
	
	}


	void AnimateButton(GameObject btn, int Onoff)
	{
		if (Onoff == 1) {
			if(btn.name.Contains("Dugme"))
			{
			}

		} else {

			if(btn.name.Contains("Dugme"))
				
			{
			}
			
		
		}
		

	}

	string RaycastFunct(Vector3 tach)
	{
		
		
		
		RaycastHit hit;
		// The screen point is pushed 4.71 units along forward before becoming a ray, and only hits
		// within 30 units count; the result is the hit transform's name, or empty on a miss.
		Ray ray = HudCamera.ScreenPointToRay (tach + (Vector3.forward * 4.71f));
		if (Physics.Raycast (ray, out hit, 30f)) {
			return hit.transform.name;
		} else {
			return string.Empty;
		}


	}
}
