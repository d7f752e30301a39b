/*
 * Runs a gravity-flip runner: the character is pushed along x, and each tap or A key reverses
 * world gravity and mirrors the character vertically. Distance on x is the score, and every 35
 * units raise speed and gravity strength. On death it freezes the character, stores and publishes
 * a high score, and shows the end screen; pausing stops time and swaps the HUD for a pause screen.
 */
using UnityEngine;
using System.Collections;

public class KontrolaGravitacija : MonoBehaviour {
	public AudioSource GoreZvuk;
	public AudioSource DoleZvuk;
	public AudioSource GameOver;
	public GameObject Karakter;
	/// <summary>
	/// Static so other scripts can read or clear it; while true, taps do not flip gravity.
	/// </summary>
	public static bool PauzaGravity = false;
	/// <summary>
	/// True while gravity points down; PromeniGravitaciju and PovecajBrzinu use it to choose the
	/// sign of gravity.
	/// </summary>
	private bool GravityDole = true;
	private bool Kraj = false;
	public TextMesh Score;
	public TextMesh HighScore;
	private float metri;
	public GameObject KrajEkran;
	/// <summary>
	/// Magnitude only; the sign comes from GravityDole, and each speed step adds 2.
	/// </summary>
	private float gravity = 30;
	private float brzina = 5;
	public TextMesh CurrentScore;
	/// <summary>
	/// Counts 35-unit distance steps; crossing x = 35 makes it 2 and the next step comes at x = 70.
	/// </summary>
	private int PomCount = 1;
	/// <summary>
	/// Furthest x shown so far, so the live score text follows forward progress.
	/// </summary>
	private float PomocnaPoz;

	public GameObject HUD;
	public GameObject PauzaEkran;

	private string rez;
	private bool Poceo = false;
	public GameObject Objashnjenje;

	void Start () {
		Physics.gravity = new Vector3 (0, -gravity, 0);
		Karakter.GetComponent<Rigidbody> ().velocity =new Vector3 (4, 0, 0);
	}
	
	public void Poginuo()
	{
		// Guards against a second kill trigger replaying the sound or rewriting the score.
		if (!Kraj) {
			Kraj =true;
			GameOver.Play ();

			// Freezing x, z and rotation leaves only vertical motion under gravity.
			Karakter.GetComponent<Rigidbody>().constraints =RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
			metri = Karakter.transform.position.x;
			Score.text = metri.ToString ("F");
			
			if(PlayerPrefs.HasKey("HighScoreGravity"))
			{
				float hm = PlayerPrefs.GetFloat("HighScoreGravity");
				if(metri > hm)
				{
					PlayerPrefs.SetFloat("HighScoreGravity" , metri);
					HighScore.text = Score.text;
					
					//LEADER BORD
					GameObject.Find("GooglePlay").GetComponent<GPlaySkripta>().PublishScore(4, (int)metri);
				}
				else
				{
					HighScore.text = (hm).ToString ("F");
				}
			}
			else
			{
				HighScore.text = Score.text;
				PlayerPrefs.SetFloat("HighScoreGravity" , metri);
				//LEADER BORD
				GameObject.Find("GooglePlay").GetComponent<GPlaySkripta>().PublishScore(4, (int)metri);
			}

			// Deactivates the character one second after death while the end screen is already
			// shown.
			StartCoroutine("UgasiKarakter");
			KrajEkran.SetActive(true);

		}
	}

	IEnumerator UgasiKarakter()
	{
		yield return new WaitForSeconds(1f);
		Karakter.SetActive (false);
	}

	public void PovecajBrzinu()
	{
		Debug.Log ("povecavam brzinu");
		// Example: after the first step speed is 5.2 and gravity 32.
		brzina += 0.2f;
		gravity += 2;
		// Velocity is replaced outright, so any vertical speed at this moment is dropped.
		Karakter.GetComponent<Rigidbody> ().velocity =new Vector3 (brzina, 0, 0);
		if (!GravityDole) {
			Physics.gravity = new Vector3 (0, gravity, 0);
			
		} else {
			Physics.gravity = new Vector3 (0, -gravity, 0);
			
		}
		
	}

	void OnApplicationPause(bool paused)
	{
		if (paused) { // trigeruje se pri izlaskau apliakciku, aktivira pauzu
			if(!Kraj)
			{
				PauzaGravity = true;
				Time.timeScale =0;
				HUD.SetActive(false);
				PauzaEkran.SetActive(true);
			}
		}
	}

	// Update is called once per frame
	void Update () {
	
		// Refreshes when x is ahead of or less than 0.05 behind the last shown value, so the shown
		// value can step back slightly.
		if (Karakter.transform.position.x+0.05f > PomocnaPoz) {
			PomocnaPoz = Karakter.transform.position.x;
			CurrentScore.text = (Karakter.transform.position.x).ToString ("F");
		}


		//mogu i dugmici na ekranu
		if (Input.GetKeyUp (KeyCode.A)) { // A = pritisnuto levo dugme
			PromeniGravitaciju();
		}

		if (Input.GetKeyUp (KeyCode.Escape)&& !Kraj) {
			PauzaGravity = true;
			Time.timeScale =0;
			HUD.SetActive(false);
			PauzaEkran.SetActive(true);
			}

		if (Karakter.transform.position.x > PomCount * 35) {
			PomCount++;
			PovecajBrzinu();
		}

		// The press records which named collider is under the pointer, and the release compares
		// against it.
		if (Input.GetMouseButtonDown (0)) {
			rez = RaycastFunct (Input.mousePosition);
			if (rez != string.Empty) {
				AnimateButton (GameObject.Find (rez), 1);
			}
		}
		else if (Input.GetMouseButtonUp (0)) {
			// The first release only starts the run: it hides the instructions and activates the
			// character without flipping.
			if(!Poceo)
			{
				Poceo = true;
				Objashnjenje.SetActive(false);

				Karakter.SetActive(true);
			}
			else if (rez != string.Empty) {
				// A release whose press hit nothing does nothing here, so only presses that land
				// on some collider lead to a flip.
				AnimateButton (GameObject.Find (rez), 2);
				string rez2 = RaycastFunct (Input.mousePosition);
				// Released on the same object it was pressed on: pause if that is the pause
				// button, otherwise flip.
				if (rez == rez2) {
					if(rez2 == "PauzaDugme" &&!Kraj){
						PauzaGravity = true;
						Time.timeScale =0;
						HUD.SetActive(false);
						PauzaEkran.SetActive(true);
					}
					else{
						if(!Kraj && !PauzaGravity)
						PromeniGravitaciju();
						}
				}
				else{
					// A press that slid off to another object still counts as a flip.
					if(!Kraj && !PauzaGravity)
						PromeniGravitaciju();
				}
			
			}
		}
	}

	private void PromeniGravitaciju()
	{
		// Flipping up sets gravity upward and mirrors the character on y; the other branch
		// restores both.
		if (GravityDole) {
			GravityDole = false;
			DoleZvuk.Play ();
			Physics.gravity = new Vector3 (0, (gravity), 0);
			Karakter.transform.localScale = new Vector3(1, -1, 1);
		} else {
			GravityDole = true;
			GoreZvuk.Play ();
			Physics.gravity = new Vector3 (0, -gravity, 0);
			Karakter.transform.localScale = new Vector3(1, 1, 1);
		}
	}

	void AnimateButton(GameObject btn, int Onoff)
	{
	}


	/// <summary>
	/// Casts a ray from the tap point up to 30 units and returns the hit object's name, or an empty
	/// string when nothing is hit.
	/// </summary>
	string RaycastFunct(Vector3 tach)
	{
		RaycastHit hit;
		Vector3 fwd = tach + Vector3.forward * 4.71f;
		Ray ray =  Camera.main.ScreenPointToRay(fwd);
		
		if (Physics.Raycast(ray, out hit, 30.0f))
		{
			return  hit.transform.name;
		}
		return string.Empty;
	}
}
