/*
 * Runs the settings screen: language cycling, Google Play sign-in buttons, two on/off sliders for
 * child mode and violence mode, and buttons that switch screens or message other objects. OnEnable
 * syncs the sliders with the static flags, asks GooglePlay for sign-in state and shows the
 * language saved in PlayerPrefs. Update treats a short tap on a slider holder as a toggle, and a
 * longer drag as setting the mode by which side of centre the slider is released on.
 * SacuvajPodesavanja writes both flags to PlayerPrefs before leaving through Escape, close or
 * how-to.
 */
using UnityEngine;
using ArabicSupport;

public class SettingsMenu : MonoBehaviour {
	public GameObject SignInDugme;
	public GameObject SignOutDugme;
	public Material Odelo;
	public Camera HudCamera;
	public GameObject AdditionalSve;
	/// <summary>
	/// One icon per language in the same order as Imena and ImenaLok; the loops below index 0 to
	/// 18, so it needs at least 19 entries.
	/// </summary>
	public GameObject[] IkoniceJezici;
	public TextMesh ImeJezika;
	public XMLParser JezikSkripta;
	/// <summary>
	/// Static, so values outlive this screen being disabled; they reach PlayerPrefs only through
	/// SacuvajPodesavanja.
	/// </summary>
	public static bool ViolenceMode = true,ChildMode=false;
	/// <summary>
	/// BrojJezik is the current index into the language arrays; Sta records which slider was last
	/// pressed: 1 child, 2 violence, 0 before any slider press.
	/// </summary>
	int BrojJezik=0, Sta=0;
	/// <summary>
	/// kliknuto drives the snap animation after a tap, pushteno the snap after a drag; Update
	/// clears each once the slider sits exactly at ±0.2.
	/// </summary>
	bool kliknuto, pushteno;
	/// <summary>
	/// vremezaklik is the realtime of the last slider press, used to tell a tap from a drag;
	/// PocetnaMisX and PocetnaSliderChild hold pointer and slider x at that press, for whichever
	/// slider was grabbed.
	/// </summary>
	float vremezaklik, PocetnaMisX, PocetnaSliderChild;
	/// <summary>
	/// Display names; index 6 is right-to-left text and is passed through ArabicFixer before being
	/// shown.
	/// </summary>
	public string[] Imena = new string[]{"English", "Français", "Español", "Pусский", "Deutsch", "Português", "العربية", "Nederlands", "Srpski", "Hrvatski", "Melayu", "Türk", "Italiano", "Indonesia", "Việt", "Eλληνικά", "Danske", "ภาษาไทย", "Polski"};
	/// <summary>
	/// Keys stored in PlayerPrefs under "jezik" and assigned to XMLParser.jezik; entry i pairs with
	/// Imena[i].
	/// </summary>
	string[] ImenaLok = new string[]{"Engleski", "Francuski", "Spanski", "Ruski", "Nemacki", "Portugalski", "Arapski", "Holandski", "Srpski", "Hrvatski", "Malezijski", "Turski", "Italijanski", "Indonezanski", "Vietnamski", "Grcki", "Danski", "Tajlandski", "Poljski"};
	string rez = string.Empty;
	/// <summary>
	/// The slider being dragged or snapped, set on press to SliderChild or SliderViolence; the snap
	/// code in Update uses it after release too.
	/// </summary>
	GameObject SliderPravi;
	bool PoceoChild, PoceoViolence;
	public GameObject SliderChild, ZelenoChild, CrvenoChild;
	public GameObject SliderViolence, ZelenoViolence, CrvenoViolence;

	void ProveriGoogle()
	{
		GameObject.Find("GooglePlay").SendMessage("ProveriSignIn");
	}

	/// <summary>
	/// Any string other than "logovan" counts as signed out and shows the sign-in button.
	/// </summary>
	public void ProverioGoogle(string pom)
	{
		Debug.Log ("proverio google: " + pom);
		if(pom=="logovan")
		{
			SignInDugme.SetActive(false);
			SignOutDugme.SetActive(true);
		}
		else
		{
			SignInDugme.SetActive(true);
			SignOutDugme.SetActive(false);
		}
	}

	void OnEnable()
	{

		ProveriStanje ();
		ProveriGoogle ();
		// If the saved key matches no entry (with nothing saved GetString returns an empty
		// string), every icon is hidden and index 0 is displayed, while BrojJezik keeps its
		// previous value.
		int brozNovi = 0;
		string imeLoad = PlayerPrefs.GetString ("jezik");
		
		for (int i = 0; i<19; i++) {
			if (ImenaLok [i] == imeLoad) {
				IkoniceJezici [i].SetActive (true);
				brozNovi = i;
				BrojJezik=i;
			} else {
				IkoniceJezici [i].SetActive (false);
			}
		}
		
		ImeJezika.text = Imena [brozNovi];
		if (brozNovi == 6) { //arapski
			ImeJezika.text = ArabicFixer.Fix (ImeJezika.text);
		}
	}

	public void PromeniJezik()
	{		
		// Steps forward through the 19 languages, wrapping from 18 back to 0.
		BrojJezik++;
		if (BrojJezik == 19) {
			BrojJezik = 0;
		}
		
		for (int i = 0; i<19; i++) {
			if (i == BrojJezik) {
				IkoniceJezici [i].SetActive (true);
			} else {
				IkoniceJezici [i].SetActive (false);
			}
		}
		
		
		ImeJezika.text = Imena [BrojJezik];
		if(BrojJezik==6){ //arabic
			ImeJezika.text = ArabicFixer.Fix(ImeJezika.text);
		}
		
		// The static key is set and saved before JezikSkripta is told to change language.
		XMLParser.jezik = ImenaLok [BrojJezik];
		PlayerPrefs.SetString ("jezik", ImenaLok [BrojJezik]);
		JezikSkripta.PromeniJezik ();
		
	}

	/// <summary>
	/// Each mode is stored as the presence of its key with value "a"; turning a mode off deletes
	/// the key instead of writing a false value, and Save flushes both.
	/// </summary>
	public void SacuvajPodesavanja()
	{
		if(ChildMode==true)
		{
			Debug.Log("ukljuceni");
			PlayerPrefs.SetString("ChildMode","a");
		}
		else
		{	
			PlayerPrefs.DeleteKey("ChildMode");
		}
		
		if(ViolenceMode==true)
		{
			PlayerPrefs.SetString("Violence","a");		
		}
		else
		{
			PlayerPrefs.DeleteKey("Violence");		
		}

		
		PlayerPrefs.Save();
	}
	/// <summary>
	/// Places each slider at x 0.2 when its mode is on and -0.2 when off, with the matching green
	/// or red indicator; the toggle and set methods below change only the indicators.
	/// </summary>
	public void ProveriStanje()
	{
		if (ChildMode == true) {
			ZelenoChild.SetActive (true);
			CrvenoChild.SetActive (false);
			SliderChild.transform.localPosition  =  new Vector3(0.2f, 0f, 0f);
		} else {
			ZelenoChild.SetActive (false);
			CrvenoChild.SetActive (true);
			SliderChild.transform.localPosition  =  new Vector3(-0.2f, 0f, 0f);
		}

		if (ViolenceMode == true) {
			ZelenoViolence.SetActive (true);
			CrvenoViolence.SetActive (false);
			SliderViolence.transform.localPosition  =  new Vector3(0.2f, 0f, 0f);
		} else {
			ZelenoViolence.SetActive (false);
			CrvenoViolence.SetActive (true);
			SliderViolence.transform.localPosition  =  new Vector3(-0.2f, 0f, 0f);
		}
	}



	/// <summary>
	/// Flips the flag and indicators only; Update moves the slider afterwards through kliknuto and
	/// VratiTrenutni.
	/// </summary>
	public void ToggleChildMode()
	{
		if(ChildMode==true)
		{
			ChildMode=false;
			ZelenoChild.SetActive(false);
			CrvenoChild.SetActive(true);

		}
		else
		{
			ChildMode=true;
			ZelenoChild.SetActive(true);
			CrvenoChild.SetActive(false);
		}


	}

	public void ToggleViolence()
	{
		if(ViolenceMode==true)
		{
			ViolenceMode=false;
			ZelenoViolence.SetActive(false);
			CrvenoViolence.SetActive(true);
		}
		else
		{
			ViolenceMode=true;
			ZelenoViolence.SetActive(true);
			CrvenoViolence.SetActive(false);
		}

	}
	/// <summary>
	/// Sets rather than flips, so a drag that ends on the side already matching the mode leaves it
	/// unchanged.
	/// </summary>
	public void PostaviChild(bool Ukljuci)
	{
		ChildMode = Ukljuci;
		
		if(ChildMode==true)
		{

			ZelenoChild.SetActive(true);
			CrvenoChild.SetActive(false);
		}
		
		else
		{
			ZelenoChild.SetActive(false);
			CrvenoChild.SetActive(true);
		}

	}
	public void PostaviViolence(bool Ukljuci)
	{
		ViolenceMode = Ukljuci;
		
		if(ViolenceMode==true)
		{

			ZelenoViolence.SetActive(true);
			CrvenoViolence.SetActive(false);
		}
		
		else
		{
			ZelenoViolence.SetActive(false);
			CrvenoViolence.SetActive(true);
		}

	}

	void Update()
	{
		// Escape saves the settings before asking KontrolaSve to switch with "0".
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			SacuvajPodesavanja ();
			GameObject.Find("KontrolaSve").SendMessage("UkljuciEkran", "0");
		}
		if (Input.GetMouseButtonDown(0)) { //Initial Player's touch
			rez = RaycastFunct (Input.mousePosition);
			// Names containing SliderHolder skip this branch, so they reach the slider branches
			// below.
			if(rez!=string.Empty && !rez.Contains("SliderHolder"))
			{
				AnimateButton(GameObject.Find(rez),1);
				
			}
			else if(rez=="ChildSliderHolder") {
				// Records the slider's x, the pointer's world x and the time, so a hold can drag
				// and the release can tell a tap from a drag.
				SliderPravi = SliderChild;
				PocetnaSliderChild = SliderChild.transform.localPosition.x;
				PocetnaMisX = HudCamera.ScreenToWorldPoint(Input.mousePosition).x;
				vremezaklik=Time.realtimeSinceStartup;
				PoceoChild=true;
				Sta=1;
			}
			else if(rez=="ViolenceSliderHolder") {
				SliderPravi = SliderViolence;
				PocetnaSliderChild = SliderViolence.transform.localPosition.x;
				PocetnaMisX = HudCamera.ScreenToWorldPoint(Input.mousePosition).x;
				vremezaklik=Time.realtimeSinceStartup;
				PoceoViolence=true;
				Sta=2;
			}
			
		}
		else if (Input.GetMouseButton(0)) { //Initial Player's touch
			if(PoceoChild || PoceoViolence)
			{
				// New x is the start x plus the pointer's world-x movement since the press; e.g.
				// slider at -0.2 and pointer moved right 0.15 gives -0.05. The clamp keeps it on
				// the track, and MoveTowards limits each frame's step to 0.2.
				float gravChild = PocetnaSliderChild - (PocetnaMisX - HudCamera.ScreenToWorldPoint(Input.mousePosition).x);
				SliderPravi.transform.localPosition = Vector3.MoveTowards(SliderPravi.transform.localPosition, new Vector3(Mathf.Clamp (gravChild, -0.2f , 0.2f), SliderPravi.transform.localPosition.y, SliderPravi.transform.localPosition.z), 0.2f );
			}
			
		}
		else if (Input.GetMouseButtonUp (0)) { //Finished Touch
			// Set when the release counts as a tap, so the drag handling below does not also
			// change the mode.
			bool preskoci = false;
			if(rez!=string.Empty)
			{
				AnimateButton(GameObject.Find(rez),2);
				string rezStopped = RaycastFunct(Input.mousePosition);
				if(rez == rezStopped)
				{
					
					
					if(rezStopped=="xDugme")
					{
						GameObject.Find("ZvuciSve").SendMessage("PustiZvuk",25);
						SacuvajPodesavanja ();
						GameObject.Find("KontrolaSve").SendMessage("UkljuciEkran", "0");
					}
					
					else if(rezStopped=="HowToDugme")
					{
						GameObject.Find("ZvuciSve").SendMessage("PustiZvuk",25);
						SacuvajPodesavanja ();
						GameObject.Find("KontrolaSve").SendMessage("UkljuciEkran", "3");
					}
				  
					
					else if(rezStopped=="JezikDugme")
					{
						GameObject.Find("ZvuciSve").SendMessage("PustiZvuk",25);
						PromeniJezik ();		
					}
					
					else if(rezStopped=="RemoveDugme")
					{
						GameObject.Find("ZvuciSve").SendMessage("PustiZvuk",25);
					}
					
					else if(rezStopped=="ContactDugme")
					{
						GameObject.Find("ZvuciSve").SendMessage("PustiZvuk",25);
						GameObject.Find("KontrolaSve").SendMessage("UkljuciEkran", "2");
					}
					
					else if(rezStopped=="RestoreDugme")
					{
						GameObject.Find("ZvuciSve").SendMessage("PustiZvuk",25);
					}
					
					else if(rezStopped=="TutorialDugme")
					{
						GameObject.Find("ZvuciSve").SendMessage("PustiZvuk",25);
						Application.LoadLevel (1);
					}
					else if(rezStopped=="GoogleSignOutDugme")
					{
						GameObject.Find("ZvuciSve").SendMessage("PustiZvuk",25);
						GameObject.Find("GooglePlay").SendMessage ("IzlogujSe");
						// Sign-out swaps the buttons right away; sign-in leaves them unchanged
						// here.
						SignInDugme.SetActive(true);
						SignOutDugme.SetActive(false);
					}
					else if(rezStopped=="GoogleSignInDugme")
					{
						GameObject.Find("ZvuciSve").SendMessage("PustiZvuk",25);
						GameObject.Find("GooglePlay").SendMessage ("LogujSe");
					}
					else if(rezStopped=="PrivacyDugme")
					{
						GameObject.Find("ZvuciSve").SendMessage("PustiZvuk",25);
						GameObject.Find("Komunikacija").SendMessage ("PrivacyPolicy");
					}
				}
			}
			
			// A release within 0.3 s of the slider press is a tap: it flips the grabbed mode,
			// clears its drag flag and starts the kliknuto snap; with no drag flag set, nothing
			// happens here.
			if (Time.realtimeSinceStartup - vremezaklik < 0.3f)
			{
				if(PoceoChild || PoceoViolence) {
					if(PoceoChild)
					{
						ToggleChildMode ();
						PoceoChild=false;
					}
					else if(PoceoViolence)
					{
						ToggleViolence();
						PoceoViolence=false;
					}
					kliknuto = true;                //kliknuto dugme
					pushteno=false;
					preskoci = true;
				}
			}
			
			// A longer hold is a drag: the mode follows the side of centre at release, e.g. x
			// -0.05 turns it off and x 0.0 turns it on, then pushteno snaps the slider to that
			// end.
			if(!preskoci && (PoceoChild || PoceoViolence))
			{
				pushteno=true;
				kliknuto=false;
				if(SliderPravi.transform.localPosition.x < 0f)
				{
					if(PoceoChild)
					{
						PostaviChild(false);
					}
					else
					{
						PostaviViolence(false);
					}
				}
				else
				{
					if(PoceoChild)
					{
						PostaviChild(true);
					}
					else
					{
						PostaviViolence(true);
					}
				}
				PoceoChild=false;
				PoceoViolence=false;
			}
			
			
			
		}

		// After a tap, moves the slider 0.1 per frame toward the end that matches the new mode;
		// MoveTowards returns the exact target once within one step, so the equality check to 0.2
		// is reached.
		if (kliknuto) { //animiramo dugme levo desno
			if (VratiTrenutni ()) {
				SliderPravi.transform.localPosition  = Vector3.MoveTowards(SliderPravi.transform.localPosition,  new Vector3(0.2f, SliderPravi.transform.localPosition.y, SliderPravi.transform.localPosition.z), 0.1f );
			} else {
				SliderPravi.transform.localPosition  = Vector3.MoveTowards(SliderPravi.transform.localPosition,  new Vector3(-0.2f, SliderPravi.transform.localPosition.y, SliderPravi.transform.localPosition.z), 0.1f );
			}
			if (Mathf.Abs (SliderPravi.transform.localPosition . x) == 0.2f) {
				kliknuto = false;
			}
		}
		// After a drag, finishes the move to the end on the side where the slider was released.
		if (pushteno) { //animiramo dugme levo desno
			if(SliderPravi.transform.localPosition.x < 0f)
			{
				SliderPravi.transform.localPosition  = Vector3.MoveTowards(SliderPravi.transform.localPosition,  new Vector3(-0.2f, SliderPravi.transform.localPosition.y, SliderPravi.transform.localPosition.z), 0.1f );
			}
			else
			{
				SliderPravi.transform.localPosition  = Vector3.MoveTowards(SliderPravi.transform.localPosition,  new Vector3(0.2f, SliderPravi.transform.localPosition.y, SliderPravi.transform.localPosition.z), 0.1f );
			}
			if (Mathf.Abs (SliderPravi.transform.localPosition . x) == 0.2f) {
				pushteno = false;
			}
		}
		
		
	}
	
	/// <summary>
	/// Mode of the slider grabbed last, chosen by Sta; false before any slider press.
	/// </summary>
	public bool VratiTrenutni()
	{
		if (Sta == 1) {
			return ChildMode;
		}
		else if(Sta == 2) {
			return ViolenceMode;
		}
		else 
		{
			return false;				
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
		Ray ray = HudCamera.ScreenPointToRay (tach + (Vector3.forward * 4.71f));
		if (Physics.Raycast (ray, out hit, 30f)) {
			return hit.transform.name;
		} else {
			return string.Empty;
		}
		
		
	}
	

}
