using UnityEngine;
using System.Collections;
public class GlavniEkran : MonoBehaviour {
	
	public GameObject removeDugme;
	public Transform RukaHelpDesno;
	public Transform[] DugmiciLevo, DugmiciDesno;
	public GameObject Drop1,Drop2;
	GameObject DugmeStop;
	public GameObject DugmeStop1,DugmeStop2;
	public static bool izIgrica;  
	public GameObject[] DugmiciAnimacije;
	public GameObject ShopDugme,StandardniEkran,DressUpEkran;
	public KontrolaSvinje SkriptaMacka;
	public Camera HudCamera;
	public GameObject DropMenu,GameMenu;
	private bool Spusteno;
	public GameObject[] Sobe;
	public GameObject[] SobePozadina;
	public GameObject[] DugmiciSobeHighlight;
	public GameObject[] SobeTutorijali;
	int BrojSobe;
	public Color Tamna;
	string[] NaziviKlipova = new string[] {"Hi everybody! I'm Talking Cat Toby! #talkingcat #gamesforkids",
								"Who can resist this funny talking cat that repeats everything you say? :) ",
								"Talking Cat is so fun and cute! #talking #games #cat",
								"I enjoy playing Talking Cat game! #talkingapp #fungames",
								"Look how cute this cat is! I love it! #cat #cute #talkinggame",
								"This is one funny cat and i love it! :)"
};
	public static bool PrviPut = true;
	public Transform SvinjaCela;


	public GameObject SpavanjeGame;
	int trenutnaSoba;

	public static bool snimaTrenutno;
	public Animator snimanjeAnim;
	bool Spava;
	public void SkloniRemoveAds()
	{
		removeDugme.SetActive(false);
	}
	void PodesiOdelo()
	{
		DressUpStvarno.BrojTrenutneKape = PlayerPrefs.GetInt("BrojTrenutneKape",-1);
		DressUpStvarno.BrojTrenutneNaocare = PlayerPrefs.GetInt("BrojTrenutneNaocare",-1);
		DressUpStvarno.BrojTrenutnoOdelo = PlayerPrefs.GetInt("BrojTrenutnoOdelo",0);
	}
	public void PodesiSveDugmice()
	{
		if(izIgrica)
		{
			StartCoroutine(CekajPodesiDugmice());
		}		 
		else
		{
			Podesi();
		}
	}
	public void Podesi()
	{
		
		float leva, desna;
		if(Screen.width > Screen.height)
		{
			leva = HudCamera.ScreenToWorldPoint(new Vector3(Screen.width/2- Screen.height/2,0,0)).x;
		    desna = HudCamera.ScreenToWorldPoint(new Vector3(Screen.width/2 + Screen.height/2,0,0)).x;
		}
		else
		{
			leva = HudCamera.ScreenToWorldPoint(new Vector3(0,0,0)).x;
		    desna = HudCamera.ScreenToWorldPoint(new Vector3(Screen.width,0,0)).x;
		}
		
		float razmak = (desna-leva) / 5;
		
		for(int i=0;i<5;i++)
		{
			DugmiciAnimacije[i].transform.position = new Vector3(leva+razmak/2+i*razmak,DugmiciAnimacije[i].transform.position.y,DugmiciAnimacije[i].transform.position.z);
		}
		for(int i=0;i<DugmiciLevo.Length;i++)
		{
			DugmiciLevo[i].position = new Vector3(leva+razmak/2, DugmiciLevo[i].position.y, DugmiciLevo[i].position.z);
		}
		for(int i=0;i<DugmiciDesno.Length;i++)
		{
			DugmiciDesno[i].position = new Vector3(leva+razmak/2 + 4 * razmak,DugmiciDesno[i].position.y,DugmiciDesno[i].position.z);
		}
		RukaHelpDesno.position = new Vector3(DugmiciDesno[0].position.x, RukaHelpDesno.position.y, RukaHelpDesno.position.z);
		removeDugme.transform.position = new Vector3(DugmiciLevo[0].position.x,removeDugme.transform.position.y,removeDugme.transform.position.z);
	}
	IEnumerator CekajPodesiDugmice()
	{
		yield return new WaitForSeconds(1.5f);
		Podesi();
	}
	public void ProveriTutorijal(int BrojSoba)
	{
		if(!PlayerPrefs.HasKey("SobaTut"+BrojSoba.ToString()))
		{
			SobeTutorijali[BrojSoba].SetActive(true);
			PlayerPrefs.SetString("SobaTut"+BrojSoba.ToString(),"aaa");
		}
	}
	public void UkljuciSobu(int sobiche)
	{
		trenutnaSoba = sobiche;
		ProveriTutorijal(sobiche);
		if(sobiche == 2)
		{
			SvinjaCela.localPosition = new Vector3(0,0.16f,0);
		}
		else
		{
			GameObject.Find("ZvuciSve").SendMessage("ZaustaviLoop",15);
			SpavanjeGame.SetActive(false);
			Spava = false;
			SkriptaMacka.PremiumAnimacije(30);
			RenderSettings.ambientLight = Color.white;
			SvinjaCela.localPosition = new Vector3(0,0,0);
		}
		for(int i=0;i<5;i++)
		{
			if(i == sobiche)
			{
				DugmiciSobeHighlight[i].SetActive(true);
				Sobe[i].SetActive(true);
				SobePozadina[i].SetActive(true);
			}
			else
			{
				DugmiciSobeHighlight[i].SetActive(false);
				Sobe[i].SetActive(false);
				SobePozadina[i].SetActive(false);
			}
		}
	}
	public void PromeniSobu()
	{
		BrojSobe++;
		if(BrojSobe == 5)
		{
			BrojSobe = 0;
		}
		for(int i=0;i<5;i++)
		{
			if(i==BrojSobe)
			{
				Sobe[i].SetActive(true);
			}
			else
			{
				Sobe[i].SetActive(false);
			}
		}
	}
	public void SrediLevo()
	{
		StartCoroutine(CekajPodesiDugmice());
	}
	public void SrediDesno()
	{
		
		
	}
	public void SrediDugmice()
	{
		
	}
	public void Kupljeno()
	{
		DugmeStop = DugmeStop2;
		DropMenu = Drop2;
		Drop2.SetActive(true);
		Drop1.SetActive(false);
	}
	void Awake()
	{
		PodesiOdelo();
	    PodesiSveDugmice();
	}
	void Start () {
		if(Komunikacija.kupioInapp)
		{               
			SkloniRemoveAds();
		}
		if(KontrolaSve.Otkljucano)
		{
			DugmeStop = DugmeStop2;
			DropMenu = Drop2;
		}
		else
		{ 
			DugmeStop = DugmeStop1;
			DropMenu = Drop1;
		}
		
		if(izIgrica)
		{
			Debug.Log("Otvori mini igrice");
			izIgrica = false;
			StandardniEkran.SetActive(false);
			DressUpEkran.SetActive(true);
		}
		
	}
	void OnEnable()
	{
		if(Everyplay.IsSupported() && Everyplay.IsRecordingSupported())
		{
			Debug.Log ("MOZE EVERYPLAY");
			everyDugmici.SetActive(true);
		}
		else
		{
			Debug.Log ("NEEEE MOZE EVERYPLAY");
			everyDugmici.SetActive(false);
		}
		DropMenu.GetComponent<Animation>().Play("dugmeIdle");
		Spusteno = false;
		if(izIgrica)
		{
			Debug.Log("Otvori mini igrice");
			izIgrica = false;
			StandardniEkran.SetActive(false);
			DressUpEkran.SetActive(true);
		}
	}
	void OnDisable()
	{
		if(Spava)
		{
			Spava = false;
			GameObject.Find("ZvuciSve").SendMessage("PustiZvuk",8);
			GameObject.Find("ZvuciSve").SendMessage("ZaustaviLoop",15);
			SpavanjeGame.SetActive(false);
			
		}
		RenderSettings.ambientLight = Color.white;
					SkriptaMacka.PremiumAnimacije(0);
	}
	void IzlazIzAplikacije()
	{
	#if UNITY_ANDROID
	   using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
	   {
               using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
               {
                jo.Call("ReklameIzlaz", "aaaa");
               }
	   }
	#endif
	}
	public GameObject everyDugmici;
	string rez = string.Empty;
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyUp(KeyCode.L))
		{
			PromeniSobu();
		}
		if(Input.GetKeyUp(KeyCode.Escape) && !DressUpEkran.activeInHierarchy)
		{
			Application.Quit();
		}
		
		if(Input.GetMouseButtonDown(0))
		{
			rez = RaycastFunct(Input.mousePosition);
			if(rez != string.Empty && !DressUpEkran.activeInHierarchy)
			{				
				AnimateButton(GameObject.Find(rez),1);
			}
			
		}
		else if(Input.GetMouseButtonUp(0))
		{
			SobeTutorijali[trenutnaSoba].SetActive(false);
			if(rez != string.Empty && !DressUpEkran.activeInHierarchy)
			{
				AnimateButton(GameObject.Find(rez),2);
				string rez2 = RaycastFunct(Input.mousePosition);
				if(rez == rez2)
				{					
					Debug.Log(rez);
					if(rez2=="settingsBtn")
					{
						   GameObject.Find("ZvuciSve").SendMessage("PustiZvuk",25);
						if(Spusteno)
						{
							Debug.Log("Spusteno je");
							Spusteno = false;
							DropMenu.GetComponent<Animation>()["dugmeAnimacijaKlik"].speed = -1;
		                    DropMenu.GetComponent<Animation>()["dugmeAnimacijaKlik"].normalizedTime = 1;
							DropMenu.GetComponent<Animation>().Play("dugmeAnimacijaKlik"); 
						}
						else
						{
							Debug.Log("Nije spusteno");
						   Spusteno = true;
							DropMenu.GetComponent<Animation>()["dugmeAnimacijaKlik"].speed = 1;
		                    DropMenu.GetComponent<Animation>()["dugmeAnimacijaKlik"].normalizedTime = 0;
							DropMenu.GetComponent<Animation>().Play("dugmeAnimacijaKlik");
						}
					}
					else if(rez2=="SettingsDugme")
					{
						GameObject.Find("ZvuciSve").SendMessage("PustiZvuk",25);
						GameObject.Find("KontrolaSve").SendMessage("UkljuciEkran","1");
					}
					else if(rez2=="DugmeShop")
					{
						GameObject.Find("ZvuciSve").SendMessage("PustiZvuk",25);
						GameObject.Find("KontrolaSve").SendMessage("UkljuciEkran","4");
					}
					else if(rez2=="MoreGamesDugme")
					{
						GameObject.Find("ZvuciSve").SendMessage("PustiZvuk",25);
						GameObject.Find("Komunikacija").SendMessage("MoreGames");
					}
					else if(rez2=="RemoveDugme")
					{
						GameObject.Find("ZvuciSve").SendMessage("PustiZvuk",25);
						Debug.Log("zove remove");
					}
					else if(rez2=="DugmeIgra")
					{
						SkriptaMacka.PremiumAnimacije(15);
					}
					else if(rez2=="DugmeVezbe")
					{
						SkriptaMacka.PremiumAnimacije(16);
					}
					else if(rez2=="DugmeLopta")
					{
						if(Random.Range(0,100) < 50)
						{
							SkriptaMacka.PremiumAnimacije(17);
						}
						else
						{
							SkriptaMacka.PremiumAnimacije(19);
						}
					}
					else if(rez2=="DugmePirueta")
					{
						SkriptaMacka.PremiumAnimacije(18);
					}
					else if(rez2=="DugmeSpavanje")
					{
						if(Spava)
						{
							Spava = false;
							GameObject.Find("ZvuciSve").SendMessage("PustiZvuk",8);
							GameObject.Find("ZvuciSve").SendMessage("ZaustaviLoop",15);
							SpavanjeGame.SetActive(false);
							RenderSettings.ambientLight = Color.white;
							SkriptaMacka.PremiumAnimacije(0);
						}
						else
						{
							GameObject.Find("Komunikacija").SendMessage("Reklame","Spavanje");
							Spava = true;
							GameObject.Find("ZvuciSve").SendMessage("PustiZvuk",9);
							GameObject.Find("ZvuciSve").SendMessage("PustiLoop",15);
							SpavanjeGame.SetActive(true);
							RenderSettings.ambientLight = Tamna;
							SkriptaMacka.PremiumAnimacije(27);
						}
					}
					else if(rez2 =="DugmeDressUp")
					{
						GameObject.Find("ZvuciSve").SendMessage("PustiZvuk",25);
						StandardniEkran.SetActive(false);
						DressUpEkran.SetActive(true);
						if(Spava)
						{
							Spava = false;
							GameObject.Find("ZvuciSve").SendMessage("ZaustaviLoop",15);
							SpavanjeGame.SetActive(false);
							RenderSettings.ambientLight = Color.white;
							SkriptaMacka.PremiumAnimacije(0);
						}
					}
					else if(rez2 =="DugmeRemoveAds")
					{
						if(GameObject.Find("Komunikacija") != null)
						{
							GameObject.Find("Komunikacija").SendMessage("PozoviKupovinu");
						}
					}
					else if(rez2 =="SnimajDugme")
					{
						
						if(snimaTrenutno)
						{
							snimaTrenutno = false;
							snimanjeAnim.SetTrigger("ZavrshioSnimanje");
							GameObject.Find("ZvuciSve").SendMessage("PustiZvuk",25);
							Everyplay.StopRecording();
							Everyplay.SetMetadata("Name","My Talking Pig Oinky");
							Everyplay.ShowSharingModal();
						}
						else
						{
							snimaTrenutno = true;
							snimanjeAnim.SetTrigger("PoceoSnimanje");
							GameObject.Find("ZvuciSve").SendMessage("PustiZvuk",25);
							Everyplay.StartRecording();
						}
					}
					else if(rez2 =="GledajDugme")
					{
						GameObject.Find("ZvuciSve").SendMessage("PustiZvuk",25);
						Everyplay.Show();
					}
					else if(rez2 == "DugmeSoba1")
					{
						GameObject.Find("ZvuciSve").SendMessage("PustiZvuk",25);
					UkljuciSobu(0);
					}
					else if(rez2 == "DugmeSoba2")
					{
						GameObject.Find("ZvuciSve").SendMessage("PustiZvuk",25);
					UkljuciSobu(1);
					}
					else if(rez2 == "DugmeSoba3")
					{
						GameObject.Find("ZvuciSve").SendMessage("PustiZvuk",25);
					UkljuciSobu(2);
					}
					else if(rez2 == "DugmeSoba4")
					{
						GameObject.Find("ZvuciSve").SendMessage("PustiZvuk",25);
					UkljuciSobu(3);
					}
					else if(rez2 == "DugmeSoba5")
					{
						GameObject.Find("ZvuciSve").SendMessage("PustiZvuk",25);
					UkljuciSobu(4);
					}
					else if(rez2 == "Vozic")
					{
						Debug.Log("VOZZZZZ");
						GameObject.Find("ZvuciSve").SendMessage("PustiZvuk",4);
					}
					else if(rez2 == "Ptica")
					{
						Debug.Log("VOZZZZZ");
						GameObject.Find("ZvuciSve").SendMessage("PustiZvuk",23);
					}
					else if(rez2=="KovcegDuggme")
					{
						if(GameObject.Find("Komunikacija") != null)
						{
							GameObject.Find("Komunikacija").SendMessage("PustiVideoReklame");
						}
					}
				}
				
			}
		}
	}
	
	void AnimateButton(GameObject btn,int Onoff)
	{
		if(Onoff == 1)
		{
			if(btn.name.Contains("Dugme"))
			{
			btn.GetComponent<Animation>()["dugmeAnimacijaKlik"].speed = 2;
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
		Ray ray; 
		RaycastHit hit;
		ray = HudCamera.ScreenPointToRay(tach + Vector3.forward * 4.71f);
		
		if (Physics.Raycast (ray, out hit, 30)) 
		{
			return hit.transform.name;
		}
		return string.Empty;
	}
}
