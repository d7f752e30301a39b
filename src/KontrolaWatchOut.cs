/*
 * Runs a two-sided tap game. Each round one side shows its big piece and the other its small one,
 * while Levo slides right and Desno slides left every frame. A tap on either half plays that
 * side's jump, once per side per round. The first tap starts a one-second scoring check, KrajJedne
 * from other objects starts the next round, and Poginuo ends the game.
 */
using UnityEngine;
using System.Collections;

public class KontrolaWatchOut : MonoBehaviour {
	/// <summary>
	/// Units moved per Update call; it rises by 0.003 every fifth point.
	/// </summary>
	private float Brzina = 0.06f;
	private bool prva=true;
	public AudioSource GameOver;
	public AudioSource Jump;



	public SpriteRenderer Belo;
	public SpriteRenderer Sivo;

	public SpriteRenderer Belo2;
	public SpriteRenderer Sivo2;

	public GameObject PrvaPozadina;
	public GameObject DrugaPozadina;

	public Color[] Boje;

	public TextMesh Brojka;
	int broj=0;


	public Transform Levo;
	public Transform Desno;

	public GameObject[] Delovi;

	/// <summary>
	/// Each is 0 or 1, which allows one jump per side until Nova clears both.
	/// </summary>
	int BrojKlikaLevo=0;
	int BrojKlikaDesno=0;

	/// <summary>
	/// True when the left side has the big piece; it decides which of Delovi KlikLevo and KlikDesno
	/// animate.
	/// </summary>
	bool LevoVeliki=false;

	bool Kraj=false;
	public GameObject KrajEkran;

	public TextMesh ScoreText;
	public TextMesh HighscoreText;


	// Use this for initialization
	void Start () {

		// The integer Range excludes 100, so values 0 to 49 out of 0 to 99 give an even split.
		if(Random.Range (0,100) < 50){
			PustiLevoVeliki ();
		}else{
			PustiDesnoVeliki ();
		}
	}


	//Referenca na kameru ide preko Camera.main

	int BojaPoRedu=0;
	public void PromeniBoju(){
		// Cycles from 0 to 7, so Boje needs eight colors; the backgrounds swap on each wrap to 0,
		// which happens every 40 points.
		BojaPoRedu++;
		if(BojaPoRedu==8){
			BojaPoRedu=0;
		}

		Belo.color = Boje[BojaPoRedu];
		Sivo.color = Boje[BojaPoRedu];
		
		Belo2.color = Boje[BojaPoRedu];
		Sivo2.color = Boje[BojaPoRedu];

		if(BojaPoRedu==0){
			if(prva){
				prva=false;
				PrvaPozadina.SetActive (false);
				DrugaPozadina.SetActive (true);
			}else{
				prva=true;
				PrvaPozadina.SetActive (true);
				DrugaPozadina.SetActive (false);
			}
		}

	}
	public void Poginuo(){
		Debug.Log ("Kraj");
		GameOver.Play ();
		// Set first so that pending coroutines and taps stop scoring.
		Kraj=true;
		ScoreText.text = broj.ToString ();
		
		// Without a saved key even a score of 0 is stored and published; otherwise only a strictly
		// higher score is.
		if(PlayerPrefs.HasKey ("HighScoreWatch")){
			int Regular=PlayerPrefs.GetInt ("HighScoreWatch");
			if(Regular<broj){
				HighscoreText.text=broj.ToString ();
				PlayerPrefs.SetInt("HighScoreWatch",broj);
				GameObject.Find ("GooglePlay").GetComponent<GPlaySkripta>().PublishScore (5,broj);
			}else{
				HighscoreText.text= Regular.ToString();
			}
		}else{
			HighscoreText.text= broj.ToString();
			PlayerPrefs.SetInt("HighScoreWatch",broj);
			GameObject.Find ("GooglePlay").GetComponent<GPlaySkripta>().PublishScore (5,broj);
		}
		StartCoroutine ("UpaliZadnji");
		


	}
	IEnumerator UpaliZadnji(){
		yield return new WaitForSeconds (1.0f);
		KrajEkran.SetActive (true);

	}


	IEnumerator ProveriSkok(){
		yield return new WaitForSeconds(1.0f);
		// A loss within a second of the round's first tap forfeits the point.
		if(!Kraj){
			broj++;
			if((broj%5 == 0)){
				PromeniBoju();
				Brzina = Brzina+0.003f;
			}
			Brojka.text=broj.ToString();
		}
	}



	bool Pauza=false;
	public GameObject PauzaEkran;
	public GameObject HUD;
	private void OnApplicationPause(bool paused){
		
		// timeScale 0 also holds WaitForSeconds coroutines.
		if(paused == true && Kraj==false && !PauzaEkran.transform.gameObject.activeInHierarchy){
			
			Debug.Log ("pauza");
			Pauza=true;
			Time.timeScale=0;
			PauzaEkran.SetActive (true);
			HUD.SetActive (false);
		}
	}




	string rez;
	void Update () {
		if(Input.GetMouseButtonDown(0)){

			// Both sides already jumped this round, so the tap is ignored.
			if(BrojKlikaLevo==1 && BrojKlikaDesno==1){

			}else{

				if(!Kraj && !PauzaEkran.transform.gameObject.activeInHierarchy){
				rez=RaycastFunct(Input.mousePosition);
				if(rez == "PauzaDugme"){
					//to je pauza		


					Debug.Log ("pauza");
					Pauza=true;
					Time.timeScale=0;
					PauzaEkran.SetActive (true);
					HUD.SetActive (false);


				}else if(Camera.main.ScreenToWorldPoint (Input.mousePosition).x < 0){
					//to je Levo
						if(BrojKlikaLevo == 0){
						Jump.Play();
						KlikLevo();
						BrojKlikaLevo++;

							//Level sa kliktom pocinje da se animira
						if(BrojKlikaDesno + BrojKlikaLevo == 1){
							// Only the round's first tap starts the scoring check.
							StartCoroutine("ProveriSkok");
						}
					}
				}else{

						if(BrojKlikaDesno == 0){
						Jump.Play();
						KlikDesno();
						BrojKlikaDesno++;
							if(BrojKlikaDesno + BrojKlikaLevo == 1){
								StartCoroutine("ProveriSkok");
							}
					}
				}
			}
			}

		}
		// Movement ignores timeScale, so this check is what freezes it during pause.
		if(!PauzaEkran.transform.gameObject.activeInHierarchy){

		if(Kraj == false){
			Levo.position = Vector3.MoveTowards(Levo.position, new Vector3(1000f,Levo.position.y,0f), Brzina);
			Desno.position = Vector3.MoveTowards(Desno.position, new Vector3(-1000f,Desno.position.y,0f), Brzina);
		}else{
			// After a loss only the big side keeps moving.
			if(LevoVeliki){
				Levo.position = Vector3.MoveTowards(Levo.position, new Vector3(1000f,Levo.position.y,0f), Brzina);
			}else{
				Desno.position = Vector3.MoveTowards(Desno.position, new Vector3(-1000f,Desno.position.y,0f), Brzina);
			}
		}

	}




	}


	public void PocniOpet(){
		// Kraj is cleared before VratiPozicije because that method does nothing while Kraj is
		// true.
		Kraj = false;
		Brzina = 0.06f;
		VratiPozicije ();
		broj = 0;
		Brojka.text="0";
		BrojKlikaLevo=0;
		BrojKlikaDesno=0;
	}


	public void KlikLevo(){
		Debug.Log ("KlikLevo");
		if(LevoVeliki){
			//Veliki jump
			Delovi[0].GetComponent<Animation>().Play("Skok");
			
		}else{
			Delovi [1].GetComponent<Animation>().Play("Skok");
			//Mali jump
		}
	}


	public void KrajJedne(){
		if(Kraj == false){
			StartCoroutine("Nova");
		}

	}
	//Da sacakmo tokom animacije da bi se sklopilo kao sto treba
	IEnumerator Nova(){

		// Wait before the next round: 0.5 s below 5 points, 0.4 s for 5 to 9, else 0.03 s.
		if(broj < 5){
			yield return new WaitForSeconds(0.5f);
		}else if(broj < 10){
			yield return new WaitForSeconds (0.4f);
		}else{
			yield return new WaitForSeconds (0.03f);
		}

		// Rechecked because a loss may land during the wait.
		if(Kraj == false){
			BrojKlikaLevo=0;
			BrojKlikaDesno=0;
			//Biraj random koja pocinje prva
			if(Random.Range (0,100) < 50){
				PustiLevoVeliki ();
			}else{
				PustiDesnoVeliki();
			}
				
		}
	}

	public void KlikDesno(){
	//Klik desno je animacija samo za DESNO
		if(LevoVeliki){
			//Mali jump
			Delovi[3].GetComponent<Animation>().Play("Skok");
		}else{
			Delovi[2].GetComponent<Animation>().Play("Skok");
			//Veliki jump
		}
	}

	public void VratiPozicije(){
		//Delovi i side treba da se vrate u pozicije
		//Set na kontroli pokretanje igrice default
		if(Kraj == false){
			// Left pieces go to local x -2.55 and right pieces to 2.55.
			Delovi[0].transform.localPosition = new Vector3(-2.55f,0,0);
			Delovi[1].transform.localPosition = new Vector3(-2.55f,0,0);
			Delovi[2].transform.localPosition = new Vector3(2.55f,0,0);
			Delovi[3].transform.localPosition = new Vector3(2.55f,0,0);
			Levo.position=new Vector3(0,-1.5f,0);
			Desno.position=new Vector3(0,-1.5f,0);



		}
	}

	public void PustiDesnoVeliki(){
		LevoVeliki=false;

		VratiPozicije ();

		// Delovi holds 0 big left, 1 small left, 2 big right, 3 small right.
		Delovi[0].SetActive (false);
		Delovi[1].SetActive (true);
		Delovi[2].SetActive (true);
		Delovi[3].SetActive (false);

	}
	public void PustiLevoVeliki(){
		LevoVeliki=true;

		VratiPozicije ();

		Delovi[0].SetActive(true);
		Delovi[1].SetActive(false);
		Delovi[2].SetActive(false);
		Delovi[3].SetActive(true);

	}

	string RaycastFunct(Vector3 tach){
		RaycastHit hit;
		Ray ray = Camera.main.ScreenPointToRay(tach + Vector3.forward * 4.71f);	
		
		// Returns the name of the first collider within 30 units, or empty if nothing is hit.
		if(Physics.Raycast(ray, out hit, 30f)){
			return hit.transform.name;
		}
		return string.Empty;
		
	}
}
