/*
 * Pressing J moves to the next language name in ImenaLok, saves it under the jezik key and asks
 * JezikSkripta to apply it.
 */
using UnityEngine;

public class PromenaJezika : MonoBehaviour {

	public XMLParser JezikSkripta;

	string[] ImenaLok = {"Engleski", "Francuski", "Spanski", "Ruski", "Nemacki", "Portugalski", "Arapski", "Holandski", "Srpski","Hrvatski","Malezijski","Turski", "Italijanski", "Indonezanski","Vietnamski", "Grcki", "Danski", "Tajlandski","Poljski"};

	/// <summary>
	/// This starts at -1, so the first press picks index 0. After the last name the index wraps
	/// back to 0.
	/// </summary>
	int BrojJezik = -1;

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Input.GetKeyUp(KeyCode.J))
		{
			BrojJezik ++;
			
			if(BrojJezik == ImenaLok.Length)
				BrojJezik = 0;
			
			PlayerPrefs.SetString("jezik", ImenaLok[BrojJezik]);
			JezikSkripta.PromeniJezik();
		}
	}
}
