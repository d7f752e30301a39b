/*
 * Picks which screen this scene opens on, using the Sesija count in PlayerPrefs. At 4 it shows the
 * rating screen and sets the count to 5; at 0 it shows the explanation screen and sets it to 1.
 * Any other count lets UkljuciEkran turn on one entry of Ekrani. Start and NemaMikrofon make the
 * same choice and differ only in the fallback screen.
 */
using UnityEngine;

public class KontrolaSve : MonoBehaviour {

	public GameObject[] Ekrani;
	public GameObject RateEkran;
	public GameObject ObjashnjenjeEkran;

	public static bool Otkljucano =true;
	public static bool prikazaopump;
	string poruka = "ima";

	/// <summary>
	/// A pom of "ima" falls back to screen 0; any other value falls back to screen 5.
	/// </summary>
	public void NemaMikrofon(string pom)
	{
		poruka = pom;
		if (PlayerPrefs.GetInt ("Sesija") == 4) 
		{
			PlayerPrefs.SetInt("Sesija",5);
			RateEkran.SetActive(true);
		} 
		else if (PlayerPrefs.GetInt ("Sesija") == 0) 
		{
			PlayerPrefs.SetInt("Sesija",1);
			ObjashnjenjeEkran.SetActive(true);
		} 
		else 
		{
			if(poruka == "ima")
			{
				UkljuciEkran("0");
			}
			else
				UkljuciEkran("5");
		}
	}

	void Awake () 
	{
		Screen.orientation = ScreenOrientation.Portrait;
	}
	
	void Start () 
	{
		if(!PlayerPrefs.HasKey("PokrenuoIkada"))
		{
			PlayerPrefs.SetString("PokrenuoIkada","aaa");
			PlayerPrefs.SetString("ChildMode","aaaa");
			SettingsMenu.ChildMode = true;
		}
		else
		{
			SettingsMenu.ChildMode = true;

			if (PlayerPrefs.HasKey ("OtkljucanoSve")) 
			{
				Otkljucano = true;
			}
		}

		if (PlayerPrefs.GetInt ("Sesija") == 4) 
		{
			PlayerPrefs.SetInt("Sesija",5);
			RateEkran.SetActive(true);
		} 
		else if (PlayerPrefs.GetInt ("Sesija") == 0) 
		{
			PlayerPrefs.SetInt("Sesija",1);
			ObjashnjenjeEkran.SetActive(true);
		} 
		else
		{
			// prikazaopump is static, and the line after this block sets it on every path, so
			// screen 6 can appear at most once per app run.
			if(!prikazaopump && !Komunikacija.ImaZvuk)
			{
				prikazaopump = true;
				UkljuciEkran("6");
			}
			else
				UkljuciEkran("0");
		}
		prikazaopump = true;

	}

	/// <summary>
	/// koji is parsed as an index. Only that entry stays active, an index outside Ekrani turns
	/// every entry off, and non-numeric text throws in int.Parse.
	/// </summary>
	public void UkljuciEkran(string koji)
	{
		int x = int.Parse(koji);

		for(int i = 0 ; i < Ekrani.Length ; i++)
		{
			if(i == x)
				Ekrani[i].SetActive(true);
			else
				Ekrani[i].SetActive(false);
		}
	}


}
