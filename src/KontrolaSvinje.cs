/*
 * Drives a touch-controlled character: a raycast names the object under each press and starts a
 * stomach rub, a head rub, a food drag or a screen swipe. The matching release ends that gesture;
 * a tap that presses and releases on the same leg object plays a leg animation instead. Animations
 * are picked by writing one integer Animator parameter, and sounds go by SendMessage to the
 * "ZvuciSve" object. The Cekaj coroutine, started and stopped by name from many places, later
 * resets that parameter to 0 and may show SlushanjeObjekat, and the Poceo* flags tell it whether a
 * gesture is still in progress.
 */
using UnityEngine;
using System.Collections;

public class KontrolaSvinje : MonoBehaviour {
	/// <summary>
	/// Counts eaten food; every fifth item, unless it is "Hrana7", plays HranaPaGrokce instead of
	/// the plain eating animation.
	/// </summary>
	int pojedenaHrana = 0;
	public GameObject efekatPapricica;
	public Material SvinjaMat;
	bool MozeSlushanje;
	public Animation Skaliranje;

	int AnimBrojkaPricanje;
	int AnimBrojkaAnimacije;
	public string[] Trigeri;
	/// <summary>
	/// Indexed by animation number in PustiAnimaciju, so it needs an entry for every number passed
	/// there, up to 32.
	/// </summary>
	public float[] DuzineAnimacije;
	public Animator SvinjaAnim;
	public GameObject SlushanjeObjekat;
	bool mozeanimacija = true;
	bool SmejeSe;

	string[] AnimSkaliranje = new string[]{
		"ScaleUp","ScaleDown","ScaleLeft","ScaleRight"
	};

	bool PoceoSwipe;
	bool PoceoStomak;
	bool PoceoGlavu;
	bool PoceoHrana;
	bool VratiHranu;
	string rez = string.Empty;

	Vector3 PozicijaMisPocetna; 
	Vector3 PozicijaMisKrajnja; 


	float PozicijaX;
	float VremeSwipe;
	float Sirina;
	float Visina;
	/// <summary>
	/// Static so every SlotScript can stop scrolling while food is held.
	/// </summary>
	public static bool PodigoHranu = false;
	public GameObject UstaTacka;
	GameObject Hrana1;
	float OtvaranjeHrana;
	Vector3 PocetnaPozHrana;
	public Transform HolderHranaSve;
	
	/// <summary>
	/// Only the first food grab enables the SlotScript on each child of HolderHranaSve.
	/// </summary>
	bool PrviPutKuhinja = true;
	/// <summary>
	/// Cleared while the ball object is shown, so animations 17 and 19 cannot overlap.
	/// </summary>
	bool MozeLopta = true;
	public GameObject LoptaGame;

	/// <summary>
	/// Colour-fade state set by PromeniBoju; the red fade wins if both flags are true.
	/// </summary>
	bool KaCrveno;
	bool KaBelo;

	bool Spavanje;
	void Start () {
		Sirina = Screen.width;
		// Hashed once; AnimBrojkaAnimacije is the integer parameter that every animation choice
		// writes.
		AnimBrojkaAnimacije = Animator.StringToHash("PraseAnimacija");
		AnimBrojkaPricanje = Animator.StringToHash("PricanjeFloat");

		
		StartCoroutine ("Cekaj", 2.0f);
	}
	


	void Update () {
	
			// Every press hides the indicator; rez keeps the pressed object's name so the release
			// can compare against it.
			if (Input.GetMouseButtonDown (0)) {
				MozeSlushanje = false;
				SlushanjeObjekat.SetActive (false);
				rez = RaycastFunct (Input.mousePosition);
				Debug.Log (rez);
				if (rez == "Stomak") {					
					PocniStomak ();
				} else if (rez == "Glava") {
					PocniGlava ();
				} else if (rez == string.Empty) {
					PocniSwipe ();
				} else if (rez.Contains ("Hrana")) {
					PocniHrana();
				}

			} else if (Input.GetMouseButtonUp (0)) {

				if (PoceoStomak) {
					ZavrshiStomak ();
				} else if (PoceoGlavu) {
					ZavrshiGlava ();
				} else if (PoceoSwipe) {
					ZavrshiSwipe ();
				}else if (PoceoHrana)
				{
				Debug.Log (OtvaranjeHrana);
					// OtvaranjeHrana is updated each frame of the drag; releasing at 0.5 or more,
					// that is within 0.25 units of the mouth point, eats the item, otherwise it
					// slides back.
					if(OtvaranjeHrana<0.5f)
					{
						ZavrshiHrana ();
					}else{
						PojediHranu();
					}
				}
				else {
					string rez1 = RaycastFunct (Input.mousePosition);
				Debug.Log (rez1);
				Debug.Log(rez);
				// A tap needs press and release on the same object; any other release restarts the
				// idle timer.
				if (rez == rez1) {
						Debug.Log ("klik");
						if (rez1 == "NogeLevo")
						{
							PustiAnimaciju (13);
							PustiZvuk(3);
						}
						else if (rez1 == "NogeDesno") 
						{
							PustiAnimaciju (14);
							PustiZvuk(3);
						}
						else
						{
							StartCoroutine ("Cekaj", 1.0f);
						}
					} else {
						StartCoroutine ("Cekaj", 1.0f);
					}
				}
			}




		if (PoceoHrana) {
			// Only x and y of the projected point are used, so the food keeps its own depth.
			Vector3 infor = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 8.823821f));

			float x = infor.x;
			float y = infor.y;
			Hrana1.transform.position = new Vector3 (x,  y,  Hrana1.transform.position.z);

			float udaljenost = Mathf.Abs(Hrana1.transform.position.y - UstaTacka.transform.position.y);
			float distance = Vector2.Distance(new Vector2(Hrana1.transform.position.x,Hrana1.transform.position.y), new Vector2(UstaTacka.transform.position.x,UstaTacka.transform.position.y));
			distance = Mathf.Abs(distance);
			// Example: at a distance of 0.2 the value is 1 - 0.4 = 0.6; at 0.5 units or more it is
			// 0.
			OtvaranjeHrana = 1.0f - Mathf.Clamp(distance/0.5f,0,1);
			SvinjaAnim.SetFloat("JedeFloat",OtvaranjeHrana);

		}
		if (VratiHranu) {
			
			// Moves 0.05 units per frame; arriving clears PodigoHranu, so the slots scroll again.
			Hrana1.transform.position = Vector3.MoveTowards (Hrana1.transform.position, PocetnaPozHrana,0.05f);
			if (Vector3.Distance(Hrana1.transform.position,PocetnaPozHrana) < 0.001f){
				VratiHranu = false;
				PodigoHranu = false;
				MozeSlushanje = true;
			}
			
		
		}
		if(KaCrveno)
		{
			// Each frame moves the material a fixed fraction of the way toward the target colour,
			// so the change eases out.
			SvinjaMat.color = Color.Lerp(SvinjaMat.color,Color.red,0.005f);
		}else if (KaBelo)
		{
			SvinjaMat.color = Color.Lerp(SvinjaMat.color,Color.white,0.021f);
		}

	}
	public void PocniHrana()
	{
		MozeSlushanje = false;
		// Looked up by name, so food object names must be unique in the scene.
		Hrana1 = GameObject.Find (rez);
		MozeSlushanje = false;
		PoceoHrana = true;
		PodigoHranu = true;
		PocetnaPozHrana = Hrana1.transform.position;
		StopCoroutine ("Cekaj");
		// Set directly rather than through PustiAnimaciju, so no Cekaj is scheduled while
		// dragging.
		SvinjaAnim.SetInteger(AnimBrojkaAnimacije,25);
		if(PrviPutKuhinja)
		{
			PrviPutKuhinja = false;
			for(int i = 0; i < HolderHranaSve.childCount;i++)
			{
				HolderHranaSve.GetChild(i).GetComponent<SlotScript>().enabled = true;
			}
		}
	}
	/// <summary>
	/// Timeline: at 0 s the red fade starts and the effect shows, at 1 s sound 24 plays, at 2.5 s
	/// the fade turns back toward white, and at 4.5 s both stop.
	/// </summary>
	IEnumerator PromeniBoju()
	{
		KaCrveno = true;
		efekatPapricica.SetActive(true);
		yield return new WaitForSeconds(1);
		PustiZvuk(24);
		yield return new WaitForSeconds(1.5f);
		KaCrveno = false;
		KaBelo = true;
		yield return new WaitForSeconds(2f);
		efekatPapricica.SetActive(false);
		KaBelo = false;

	}
	public void PojediHranu()
	{
		bool izmena = false;
		MozeSlushanje = true;
		PoceoHrana = false;
		Hrana1.SetActive (false);
		if(Hrana1.name == "Hrana7")
		{
			izmena = true;
			StartCoroutine("PromeniBoju");
		}
		PodigoHranu = false;
		pojedenaHrana++;
		// Example: eating "Hrana7" as the fifth item still counts, but it plays the plain
		// animation and the colour change, not HranaPaGrokce.
		if (pojedenaHrana % 5 == 0 && !izmena) 
		{
				StartCoroutine ("HranaPaGrokce");
			
		}else{
				PustiAnimaciju (26);
				PustiZvuk(12);
		}
		MozeSlushanje = true;
	}
	IEnumerator HranaPaGrokce()
	{
			// Cekaj is scheduled only when PustiAnimaciju(32) runs 2.4 s later.
			SvinjaAnim.SetInteger(AnimBrojkaAnimacije,26);
			PustiZvuk(12);
			yield return new WaitForSeconds(2.4f);
			PustiAnimaciju(32);
			PustiZvuk(17);
	}
	public void ZavrshiHrana()
	{
		PoceoHrana = false;
		VratiHranu = true;

	}
	public void PremiumAnimacije(int anim)
	{

		// Requests for 17 or 19 while a ball is shown are ignored; the ball stays visible for 3.1
		// s or 1.4 s.
		if (anim == 19&&MozeLopta) {			
			StartCoroutine(PustiZvukSakashnjenjem(0.3f,18));
			MozeLopta = false;
			StartCoroutine(Lopta(3.1f));
			PustiAnimaciju(19);
		} else if (anim == 17 && MozeLopta) {
			StartCoroutine(PustiZvukSakashnjenjem(0.1f,0));
			MozeLopta = false;
			StartCoroutine(Lopta(1.4f));
			PustiAnimaciju(17);
		}

		// 27 stops Cekaj and sets Spavanje, which keeps Cekaj from resetting the animation or
		// showing the indicator until another request clears it.
		if (anim == 27) {
			Spavanje = true;
			StopCoroutine("Cekaj");
			SlushanjeObjekat.SetActive(false);
			SvinjaAnim.SetInteger(AnimBrojkaAnimacije,27);
		} else if (anim == 15) {
			Spavanje = false;
			// Repeating 15 or 30 while it is already set does not restart it or its sound, but 15
			// always restarts Cekaj with 4.5 s.
			if(SvinjaAnim.GetInteger(AnimBrojkaAnimacije) != 15)
			{
				PustiZvuk(19);
				PustiAnimaciju(15);
			}

			StartCoroutine ("Cekaj", 4.5f);
		}else if(anim == 30)
		{
			Spavanje = false;
			if(SvinjaAnim.GetInteger(AnimBrojkaAnimacije) != 30)
			{
				PustiAnimaciju(30);
				StartCoroutine(PustiZvukSakashnjenjem(1.2f,2));
			}
		}else if (anim != 17 && anim != 19) {
			Spavanje = false;
			Debug.Log ("anim je: " + anim);
			PustiAnimaciju (anim);
		}

		if (anim == 16) {
			StartCoroutine(PustiZvukSakashnjenjem(0.2f,10));
		}else if(anim == 18)
		{
			PustiZvuk(14);
		}
	}
	IEnumerator Lopta(float sec)
	{
		Debug.Log ("korutina: " + sec);
		MozeLopta = false;
		LoptaGame.SetActive(true);
		yield return new WaitForSeconds(sec);
		LoptaGame.SetActive(false);
		MozeLopta = true;

	}
	public void PocniStomak()
	{
		MozeSlushanje = false;
		Debug.Log ("Poceo stomak");
		PoceoStomak = true;
		StopCoroutine ("Cekaj");
		// Stops a pending reset from an earlier release so it cannot cut off the new rub.
		StopCoroutine ("ZakasniStomakGlava");
		SvinjaAnim.SetInteger(AnimBrojkaAnimacije,11);
		PustiLoop(7);
	}
	public void ZavrshiStomak()
	{
		PoceoStomak = false;
		StartCoroutine ("ZakasniStomakGlava");
	}
	IEnumerator ZakasniStomakGlava()
	{
		yield return new WaitForSeconds (0.5f);
		// The 0.5 s delay lets a quick new rub cancel this coroutine; a swipe started meanwhile
		// only skips the reset to 0, while both loop sounds still stop.
		if(!PoceoStomak && !PoceoGlavu && !PoceoSwipe)
		SvinjaAnim.SetInteger(AnimBrojkaAnimacije,0);
		StartCoroutine ("Cekaj", 0.5f);
		ZaustaviLoop(7);
		ZaustaviLoop(16);
		MozeSlushanje = true;
	}


	public void PocniGlava()
	{
		
		MozeSlushanje = false;
		Debug.Log ("Poceo Glava");
		PoceoGlavu = true;
		StopCoroutine ("Cekaj");
		StopCoroutine ("ZakasniStomakGlava");
		SvinjaAnim.SetInteger(AnimBrojkaAnimacije,12);
		PustiLoop(16);
		
	}
	public void ZavrshiGlava()
	{
		PoceoGlavu = false;
		StartCoroutine ("ZakasniStomakGlava");
	}


	public void PocniSwipe()
	{
		Debug.Log("Poceo swipe");
		PozicijaMisPocetna = Input.mousePosition;
		PoceoSwipe = true;
	}

	public void ZavrshiSwipe()
	{
		
		PozicijaMisKrajnja = Input.mousePosition;
		PoceoSwipe = false;
		// The threshold is a fifth of the screen width on both axes, so 216 px on a 1080 px wide
		// screen, and horizontal swipes are checked first; a positive x difference means a drag to
		// the left.
		if (PozicijaMisPocetna.x-PozicijaMisKrajnja.x>Sirina/5.0f)
		{
			if(Random.Range(0,100) < 150)
			{
				PustiAnimaciju( 20);
				StartCoroutine(PustiZvukSakashnjenjem(0.5f,20));
			}else{
				Skaliranje.Play(AnimSkaliranje[2]);
				StartCoroutine("Cekaj",2.0f);
				PustiZvuk(21);
			}

		}else if (PozicijaMisPocetna.x-PozicijaMisKrajnja.x<-Sirina/5.0f)
		{
			if(Random.Range(0,100) < 150)
			{
				PustiAnimaciju( 20);
				StartCoroutine(PustiZvukSakashnjenjem(0.5f,20));
			}else{
				Skaliranje.Play(AnimSkaliranje[3]);
				StartCoroutine("Cekaj",2.0f);
				PustiZvuk(21);
			}
		}else if (PozicijaMisPocetna.y-PozicijaMisKrajnja.y>Sirina/5.0f)
		{
			// Screen y grows upward, so a downward drag plays index 1 and an upward drag index 0.
			Skaliranje.Play(AnimSkaliranje[1]);
			StartCoroutine("Cekaj",2.0f);
			PustiZvuk(21);
		}else if (PozicijaMisPocetna.y-PozicijaMisKrajnja.y<-Sirina/5.0f)
		{
			Skaliranje.Play(AnimSkaliranje[0]);
			StartCoroutine("Cekaj",2.0f);
			PustiZvuk(21);
		}else if(MozeSlushanje)
			StartCoroutine("Cekaj",1.0f);


	}

	public void PustiAnimaciju(int animBroj)
	{
		// Cekaj is stopped around the parameter write and restarted with that animation's length
		// only when "KontrolaMacke" exists; otherwise nothing here schedules the return to idle.
		StopCoroutine ("Cekaj");
		SvinjaAnim.SetInteger(AnimBrojkaAnimacije,animBroj);
		StopCoroutine ("Cekaj");

		Debug.Log("PocinjeDaSnimaIzPustiAnimaciju: " + animBroj);
		try
		{
		if(GameObject.Find("KontrolaMacke") != null)
		{

		StartCoroutine ("Cekaj",DuzineAnimacije[animBroj]);

		}
		}catch(UnityException e)
		{
			Debug.Log(e.ToString());
		}
	}

	IEnumerator PustiZvukSakashnjenjem(float time, int zvuk)
	{
		yield return new WaitForSeconds(time);
		PustiZvuk (zvuk);
	}

	public void PustiZvuk(int zvuk)
	{
		GameObject.Find("ZvuciSve").SendMessage("PustiZvuk", zvuk);
	}

	public void PustiLoop(int zvuk)
	{
		GameObject.Find("ZvuciSve").SendMessage("PustiLoop", zvuk);
	}

	public void ZaustaviLoop(int zvuk)
	{
		GameObject.Find("ZvuciSve").SendMessage("ZaustaviLoop", zvuk);
	}
	
	public void OnemoguciKlik()
	{
		mozeanimacija = false;

		
		
	}
	public void OmoguciKlik()
	{
		mozeanimacija = true;
	}

	/// <summary>
	/// Restarts the idle timer with a 1 s delay.
	/// </summary>
	public void UgashenoSnimanje()
	{
		StopCoroutine ("Cekaj");
		StartCoroutine ("Cekaj",1.0f);
		
		
	}
	
	/// <summary>
	/// Hides the indicator, waits the given time, then returns to idle unless asleep; 0.8 s later
	/// it shows the indicator only if no gesture is in progress. Starting it by name lets
	/// StopCoroutine("Cekaj") cancel it, and starting it again does not stop an instance already
	/// running.
	/// </summary>
	IEnumerator Cekaj(float duzina)
	{
		Debug.Log ("poceo cekanje");
		SlushanjeObjekat.SetActive(false);
		yield return new WaitForSeconds(duzina);
		MozeSlushanje = true;
		if (!Spavanje) {
			SvinjaAnim.SetInteger(AnimBrojkaAnimacije,0);
		}
		mozeanimacija = true;
		yield return new WaitForSeconds(0.8f);
		if (!SlushanjeObjekat.activeInHierarchy && !PoceoStomak && !PoceoGlavu && !PoceoHrana && !PoceoSwipe && MozeSlushanje && !Spavanje) {
			Debug.Log ("Krece");
			SlushanjeObjekat.SetActive (true);	
		}
		
	}

	string RaycastFunct(Vector3 tach){
		
		
		RaycastHit hit ;
		Ray pretvorioM=Camera.main.ScreenPointToRay(tach + Vector3.forward*4.71f);
		
		// Returns the name of the nearest collider within 50 units, or an empty string on a miss,
		// which Update treats as the start of a swipe.
		if(Physics.Raycast (pretvorioM,out hit, 50)) {
			
			
			return hit.transform.name;
			
		} else {
			return string.Empty;
		}
		
		
		
	}
}
