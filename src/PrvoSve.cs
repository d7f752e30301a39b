/*
 * Runs at app launch: it tells the Android activity that Unity has started, keeps the screen awake
 * and counts sessions. It also stores the first language chosen and decides whether the microphone
 * screen is shown before scene 2 loads.
 */
using UnityEngine;

public class PrvoSve : MonoBehaviour {

	public GameObject MicEkran;
	public GameObject XmlMic;
	public GameObject loaderGame;

	void Start () 
	{
		using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				activity.Call("UnitySePokrenuo","sadsad");
			}
		}

		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Application.targetFrameRate = 300;

		// The first launch stores 0, and KontrolaSve moves that to 1. Later launches give 2, 3 and
		// then 4, which shows the rating prompt and is set to 5. From then on the count is 6, 7
		// and so on, so the prompt never returns.
		if(PlayerPrefs.HasKey("Sesija"))
		{
			int tr = PlayerPrefs.GetInt ("Sesija");
			tr++;
			PlayerPrefs.SetInt("Sesija",tr);
		}
		else
		{
			PlayerPrefs.SetInt("Sesija",0);
		}	
	}

	public void PromeniJezik(string jezik)
	{
		// Only the first choice is saved; later calls keep the stored language but still activate
		// loaderGame.
		if(!PlayerPrefs.HasKey("jezik"))
		{
			PlayerPrefs.SetString("jezik",jezik);
			XMLParser.jezik = jezik;
		}
		
		loaderGame.SetActive(true);
	}

	public void PrikaziMic(string pom)
	{
		if(pom == "prikazi")
		{
			// The microphone screen is shown once; afterwards "prikazi" goes straight to scene 2.
			if(PlayerPrefs.HasKey("PrikazaoMic"))
			{
				Application.LoadLevel(2);
			}
			else
			{
				PlayerPrefs.SetString("PrikazaoMic","aaaa");
				MicEkran.SetActive(true);
			}
		}
		else
		{
			PlayerPrefs.SetString("tutorijal","aaaa");
			Application.LoadLevel(2);
		}

	}

}
