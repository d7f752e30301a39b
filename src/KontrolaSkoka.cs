/*
 * Runs a timed jumping round. A tap on the right half of the screen or the S key moves the target
 * x by 2, and the left half or the A key moves it by 1. A coroutine then checks whether a child of
 * DrzacLijane sits at that x, and a miss ends the round. Vines far behind are moved ahead to
 * zadnjaPozicija, and background tiles are shifted forward. A countdown from VremeOpshte, which
 * DodajVreme extends, also ends the round, and Umro then stores and shows the score.
 */
using UnityEngine;
using System.Collections;
using ArabicSupport;

public class KontrolaSkoka : MonoBehaviour
{
	public AudioSource SkokZvuk;
	public AudioSource KrajZvuk;
	public AudioSource BonusZvuk;

	private string rez;
	/// <summary>
	/// Minimum gap in seconds between timer text refreshes in Update.
	/// </summary>
	private float korak=0.01f;
	private bool UmroKraj;

	public GameObject HUD;
	public GameObject PauzaEkran;
	public TextMesh VremeText;
	public TextMesh ScoreText;
	public TextMesh HighScoreText;
	public GameObject KrajEkran;
	public Transform Majmun;
	private int PozicijaMajmun;
	private int KojuLijanu;
	public Transform DrzacLijane;
	private Vector3 PozicijaZaMajmuna;

	public GameObject Stoji;
	public GameObject Skace;
	public GameObject Pada;

	public Transform DrzacPozadina;
	public Transform KameraSve;

	/// <summary>
	/// X at which the next recycled vine is placed; it advances by 1 or 2 with even odds, matching
	/// the two step sizes.
	/// </summary>
	private static int zadnjaPozicija=-5;

	private int High;

	private float PocetnoVreme;
	private float PreostaloVreme;
	private float VremeOpshte;
	private float vreme;

	void Start()
	{
		VremeOpshte=20;
		PocetnoVreme=Time.time;
		PreostaloVreme=20;

		// Reassigned here because a static value carries over from earlier scene loads.
		zadnjaPozicija=-2;

		if(PlayerPrefs.HasKey("HighScoreLiane"))
		{
			High=PlayerPrefs.GetInt("HighScoreLiane");
		}else{
			High=0;
		}

		PozicijaZaMajmuna=Majmun.position;
		// Children from index 3 onward are laid out from x=-2; the first three keep their scene
		// positions.
		for(int i=3;i<DrzacLijane.childCount;i++)
		{
			DrzacLijane.GetChild(i).position=new Vector3(zadnjaPozicija,-7.37f,0f);
			if(Random.Range(0,100)<50)
			{
				zadnjaPozicija++;
			}else
			{
				zadnjaPozicija+=2;
			}
		}
	}

	void PomeriPozadinu()
	{
		for(int i=0;i<DrzacPozadina.childCount;i++)
		{
			// Tiles more than 20 units behind the camera are moved forward by 52.38436 units.
			if(DrzacPozadina.GetChild(i).position.x+20f<KameraSve.position.x)
			{
				DrzacPozadina.GetChild(i).Translate(52.38436f,0f,0f);
			}
		}
	}

	IEnumerator PomeranjeKorutina()
	{
		Stoji.SetActive(false);
		Pada.SetActive(false);
		Skace.SetActive(true);
		SkokZvuk.Play();
		yield return new WaitForSeconds(0.1f);
		Skace.SetActive(false);

		bool Pogodio=false;
		// The target x is truncated to int and compared exactly with each vine's x, so only vines
		// at whole-number x count as a landing.
		int pom=(int)PozicijaZaMajmuna.x;
		for(int i=0;i<DrzacLijane.childCount;i++)
		{
			if(pom==DrzacLijane.GetChild(i).position.x)
			{
				Pogodio=true;
			}
		}

		if(Pogodio)
		{
			Stoji.SetActive(true);
		}else
		{
			Pada.SetActive(true);
			// Lowering the target y makes the monkey drop, because Update keeps easing Majmun
			// toward this position.
			PozicijaZaMajmuna.y=-10;
			Umro();
		}
			PomeriPozadinu();
	}

	public void Umro()
	{
		KrajZvuk.Play();
		UmroKraj=true;
		Debug.Log("Umro");
		Debug.Log("pozicija majmuna "+(int)PozicijaZaMajmuna.x);
		// Score is the target x plus 5. Example: a target x of 12 scores 17, which is saved under
		// HighScoreLiane only if it beats High.
		if((int)PozicijaZaMajmuna.x+5>High)
		{
			High=(int)PozicijaZaMajmuna.x+5;
			PlayerPrefs.SetInt("HighScoreLiane",High);
			GameObject.Find("GooglePlay").GetComponent<GPlaySkripta>().PublishScore(2,High);
		}
		ScoreText.text=((int)PozicijaZaMajmuna.x+5).ToString();
		HighScoreText.text=High.ToString();
		HUD.SetActive(false);
		KrajEkran.SetActive(true);
	}

	string FormatSeconds(float elapsed)
	{
		// Example: 12.34 s gives centi 1234, min 1234/100=12 and sek 34, formatted as "12:34":
		// whole seconds, then hundredths.
		int centi=(int)(elapsed*100f);
		int hor=centi/6000;
		int min=(centi%6000)/100;
		int sek=(centi%100);
		return string.Format("{0:00}:{1:00}",min,sek);
	}

	public void DodajVreme()
	{
		BonusZvuk.Play();
		// Adds 3 seconds to the total; the next timer tick folds it into the remaining time.
		VremeOpshte+=3f;
	}

	void OnApplicationPause(bool paused)
	{
		if (paused) 
		{
			// Pauses only if neither the pause screen nor the end screen is showing; resuming is
			// handled by PauseScript.
			if(!PauzaEkran.activeInHierarchy && !KrajEkran.activeInHierarchy)
			{
				PauzaEkran.SetActive(true);
				HUD.SetActive(false);
				Time.timeScale = 0f;
			}
		}
	}


	void Update()
	{
		//Vreme
		if(vreme<Time.time)
		{
			// Remaining time is recomputed from the start time rather than counted down, so bonus
			// seconds added to VremeOpshte take effect on the next refresh.
			PreostaloVreme=VremeOpshte-(Time.time-PocetnoVreme);
			VremeText.text=FormatSeconds(PreostaloVreme);
			vreme=Time.time+korak;
		}

		// UmroKraj stops Umro from running again on every later frame.
		if(PreostaloVreme<=0 && !UmroKraj)
		{
			PreostaloVreme=0;
			Umro();
		}

		if(Input.GetKeyUp(KeyCode.Escape) && !PauzaEkran.activeInHierarchy && !KrajEkran.activeInHierarchy)
		{
			PauzaEkran.SetActive(true);
			HUD.SetActive(false);
			Time.timeScale=0;

		}

		if(Input.GetKeyUp(KeyCode.A) && !PauzaEkran.activeInHierarchy && !UmroKraj)
		{
			// The target moves before the coroutine starts, so its landing check after 0.1 s sees
			// the new x.
			PozicijaZaMajmuna.x+=1;
			StartCoroutine("PomeranjeKorutina");
			PomeriZadnji();
		}else if(Input.GetKeyUp(KeyCode.S) && !PauzaEkran.activeInHierarchy && !UmroKraj)
		{
			PozicijaZaMajmuna.x+=2;
			StartCoroutine("PomeranjeKorutina");
			PomeriZadnji();
		}
		if (Input.GetMouseButtonDown(0))
		{
			// The name under the press is kept so the release can confirm it ends on the same
			// object.
			rez = RaycastFunct(Input.mousePosition);
			if (rez != string.Empty && !PauzaEkran.activeInHierarchy && !UmroKraj)
			{
				AnimateButton(GameObject.Find(rez), 1);
			}
		}
		if (Input.GetMouseButtonUp(0))
		{
			string rez2 = RaycastFunct(Input.mousePosition);
			// The release animation uses the pressed object's name, not the one under the release
			// point.
			if (rez != string.Empty && !PauzaEkran.activeInHierarchy && !UmroKraj)
			{
				AnimateButton(GameObject.Find(rez), 2);
			}
			// A tap counts only if press and release hit the same object. When neither hits
			// anything, both names are empty, so a tap on empty space still reaches the step
			// branch.
			if (rez == rez2)
			{
				if(rez2=="PauzaDugme")
				{
					PauzaEkran.SetActive(true);
					HUD.SetActive(false);
					Time.timeScale=0;
				}else if(!PauzaEkran.activeInHierarchy && !UmroKraj)
				{
					if(Input.mousePosition.x > Screen.width/2)
					{
						PozicijaZaMajmuna.x+=2;
						StartCoroutine("PomeranjeKorutina");
						PomeriZadnji();
					}else
					{
						PozicijaZaMajmuna.x+=1;
						StartCoroutine("PomeranjeKorutina");
						PomeriZadnji();
					}
				}

			}
		}

		// Moves at most 0.2 units per frame, so each jump and each fall play out over several
		// frames.
		Majmun.position=Vector3.MoveTowards(Majmun.position,PozicijaZaMajmuna,0.2f);
	}


	public void PomeriZadnji()
	{
		bool PostojiLijana=false;

		// Compares the monkey's current x, which may still be easing toward the target, with each
		// vine's x; the result is only logged.
		for(int i=0;i<DrzacLijane.childCount;i++)
		{
			if(Majmun.position.x==DrzacLijane.GetChild(i).position.x)
			{
				PostojiLijana=true;
			}

			// Vines more than 10 units behind the monkey are moved to zadnjaPozicija, which then
			// advances by 1 or 2.
			if(DrzacLijane.GetChild(i).position.x<Majmun.position.x-10)
			{
				DrzacLijane.GetChild(i).position=new Vector3(zadnjaPozicija,-7.37f,0f);
				if(Random.Range(0,100)<50)
				{
					zadnjaPozicija++;
				}else
				{
					zadnjaPozicija+=2;
				}
			}
		}

		if(!PostojiLijana)
		{
			Debug.Log("promashio si");
		}
	}

	void AnimateButton(GameObject btn, int Onoff)
	{
		// On press, plays dugmeAnimacijaKlik at double speed on objects whose name contains Dugme.
		if (Onoff == 1)
		{
			if(btn.name.Contains("Dugme"))
			{
				btn.GetComponent<Animation>()["dugmeAnimacijaKlik"].speed = 2;
				btn.GetComponent<Animation>().Play("dugmeAnimacijaKlik");
			}
		}else
		{
			if(btn.name.Contains("Dugme"))
			{
			}
		}
	}
	/// <summary>
	/// Casts a ray from the main camera through the screen point, up to 30 units, and returns the
	/// hit object's name or an empty string.
	/// </summary>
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
