/*
 * Drives a cat character's reactions to taps, holds, slaps, swipes, device shakes and the Q–T
 * keys. Update reads input each frame, raycasts the press and release points to learn which
 * collider was touched, and maps the gesture to an Animator trigger index and a sound index.
 * PustiAnimaciju fires the trigger and restarts Cekaj, which waits the matching DuzineAnimacije
 * time, fires Trigeri[24] and sets mozeanimacija back to true. While mozeanimacija is false,
 * presses, releases, shakes and the Q–T animations are ignored. Gesture flags set on press are
 * read on release and then cleared.
 */
using UnityEngine;
using System.Collections;

public class KontrolaMacke : MonoBehaviour {
    public int BrojAnimacija;
	/// <summary>
	/// Clip names played on Skaliranje by the swipe handlers when the random roll skips the trigger
	/// animation: index 0 for up, 1 down, 2 left, 3 right.
	/// </summary>
	private string[] AnimSkaliranje={"ScaleUp","ScaleDown","ScaleLeft","ScaleRight"};

	/// <summary>
	/// Input gate. It is closed by PustiAnimaciju, the shake branch, PremiumAnimacije and
	/// OnemoguciKlik, and reopened by Cekaj, OnEnable, OmoguciKlik and UgashenoSnimanje.
	/// </summary>
	private bool mozeanimacija=true;
	/// <summary>
	/// The first OnEnable only clears this flag, so Cekaj is not started then. Every later enable
	/// runs Cekaj after 0.05 s, which fires the Trigeri[24] trigger and may show SlushanjeObjekat.
	/// </summary>
	private bool prviput=true;//da se ne pali sam cekaj sa on enable;


    public GameObject StakloSve;
    public GameObject Kokos;
    public GameObject Banana;
    public GameObject Obruc;
    public GameObject Prdez;
    public GameObject Duga;
	private bool poolMyFinger; 
	public GameObject Spavanje;
    public GameObject Greb;
    public Color[] Boje;
    public Animation Skaliranje;
	public GameObject Mleko;
	public GameObject Truba;
	public string[] Trigeri;
	/// <summary>
	/// Indexed in parallel with Trigeri by PustiAnimaciju. Both arrays must cover every index
	/// passed to it (up to 23 here), and Trigeri also needs index 24 for Cekaj.
	/// </summary>
	public float[] DuzineAnimacije; // koliko treba da traje animacija
	public Animator MackaAnim;
	public Collider[] ViolenceColiders;
	public GameObject SlushanjeObjekat;
	private bool Premium;
	//Swipe

	bool PoceoSamarLevo=false;
	bool PoceoSamarDesno=false;
	bool PoceoSamarSredina=false;
	
	bool SmejeSe=false;
	bool PoceoSwipe=false; // za klizanja
	bool PoceoStomak=false; // za cupkanje
	Vector3 PozicijaMisPocetna; // da bismo znal u kom pravcu je da klizne
	float PozicijaX; // a ovde je pozicija samo X kod samara
	//Swipe
	float VremeSwipe;
	float Sirina;
	float Visina;
	string rez;
	public Transform Rep;
	public GameObject[] Efekti;
    float Dir;
	// Use this for initialization
	void Start () {

		// Cached once at Start. Svajpovi's thresholds are a third of this width and a fifth of the
		// height.
		Sirina=Screen.width;
		Visina=Screen.height;

	}
	public void OnEnable()
	{
        BrojAnimacija = 0;
		mozeanimacija=true;
		if(!prviput)
		{
			StopCoroutine("Cekaj");
			StartCoroutine("Cekaj",0.05f);
		}
		else
		{
			prviput=false;
		}
	}
	public void OnemoguciKlik()
	{
		mozeanimacija=false;
	}
	public void OmoguciKlik()
	{
		mozeanimacija=true;
	}
	// Update is called once per frame
	void Update () {
        // Horizontal acceleration in g. A magnitude above 1.7 counts as a shake, which plays the
        // same sound 3 and animation 16 pair as PijeMleko.
        Dir = Input.acceleration.x;
        if (Mathf.Abs(Dir) > 1.7f)
        {
            Debug.Log("Shake");

            if (mozeanimacija)
            {
                if (SlushanjeObjekat.activeInHierarchy == true)
                {
                    SlushanjeObjekat.SetActive(false);
                }
                StopCoroutine("Cekaj");
                mozeanimacija = false;
                PustiZvuk(3);
                PustiAnimaciju(16);
            }
        }
        

        // Else-if chain, so at most one of keys Q, W, E, R, T (options 0–4) is handled per frame.
        if (Input.GetKeyUp(KeyCode.Q))
        {
            PremiumAnimacije(0);
        }
        else if (Input.GetKeyUp(KeyCode.W))
		{
            PremiumAnimacije(1);
		}
		else if(Input.GetKeyUp(KeyCode.E))
        {
            PremiumAnimacije(2);
        }
        else if ( Input.GetKeyUp(KeyCode.R ))
        {
            PremiumAnimacije(3);
        }
        else if  (Input.GetKeyUp(KeyCode.T))
        {
            PremiumAnimacije(4);
        }
	    // The press cancels a pending laugh check and the Cekaj timer so the trigger at index 24
	    // cannot fire mid-gesture. rez then holds the name of the collider under the pointer.
	    if(Input.GetMouseButtonDown(0)&& mozeanimacija)// uzme poziciju klika
	    {
			SmejeSe=false;
			StopCoroutine("ProveriStomak");
			StopCoroutine("Cekaj");
			Spavanje.SetActive(false);
			if(SlushanjeObjekat.activeInHierarchy==true)
			{
				SlushanjeObjekat.SetActive(false);
			}
			rez=RaycastFunct(Input.mousePosition); // raycastuje na cilindar

			// A hold on the stomach starts ProveriStomak, which begins laughing if the pointer is
			// still there 0.55 s later. The start position is kept in case the finger slides off
			// instead.
			if(rez=="Stomak")//otpocnemo cupkanje
			{
				PoceoStomak=true;
				PozicijaMisPocetna=Input.mousePosition;
				VremeSwipe=Time.realtimeSinceStartup;
				StartCoroutine("ProveriStomak");
			}
			else if(rez=="Levo") // otpocne samarenje
			{
				PoceoSamarLevo=true;
				PozicijaX=Input.mousePosition.x; // uzme poziciju tog klika na X osi
			}
			else if(rez=="Desno") // otpocne samarenje
			{
				PoceoSamarDesno=true;
				PozicijaX=Input.mousePosition.x; // uzme poziciju tog klika na X osi
			}
			else if(rez=="Sredina") // otpocne samarenje
            {
                
			  PoceoSamarSredina=true;
				PozicijaX=Input.mousePosition.x; // uzme poziciju tog klika na X osi
            }
			else if(rez==string.Empty) // otpocne swipe
			{
				Debug.Log("Swipe");
				PoceoSwipe=true;
				PozicijaMisPocetna=Input.mousePosition;
				VremeSwipe=Time.realtimeSinceStartup;
			}
	    }
		else if (Input.GetMouseButtonUp(0)&& mozeanimacija)// uzme poziciju klika
		{
			// Stopping the check here means a stomach hold shorter than 0.55 s never starts
			// laughing.
			StopCoroutine("ProveriStomak");
			 string rezmouseUp=RaycastFunct(Input.mousePosition);
			Debug.Log("klik na "+rezmouseUp);
			if(PoceoSwipe)
			{
				// Only quick swipes count. For example, a 0.3 s release 700 px left of the start
				// on a 1920 px wide screen beats the 640 px threshold.
				if(Time.realtimeSinceStartup-VremeSwipe<0.5f)
				{
					Svajpovi(Input.mousePosition);
				}
			}
			else
			{
            
				// A left slap needs the release to the right of the press. If it moves the other
				// way, none of the later branches match it, so nothing plays.
				if(PoceoSamarLevo && Input.mousePosition.x>PozicijaX) // samar sa leva
				{
					Debug.Log("Sa leva");
					SamarLevo();
				}
				else if(PoceoSamarDesno && Input.mousePosition.x<PozicijaX)// samar sa desna
				{
					Debug.Log("Sa Desna");
					SamarDesno();
				}
				else if(PoceoSamarSredina)
				{
					
					
					// Releasing on the middle collider gives a straight slap. Otherwise the X
					// direction decides, and an unchanged X falls to the right slap.
					if(rezmouseUp=="Sredina")
					{
						Debug.Log("Sredina");
						SamarPravo();
					}
                    
					else if(Input.mousePosition.x>PozicijaX)
					{
						Debug.Log("Sa Leva");
						SamarLevo();
					}
                    else 
					{
						Debug.Log("Sa Desna");
						SamarDesno();
					}
				}
				else if(SmejeSe)
				{
					PrekiniSmejanje();
				}

				else if(rez==rezmouseUp)
				{
					if(rezmouseUp=="Stomak" && !SmejeSe)
					{
						
						KlikNaStomak();
					}
					else if(rezmouseUp=="NogeLevo")
					{
						KlikNaNoge();
					}
					else if(rezmouseUp=="NogeDesno")
					{
						KlikNaNogeDesno();
					}
					else if(rezmouseUp=="RepColider")
					{
						PustiAnimaciju(6);
						PustiZvuk(6);
					}
				}
				else if(PoceoStomak) // poceo je cupkanje, ali je mis pomeren
				{
					PoceoStomak=false;
					Svajpovi(Input.mousePosition);
				}
			}
			if(SmejeSe) // ako se smeje jos
			{
				PrekiniSmejanje();
                
			}
			// Every gesture flag is cleared so the next press starts from a clean state.
			SmejeSe=false;
			PoceoSamarDesno=false;
			PoceoSamarLevo=false;
			PoceoSamarSredina=false;
			PoceoSwipe=false;
			PoceoStomak=false;
			rez=string.Empty;
		}
	}
	/// <summary>
	/// If the pointer is still over the stomach after 0.55 s, trigger 4 starts laughing and SmejeSe
	/// makes the release end it through PrekiniSmejanje (animation 5).
	/// </summary>
	IEnumerator ProveriStomak()
	{
		yield return new WaitForSeconds(.55f);
		if(RaycastFunct(Input.mousePosition)=="Stomak")
		{
			this.StopCoroutine("Cekaj");
			if(SlushanjeObjekat.activeInHierarchy==true)
			{
				SlushanjeObjekat.SetActive(false);
			}
			SmejeSe=true;
			PocniSmejanje();
			Debug.Log("poceo smejanje");
		}
		else
		{
			SmejeSe=false;
		}
	}
	/// <summary>
	/// Restarting Cekaj by name replaces any pending timer, so only the newest animation's duration
	/// decides when input reopens.
	/// </summary>
	public void PustiAnimaciju(int animBroj) // samo onda pusta ne ceka da se ona zavrsi
	{
		this.StopCoroutine("Cekaj");
		mozeanimacija=false;
		MackaAnim.SetTrigger(Trigeri[animBroj]);
		
		this.StopCoroutine("Cekaj");
		this.StartCoroutine("Cekaj",DuzineAnimacije[animBroj]);
	}
	/// <summary>
	/// The second wait shows SlushanjeObjekat only if no new animation closed the gate in that 0.5
	/// s. Stopping Cekaj elsewhere cancels this step too.
	/// </summary>
	IEnumerator Cekaj(float duzina)
	{
		yield return new WaitForSeconds(duzina);
		MackaAnim.SetTrigger(Trigeri[24]);
		
		mozeanimacija=true;
		yield return new WaitForSeconds(0.5f);
		if(SlushanjeObjekat.activeInHierarchy==false && Premium==false && mozeanimacija==true)
		{
			SlushanjeObjekat.SetActive( true);
		}
	}
	/// <summary>
	/// The deltas are press minus release, so positive X means the pointer moved left and positive
	/// Y means it moved down. Horizontal wins first: on 1920x1080, moving 700 left and 300 down
	/// gives a left swipe, and anything under 640 and 216 does nothing.
	/// </summary>
	public void Svajpovi(Vector3 PozicijaMouseUp) // poziva se kad otpusti swipe i kad cupka, sa pozicijom Mouse UP
	{
		float Xpoz=PozicijaMisPocetna.x-PozicijaMouseUp.x;
		float Ypoz=PozicijaMisPocetna.y-PozicijaMouseUp.y;
		if(Xpoz>Sirina/3)
		{
            SvajpNaLevo();
		}
		else if(Xpoz<-(Sirina/3))
		{
            SvajpNaDesno();
		}
		else if(Ypoz>Visina/5)
		{
            SvajpNaDole();
		}
		else if(Ypoz<-(Visina/5))
		{
            SvajpNaGore();
		}
	}
	public void PocniSmejanje()
	{
		MackaAnim.SetTrigger(Trigeri[4]);
	}
	public void PrekiniSmejanje()
	{
		SmejeSe=false;
		PustiAnimaciju(5);
	}
	public void SvajpNaGore()
	{		

        Debug.Log("SvajpNaGore");
       
        // Range(0, 100) returns 0–99, so each branch has a 50% chance.
        if (UnityEngine.Random.Range(0, 100) < 50)
        {
            PustiZvuk(11);
            PustiAnimaciju(23);
        }

        else
        {
            PustiZvuk(16);
            Skaliranje.Play(AnimSkaliranje[0]);
            StopCoroutine("Cekaj");
            StartCoroutine("Cekaj",1.5f);
        }
	}
    /// <summary>
    /// Reopens input and, unless the cat is laughing, schedules Cekaj 1 s later.
    /// </summary>
    public void UgashenoSnimanje()
    {
        mozeanimacija = true;
        if (SmejeSe != true)
        {
            StopCoroutine("Cekaj");
            StartCoroutine("Cekaj", 1f);
        }
    }
    

	public void SvajpNaDole()
	{

         Debug.Log("SvajpNaDole");
        if (UnityEngine.Random.Range(0, 100) < 50)
        {
            StartCoroutine("Munja");
        }

        else 
        {

            PustiZvuk(17);
            Skaliranje.Play(AnimSkaliranje[1]);
            StopCoroutine("Cekaj");
            StartCoroutine("Cekaj",1.5f);
        }

	}
	/// <summary>
	/// Shows Kokos for 0.9 s while animation 15 and sound 8 play.
	/// </summary>
	IEnumerator Munja()
	{
       
        Kokos.SetActive(true);
        PustiAnimaciju(15);
        PustiZvuk(8);
        yield return new WaitForSeconds(0.9f);
        Kokos.SetActive(false);
    }

	public void SvajpNaLevo()
	{
		Debug.Log("SvajpNaLevo");
        if (UnityEngine.Random.Range(0, 100) < 50)
        {
            PustiZvuk(10);
            PustiAnimaciju(20);
        }

        else 
        {
            PustiZvuk(17);
            Skaliranje.Play(AnimSkaliranje[2]);
            StopCoroutine("Cekaj");
            StartCoroutine("Cekaj",1f);	
        }
	}
	public void SvajpNaDesno()
	{	
		Debug.Log("SvajpNaDesno");
         if (UnityEngine.Random.Range(0, 100) < 50)
        {
            PustiZvuk(10);
            PustiAnimaciju(20);
        }

        else 
        {



            PustiZvuk(17);
            Skaliranje.Play(AnimSkaliranje[3]);
            StopCoroutine("Cekaj");
            StartCoroutine("Cekaj",1f);
        }
	}

	/// <summary>
	/// Stucanje runs up to its first yield at once, so the animation and sound start within this
	/// call.
	/// </summary>
	public void KlikNaStomak()
	{
		StartCoroutine("Stucanje");
	}
	IEnumerator Stucanje()
	{
       
		PustiAnimaciju(18);
		PustiZvuk(9);
		yield return null;
	}
	public void KlikNaNoge()
	{
        PustiZvuk(5);
        PustiAnimaciju(8);
	}


    public void KlikNaNogeDesno()
    {

        PustiZvuk(5);
        PustiAnimaciju(7);
    }
	public void KlikNaRepLevo()
	{
        PustiZvuk(5);
        PustiAnimaciju(7);
	}
	
	public void KlikNaRepDesno()
	{
        PustiZvuk(5);
        PustiAnimaciju(6);
	}
	
	public void SamarPravo()
	{
		
        PustiZvuk(1); 
        PustiAnimaciju(12);
    }
	
	public void SamarLevo()
	{
		
        PustiZvuk(14); 
        PustiAnimaciju(11);
    }
	public void SamarDesno()
	{
		
        PustiZvuk(15); 
        PustiAnimaciju(10);
    }
	/// <summary>
	/// Runs only with the gate open. Values outside 0–4 match no case, which leaves the gate closed
	/// with no Cekaj pending.
	/// </summary>
	public void PremiumAnimacije(int Animacija)
	{
		Debug.Log("Zove premium");
		if(mozeanimacija)
		{
			Debug.Log("Pushta premium");
            mozeanimacija = false;
            StopCoroutine("Cekaj");
			switch(Animacija)
			{
			case 0:
				StartCoroutine("PijeMleko");
				break;
			case 1:
				StartCoroutine("SviraTrubu");
				break;
			case 2:
				StartCoroutine("Grebi");
				break;
			case 3:
				StartCoroutine("Aplauz");
				break;
			case 4:
				StartCoroutine("Namig");
				break;
			}
		}
	}
    void OnDisable()
    {
        if (Prdez != null)
            Prdez.SetActive(false);
    }
	/// <summary>
	/// Uses the literal trigger "Namigne" rather than Trigeri. The Cekaj started at 0.5 s reopens
	/// input at 3.5 s, when Obruc is also hidden.
	/// </summary>
	IEnumerator Namig()
	{
		StopCoroutine("Cekaj");
		MackaAnim.SetTrigger("Namigne");
		yield return new WaitForSeconds(0.5f);
		Obruc.SetActive(true);
		PustiZvuk(7);
		StartCoroutine("Cekaj" , 3f);
		yield return new WaitForSeconds(3f);
		Obruc.SetActive(false);
	}
	/// <summary>
	/// Banana stays visible for 4 s, and its sound starts 0.5 s in.
	/// </summary>
	IEnumerator Aplauz()
	{
        PustiAnimaciju(17);
        Banana.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        PustiZvuk(4);
        yield return new WaitForSeconds(3.5f);
        Banana.SetActive(false);

        yield return null;
	}
	/// <summary>
	/// Kokos is shown for 1.6 s, then StakloSve for 1 s.
	/// </summary>
	IEnumerator Grebi()
	{
		PustiAnimaciju(14);
		Kokos.SetActive(true);
		PustiZvuk(2);
		yield return new WaitForSeconds(1.6f);
		StakloSve.SetActive(true);
		Kokos.SetActive(false);
		yield return new WaitForSeconds(1f);
		StakloSve.SetActive(false);
	}
	IEnumerator PijeMleko()
	{
		PustiAnimaciju(16);
		PustiZvuk(3);
		yield return new WaitForSeconds(0.8f);
		

	}
	IEnumerator SviraTrubu()
	{
		Truba.SetActive(true);
		PustiAnimaciju(19);
		PustiZvuk(12);
		yield return new WaitForSeconds(2f);
		Truba.SetActive(false);
	}

	public void Smaranje()
	{
	}
    /// <summary>
    /// Returns the name of the first collider hit within 50 units, or an empty string. Callers
    /// compare these names, so renaming scene objects changes behaviour. It needs a camera tagged
    /// MainCamera.
    /// </summary>
    string RaycastFunct(Vector3 tach)
    {
        RaycastHit hit;
        Ray ray = Camera.main.ScreenPointToRay(tach + Vector3.forward * 4.71f);
        if (Physics.Raycast(ray, out hit, 50f))
        {
                return hit.transform.name;
        }
        return string.Empty;
    }
   

    /// <summary>
    /// Looks up "ZvuciSve" on every call. SendMessage here requires a receiver, so that object must
    /// have a PustiZvuk method taking the index.
    /// </summary>
    public void PustiZvuk(int zvuk)
    {
        GameObject.Find("ZvuciSve").SendMessage("PustiZvuk",zvuk);

    }
}
