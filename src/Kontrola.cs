/*
 * Runs a tap-to-fly game. The first tap (or the A key) launches the Ptica rigidbody, later taps
 * push it upward, and every frame its upward speed is capped at MaxSpeed. Ten obstacles in Bandere
 * get random heights at start and are moved 35 units ahead as the count rises. PovecajBroj
 * receives points from the scrolling obstacles and from a timed coroutine chain. KrajIgre, sent on
 * a trigger hit, ends the run once, saves and publishes a new best, and shows the end screen.
 * Escape, the app losing focus, or a tap on PauzaDugme stops time and opens the pause menu.
 */
using UnityEngine;
using System.Collections;

public class Kontrola : MonoBehaviour {

    public AudioSource KlikZvuk;
    public AudioSource GameOverZvuk;
    public AudioSource BonusZvuk;

    public Transform KameraSve;

    public Animator Pozadina;
    public Animator Pozadina2;

    public GameObject MajmunSlika;

    private float MaxSpeed = 6;
    private bool Umro = false;
    private string rez;
    public Collider MajmunCol;
    public GameObject KrajEkran;


    public GameObject[] Bandere;
    private bool PoceoIgru = false;
    public GameObject Ptica;
    private int Predjeni = 0;
    public TextMesh Broj;
    /// <summary>
    /// Index of the next obstacle to move forward; wraps from 10 back to 0.
    /// </summary>
    private int KojaBandera = 0;
    private int High=0;
    public TextMesh ScoreText;
    public TextMesh HighScoreText;

    public GameObject PauzaMeni;
    public GameObject HUD;
    private bool Kraj = false;
    public GameObject Objashnjenje;

    void Start()
    {

        // Stronger than Unity's default of -9.81, so the bird falls faster between taps.
        Physics.gravity = new Vector3(0, -20, 0);
        if (PlayerPrefs.HasKey("HighScoreFlappy"))
        {
            High = PlayerPrefs.GetInt("HighScoreFlappy");
        }
        else
        {
            High = 0;
        }
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        PoredjajBandere();
    }


    public void KrajIgre()
    {
        // Kraj makes only the first call count, because every further trigger contact sends
        // KrajIgre again.
        if (!Kraj)
        {
            Kraj = true;
            GameOverZvuk.Play();
            MajmunSlika.SetActive(false);
            Umro = true;
            // Stops the timed point chain so the count cannot grow after death.
            StopCoroutine("PrvoCekanje");
            StopCoroutine("Cekanje");
            MajmunCol.enabled = false;
            if (Predjeni > High)
            {
                High = Predjeni;
                PlayerPrefs.SetInt("HighScoreFlappy", Predjeni);
                
               
                GameObject.Find("GooglePlay").GetComponent<GPlaySkripta>().PublishScore(0,Predjeni);
            }
            Broj.text = string.Empty;
            HighScoreText.text = High.ToString();
            ScoreText.text = Predjeni.ToString();
            HUD.SetActive(false);
            KrajEkran.SetActive(true);
            // The bird's velocity and the background animators are stopped one second later.
            StartCoroutine("ZaustaviOstalo");
        }
    }

    IEnumerator  ZaustaviOstalo()
    {
        yield return new WaitForSeconds(1);
        Ptica.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
        Pozadina.speed = 0;
        Pozadina2.speed = 0;
    }
    /// <summary>
    /// Needs at least ten entries. Each obstacle keeps its x and gets a random height between -0.6
    /// and 3.
    /// </summary>
    void PoredjajBandere()
    {
        for (int i = 0; i < 10; i++)
        {
            Bandere[i].transform.position = new Vector3(Bandere[i].transform.position.x, Random.Range(-0.6f, 3), 0);
        }
      
      
    }

    public void PovecajBroj()
    {
        Predjeni++;
        BonusZvuk.Play();
        Broj.text = Predjeni.ToString();
        // The first three points leave the obstacles in place; from the fourth point on, each
        // point moves one obstacle ahead.
        if (Predjeni > 3)
        {
            PomeriBanderu();
        }
    }

    /// <summary>
    /// Round-robin over ten obstacles. Example: with KojaBandera at 9, Bandere[9] moves 35 units
    /// right with a new height, then the index wraps to 0.
    /// </summary>
    void PomeriBanderu()
    {
        Bandere[KojaBandera].transform.position = new Vector3(Bandere[KojaBandera].transform.position.x + 35, Random.Range(-0.6f, 3), 0);
        KojaBandera++;
        if (KojaBandera == 10)
        {
            KojaBandera = 0;
        }
    }
    void OnApplicationPause(bool paused)
    {

        if (paused)
        {
           
            // Only pauses when neither the pause menu nor the end screen is already showing.
            if (!PauzaMeni.activeInHierarchy && !KrajEkran.activeInHierarchy)
            {
                Time.timeScale = 0;
                HUD.SetActive(false);
                PauzaMeni.SetActive(true);
            }
        }
    }
    void Update()
    {

        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (!PauzaMeni.activeInHierarchy && !KrajEkran.activeInHierarchy)
            {
                Time.timeScale = 0;
                HUD.SetActive(false);
                PauzaMeni.SetActive(true);
            }
        }
        // Only rising speed is capped; falls are unlimited. Capping also zeroes the z velocity.
        if (Ptica.GetComponent<Rigidbody>().velocity.y > MaxSpeed)
        {
            Ptica.GetComponent<Rigidbody>().velocity = new Vector3(Ptica.GetComponent<Rigidbody>().velocity.x, MaxSpeed, 0);
        }
        if (Input.GetMouseButtonDown(0))
        {
            var rez = RaycastFunct(Input.mousePosition);
            // A tap on PauzaDugme pauses even before the run starts or after death.
            if (rez != "PauzaDugme")
            {
                // The first tap starts the run and notifies AchCounter. Later taps flap only while
                // alive and not paused.
                if (!PoceoIgru && !PauzaMeni.activeInHierarchy)
                {
                    GameObject.Find("AchCounter").SendMessage("PovecajFlappy");
                    PoceoIgru = true;
                    Pocni();
                    KlikZvuk.Play();
                }
                else if (!Umro && !PauzaMeni.activeInHierarchy)
                {
                    NaGore();
                    KlikZvuk.Play();
                }
            }
            else
            {
                Time.timeScale = 0;
                HUD.SetActive(false);
                PauzaMeni.SetActive(true);
            }
        }


        // Mirrors the tap path, but plays no click sound and does no pause-button check.
        if (Input.GetKeyDown(KeyCode.A))
        {
            if (!PoceoIgru && !PauzaMeni.activeInHierarchy)
            {
                GameObject.Find("AchCounter").SendMessage("PovecajFlappy");
                PoceoIgru = true;
                Pocni();
            }
            else if (!Umro && !PauzaMeni.activeInHierarchy)
            {
                NaGore();
            }
        }

    }

    /// <summary>
    /// Enables physics on the bird, sets a forward speed of 2, and adds an upward impulse of 7.
    /// </summary>
    private void Pocni()
    {
        Objashnjenje.SetActive(false);
        Ptica.GetComponent<Rigidbody>().isKinematic = false;
        Ptica.GetComponent<Rigidbody>().velocity = new Vector3(2, 0, 0);
        Ptica.GetComponent<Rigidbody>().AddForce(0, 7, 0, ForceMode.Impulse);
    }

    /// <summary>
    /// Awards the first point after 4.75 seconds, then hands over to the 1.75-second loop.
    /// </summary>
    IEnumerator PrvoCekanje()
    {
        yield return new WaitForSeconds(4.75f);
        PovecajBroj();
        StartCoroutine("Cekanje");
    }
    /// <summary>
    /// Restarting Cekanje by name gives one point every 1.75 seconds until KrajIgre stops it.
    /// </summary>
    void PozoviOpet()
    {
        StopCoroutine("Cekanje");
        StartCoroutine("Cekanje");
    }
    IEnumerator Cekanje()
    {
        yield return new WaitForSeconds(1.75f);
        PovecajBroj();
        PozoviOpet();
    }


    private void NaGore()
    {
        // No flap is applied at or above y 5.2, which limits how high taps can push the bird.
        if (Ptica.transform.position.y < 5.2f)
        {
            Ptica.GetComponent<Rigidbody>().AddForce(0, 13, 0, ForceMode.Impulse);
        }
    }

    /// <summary>
    /// Returns the name of the first collider within 30 units along the camera ray through the
    /// pointer, or an empty string when nothing is hit.
    /// </summary>
    private string RaycastFunct(Vector3 tach)
    {
        RaycastHit hit;
        Ray ray = Camera.main.ScreenPointToRay(tach + Vector3.forward * 4.71f);
        if (Physics.Raycast(ray, out hit, 30))
        {
            return hit.transform.name;
        }
        return string.Empty;
    }
}
