using UnityEngine;

public class KontrolaJumper : MonoBehaviour {
	public AudioSource ObicanSkok;
	public AudioSource TrampolinaSkok;
	public AudioSource RaketaSound;
	public AudioSource GameOver;

     //za restart
	public GameObject KrajEkran;
	public TextMesh Score;
	public TextMesh Highscore;
	//
	public TextMesh TrenutniScore;
	private float PomScore;
	//
	public GameObject RaketaGlavna;
	//
	public GameObject Karakter;
	private bool DugmeDole=false;
	//
	private float brzina=0;
	private float Granica;
	//
	float GyroSpeed = 0.0f;
	private bool RaketaAktivna=false;
	private float vreme=0.0f;
	private bool Mrtav=false;

	private string rez;
	public GameObject PauzaMeni;
	public GameObject HUD;
	private bool poceo=false;
	public GameObject Objashnjenje;

	public void Raketa()//daaktivira se ako pokupi raketu
	{
		if (!RaketaAktivna) {
			RaketaAktivna = true;
			RaketaSound.Play ();
			RaketaGlavna.SetActive (true);
			Karakter.GetComponent<Rigidbody> ().useGravity = false;
			Karakter.GetComponent<Rigidbody>().velocity =new Vector3(Karakter.GetComponent<Rigidbody>().velocity.x, 15, 0);
		}
		CancelInvoke ("UgasiRaketu");
		Invoke ("UgasiRaketu", 7);
		}

	public void UgasiRaketu() //iskljucuje posle 7 sekundi raketu
	{
		RaketaGlavna.SetActive (false);
		Karakter.GetComponent<Rigidbody> ().useGravity = true;
		RaketaAktivna = false;
	}

	public void Poginuo()
	
	{
		if (!RaketaAktivna && !Mrtav) { // ako je aktivna raketa nemoze da umre 
			Mrtav = true;
			GameOver.Play ();
			Debug.Log ("kraj");
			Karakter.GetComponent<Rigidbody> ().isKinematic = true; // da bi karakter stao
			Karakter.SetActive (false);
			if (PlayerPrefs.HasKey ("HighscoreJumper")) {

				float hm = PlayerPrefs.GetFloat ("HighscoreJumper");
				if (hm < PomScore) {
					PlayerPrefs.SetFloat ("HighscoreJumper", PomScore);
					Highscore.text = PomScore.ToString ("F");
					// Refrakter skripta za snimanjeLeader boarda
					GameObject.Find ("GooglePlay").GetComponent<GPlaySkripta> ().PublishScore (3, (int)PomScore);
				} else {
					Highscore.text = (hm).ToString ("F");
				}

				Score.text = PomScore.ToString ("F");

			} else {
				PlayerPrefs.SetFloat ("HighscoreJumper", PomScore);
				Highscore.text = PomScore.ToString ("F");
				Score.text = PomScore.ToString ("F");
				// Refrakter skripta za snimanjeLeader boarda
				GameObject.Find ("GooglePlay").GetComponent<GPlaySkripta> ().PublishScore (3, (int)PomScore);
			}
			KrajEkran.SetActive(true);
		}
	}

	void Start () {
		GameObject.Find("AchCounter").SendMessage("PovecajJump");
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Granica = Camera.main.ScreenToWorldPoint (new Vector3 (0, 0, 0)).x;
		Physics.gravity = new Vector3 (0,-10.5f, 0); // gravitacija je niza da sporije lagano pada	
	}
	//triger kutije kroz koji prolazi i dobija silu
	// a = brzina na x osi => da bi skocio u stranu i pokupio nesto iz igre
	//prosledjuje se koji trigger je dat
	public void ProsaoKroz(GameObject koji)
	{
		float a =  Karakter.GetComponent<Rigidbody>().velocity.x; // x osa brzine
		if (Karakter.GetComponent<Rigidbody> ().velocity.y < 0) { // treba da ide u dole 
			if (koji.name == "Platforma") { //ostale treba da se nevide kada idu pored toga

				koji.SetActive(false);
			}
			else{
			Debug.Log("prosao kroz kontrola");
			Karakter.GetComponent<Rigidbody> ().velocity = new Vector3 (0, 0, 0); // staje mu brzina
			Karakter.GetComponent<Rigidbody> ().isKinematic = true; // da se ni trza (fixuje ga)
			Karakter.GetComponent<Rigidbody> ().isKinematic = false; // a ova da bi proradilo
			if(koji.name =="Odskocna"){ // proverava da li je trampolina
				TrampolinaSkok.Play(); // aktivira zvuk i silu koja j mnogo jaca (200)
				Karakter.GetComponent<Rigidbody> ().AddForce (new Vector3 (a*3, 200, 0), ForceMode.Impulse);
			}else{
				ObicanSkok.Play(); // prolazi normalna sila 130
				Karakter.GetComponent<Rigidbody> ().AddForce (new Vector3 (a*3, 130, 0), ForceMode.Impulse);

			}

		}
		}
	}

	void OnApplicationPause(bool paused)
	{
		if (paused) { // trigeruje se pri izlaskau apliakciku, aktivira pauzu
			if(!Mrtav){
				Time.timeScale =0;
				HUD.SetActive(false);
				PauzaMeni.SetActive(true);
			}
		}
	}

	void FixedUpdate (){
		
		if (Time.time - vreme > 0.1f) { // Za score potrebno da se stalno menja za pauzu da ne bude uvek na 0.01s
			if (PomScore < Karakter.transform.position.y) {
				vreme = Time.time;
				PomScore = Karakter.transform.position.y; // povecava ga za svaki put posebno
				TrenutniScore.text = PomScore.ToString ("F"); // upisuje u text
			}
		}

		Vector3 dir = Vector3.zero;
		dir.x = -Input.acceleration.y;
		dir.z = Input.acceleration.x;

		if (dir.sqrMagnitude > 1){
			dir.Normalize();
		}
			
		float pravac = Mathf.Clamp(dir.z/6, -0.8f, 0.8f);

		if (!Mrtav && poceo) {
			Karakter.transform.Translate (pravac, 0, 0);
		}
		//graniceEskran
		if (Karakter.transform.position.x < Granica) {
			Karakter.transform.position=new Vector3(-Granica, Karakter.transform.position.y,Karakter.transform.position.z);
		}
		else if (Karakter.transform.position.x > -Granica) {
			Karakter.transform.position=new Vector3(Granica, Karakter.transform.position.y,Karakter.transform.position.z);
		}
	}

	// Ulaz se cita svaki frejm, ne u koraku fizike
	void Update (){
		//korisitmo kada Eskejp tastera koji na ?androidu predstavlja back // kada god je u normalnom radu a ne mrtav
		if (Input.GetKeyUp (KeyCode.Escape) && !Mrtav) { 
			Time.timeScale =0;
			HUD.SetActive(false);
			PauzaMeni.SetActive(true);
		}

		if (Input.GetMouseButtonDown (0)) {
			rez = RaycastFunct (Input.mousePosition);
			if (rez != string.Empty) {
				AnimateButton (GameObject.Find (rez), 1);
			}
		}
		else if (Input.GetMouseButtonUp (0)) {
			if(!poceo)
			{
				poceo = true;
				Objashnjenje.SetActive(false);

				Karakter.GetComponent<Rigidbody> ().isKinematic = false; 
			}
			if (rez != string.Empty) {
				AnimateButton (GameObject.Find (rez), 2);
				string rez2 = RaycastFunct (Input.mousePosition);
				if(rez == rez2)
				{
					if(rez2 == "PauzaDugme" && !Mrtav)
					{
						Time.timeScale =0;
						HUD.SetActive(false);
						PauzaMeni.SetActive(true);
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
		Vector3 fwd = tach + Vector3.forward * 4.71f;
		Ray ray =  Camera.main.ScreenPointToRay (fwd);
		
		if (Physics.Raycast(ray, out hit, 30.0f))
		{
			return hit.transform.name;
		}
		return  string.Empty;
	}
	
}
