/*
 * Drives a how-to screen that scrolls a panel vertically and uses the same press-and-release
 * button matching as the other HUD screens. Start hides EveryHolder, moves DoleHolder to y 1.2 and
 * sets the upper scroll limit to 0.1 when the static Every flag is false. A press on CeoDialog
 * records the panel's and the pointer's starting heights. While the button is held, the panel
 * follows the pointer's world-space vertical movement within granicaDole and GranicaGore. On
 * release, scrolling stops and a press whose hit matches the release hit triggers close, play or a
 * sharing action.
 */
using UnityEngine;

public class HowToEkran : MonoBehaviour {
	string rez  = string.Empty;
	public Camera HudCamera;
	/// <summary>
	/// Static, so its value is shared by every instance; Start reads it once, so changes made after
	/// this screen starts do not re-hide the holder.
	/// </summary>
	public static bool Every=false;
	bool PoceoScroll;
	public Transform HolderSlider;
	float PocetnaMis, PocetnaSlider, GranicaGore=0.1f;
	public GameObject EveryHolder, DoleHolder;
	float granicaDole = 0.1f;
	void Start(){
		if(!Every)
		{
			EveryHolder.SetActive(false);
			DoleHolder.transform.localPosition = new Vector3(0f, 1.2f, 0f);
			GranicaGore = 0.1f;
		}
	
	}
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
			// Only the dialog body starts a scroll; a press that hits a button leaves PoceoScroll
			// false, so holding it does not move the panel.
			if(rez=="CeoDialog")
			{
				PocetnaSlider = HolderSlider.localPosition.y;
				PocetnaMis = HudCamera.ScreenToWorldPoint(Input.mousePosition).y;
				PoceoScroll=true;
			}
			
		}


		if (Input.GetMouseButton (0))
		{
			if(PoceoScroll)
			{
                // Target height is the start height shifted by the pointer's world-space movement
                // since the press; e.g. the panel starts at 0.1 and the pointer rises 0.3, giving
                // 0.1 - (-0.3) = 0.4, which the clamp then cuts to GranicaGore.
                float gravh = PocetnaSlider - (PocetnaMis - HudCamera.ScreenToWorldPoint(Input.mousePosition).y);
				// MoveTowards caps each frame's step at 0.4 units, so a sudden jump of the pointer
				// is spread over several frames.
				HolderSlider.localPosition = Vector3.MoveTowards(HolderSlider.localPosition, new Vector3( HolderSlider.localPosition.x, Mathf.Clamp (gravh, granicaDole, GranicaGore ), HolderSlider.localPosition.z), 0.4f);
			
			}
		}

		else if (Input.GetMouseButtonUp (0)) { //Finished Touch
			// Cleared on every release, so a later hold does nothing until CeoDialog is pressed
			// again.
			PoceoScroll=false;
			if(rez!=string.Empty)
			{
				AnimateButton(GameObject.Find(rez),2);
				
				string rezStopped = RaycastFunct(Input.mousePosition);
				Debug.Log (rezStopped);
				if(rez == rezStopped)
				{
					if(rezStopped=="xDugme")
					{
						GameObject.Find("ZvuciSve").SendMessage("PustiZvuk",25);
						GameObject.Find("KontrolaSve").SendMessage("UkljuciEkran", "1");
					}

					else if(rezStopped=="DugmePlay")
					{
						GameObject.Find("ZvuciSve").SendMessage("PustiZvuk",25);
						Debug.Log ("kliknuo");
						// The static flag on GlavniEkran is set before the screen switch with "0",
						// so it is already set when that switch is requested.
						GlavniEkran.izIgrica=true;
						GameObject.Find("KontrolaSve").SendMessage("UkljuciEkran", "0");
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
		Ray ray = HudCamera.ScreenPointToRay (tach + (Vector3.forward*4.71f));
		if (Physics.Raycast (ray, out hit, 30f)) {
			return hit.transform.name;
		} else {
			return string.Empty;
		}
		
		
	}
}
