/*
 * Drives the pause screen. Restart reloads the current scene, Quit sets GlavniEkran.izIgrica and
 * loads scene 2, and Resume or Escape hide this screen and show HUD again. Every exit sets
 * Time.timeScale back to 1 and, when JesteGravitu is set, clears KontrolaGravitacija.PauzaGravity.
 * A button counts only when press and release hit the same named object.
 */
using UnityEngine;

public class PauseScript : MonoBehaviour 
{

	private string rez;
	public GameObject HUD;
	public bool JesteGravitu;
	public bool landscape;
	public GameObject Crno;

	private bool upravoOtvoren;

	// Use this for initialization
	void Start () {
	
	}

	void OnEnable ()
	{
		// OnEnable runs when the screen is activated, so the flag covers the frame in which it was
		// opened.
		upravoOtvoren=true;
	}

	// Escape posle Update-a igre, i ne isti Escape koji je otvorio meni
	void LateUpdate ()
	{
		if(Input.GetKeyUp(KeyCode.Escape) && !upravoOtvoren)
		{
			if(JesteGravitu)
			{
				KontrolaGravitacija.PauzaGravity=false;
			}
			Time.timeScale=1f;
			HUD.SetActive(true);
			gameObject.SetActive(false);
		}
		// Cleared after the first LateUpdate, so Escape resumes only from the next frame on.
		upravoOtvoren=false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Input.GetMouseButtonDown(0))
		{
			rez = RaycastFunct(Input.mousePosition);
			if (rez != string.Empty)
			{
				AnimateButton(GameObject.Find(rez), 1);
			}
		}else if (Input.GetMouseButtonUp(0))
		{
			if(rez != string.Empty)
			{
				AnimateButton(GameObject.Find(rez), 2);
				string rez2 = RaycastFunct(Input.mousePosition);
				if (rez == rez2)
				{
					if(rez2=="Restart")
					{
						if(JesteGravitu)
						{
							KontrolaGravitacija.PauzaGravity=false;
						}
						// Time scale must be reset before loading, because a scene load does not
						// restore it.
						Time.timeScale=1f;
						Application.LoadLevel(Application.loadedLevel);
					}else if(rez2=="Quit")
					{
						if(JesteGravitu)
						{
							KontrolaGravitacija.PauzaGravity=false;
						}
						if(landscape)
						{
							// Crno is shown before the load only in scenes flagged landscape.
							Crno.SetActive(true);
						}
						Time.timeScale=1f;
						GlavniEkran.izIgrica=true;
						Application.LoadLevel(2);
					}else if(rez2=="Resume")
					{
						if(JesteGravitu)
						{
							KontrolaGravitacija.PauzaGravity=false;
						}
						Time.timeScale=1f;
						HUD.SetActive(true);
						gameObject.SetActive(false);
					}
				}
			}
		}
	}

	void AnimateButton(GameObject btn, int Onoff)
	{
	}
	string RaycastFunct(Vector3 tach)
	{
		RaycastHit hit;
		Ray ray=Camera.main.ScreenPointToRay(tach+Vector3.forward*4.71f);
		if (Physics.Raycast(ray, out hit, 30f))
		{
			return hit.transform.name;
		}
		else
		{
			return string.Empty;
		}
	}

}
