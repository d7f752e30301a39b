/*
 * Runs on a mini-game's end screen. On start it logs an event through the GooglePlay object and,
 * on every second end, asks the Komunikacija object for ads after 0.44 seconds. Escape or Quit
 * returns to scene 2 in portrait, Restart reloads the current scene, and LeaderBoardSve opens the
 * leaderboard for KojaIgrica. Buttons fire only when press and release hit the same object.
 */
using UnityEngine;
using System.Collections;

public class KrajIgrice : MonoBehaviour 
{
	string rez;

	public int KojaIgrica;

	public GameObject Crno;

	/// <summary>
	/// This count is static and kept across scene loads. It starts at 1 and is incremented before
	/// the check, so the first end gives 2 and shows ads, and the next gives 3 and does not.
	/// </summary>
	public static int BrojSmrti = 1;

	// Use this for initialization
	void Start () 
	{
		GameObject.Find ("GooglePlay").SendMessage ("FlurryDogadjaj", "KrajIgrice:"+Application.loadedLevelName);

		BrojSmrti++;
		if(BrojSmrti % 2== 0)
		{
			StartCoroutine("PustiReklame");
		}
	}


	IEnumerator PustiReklame()
	{
		yield return new WaitForSeconds (0.44f);
		GameObject.Find ("Komunikacija").SendMessage ("Reklame", "KrajMiniIgrice");

	}

	// Update is called once per frame
	void Update () 
	{
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			if(KojaIgrica==2 || KojaIgrica==4)
			{
			// For games 2 and 4 the Crno object is shown before leaving, both here and on Quit.
			Crno.SetActive(true);
			}

			Screen.orientation = ScreenOrientation.Portrait;
			GlavniEkran.izIgrica = true;
			Application.LoadLevel(2);
		}


		/////////////////////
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

					if(rez2 == "LeaderBoardSve")
					{
						Debug.Log("Otvori leaderboard za ovu igicu");
						GameObject.Find("GooglePlay").GetComponent<GPlaySkripta>().ShowLeaderBoard(KojaIgrica);
					}

					else if(rez2 == "Restart")
					{
						Application.LoadLevel(Application.loadedLevel);
					}

					else if(rez2 == "Quit")
					{
						if(KojaIgrica==2 || KojaIgrica==4)
						{
							Crno.SetActive(true);
						}

						Screen.orientation = ScreenOrientation.Portrait;
						GlavniEkran.izIgrica = true;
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
