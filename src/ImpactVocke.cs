/*
 * Handles fruit touching either the monkey (Majmun true) or a miss zone (Majmun false), and keeps
 * the score, the game-over screens and the saved best. Each touched fruit is deactivated and
 * reparented to OkVockeHolder or PokvareneVockeHolder, depending on whether its parent is named
 * OkVocke2. KontrolaVocke later draws fruit from those holders again. Eating a spoiled fruit, or
 * missing eight good ones, ends the game through Dead, which saves and publishes a new best. Score
 * and High are static, so every instance shares them.
 */
using UnityEngine;
using System.Collections;

public class ImpactVocke : MonoBehaviour {
   public AudioSource PojeoZvuk;
   public AudioSource UmroZvuk;
    public bool Majmun = true;
    /// <summary>
    /// Shared by the eating and missing instances; Start sets it back to zero.
    /// </summary>
    public static int Score=0;

    public GameObject HUD;
    public GameObject Vocke;
    public GameObject Kontrola;
    public GameObject ZadnjiEkran;

    
    public Transform OkVockeHolder;
    public Transform PokvareneVockeHolder;

    /// <summary>
    /// Good fruit that reached the miss zone; eight ends the game. Nothing here resets it.
    /// </summary>
    private int PromasheneVocke=0;
    public TextMesh PromashajiText;
    private bool Poginuo = false;
    public GameObject Otvorena;
    public GameObject Zatvorena;
    public TextMesh ScoreText;
    public TextMesh HighScoreText;
    public static int High = 0;

	// Use this for initialization
	void Start () {
	    Score=0;
        // Only an instance with Majmun false loads the stored best into the shared High.
        if (!Majmun)
        {
            if (PlayerPrefs.HasKey("HighScoreVocke"))
            {
                High = PlayerPrefs.GetInt("HighScoreVocke");
            }
            else
            {
                High = 0;
            }
            HighScoreText.text = High.ToString();
        }
	}
	
	/// <summary>
	/// Shows the open-mouth object for 0.2 seconds, then switches back to the closed one.
	/// </summary>
	IEnumerator Jedi () {
        Zatvorena.SetActive(false);
        Otvorena.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        Otvorena.SetActive(false);
        Zatvorena.SetActive(true);
	}

    void OnTriggerEnter(Collider col)
    {
        Debug.Log("pogodjen");
        if (Majmun)
        {
            StartCoroutine("Jedi");
            col.gameObject.SetActive(false);
            // The fruit's current parent tells its kind: a parent named OkVocke2 means good, and
            // any other parent counts as spoiled. The fruit must have a parent.
            if (col.transform.parent.name == "OkVocke2")
            {
                PojeoVocku();
                Debug.Log("majmun pojeo vocku");
                col.transform.parent = OkVockeHolder;
                Score++;
            }
            else
            {
                PojeoPogresnu();
                Debug.Log("majmun pojeo nesto drugo");
                col.transform.parent = PokvareneVockeHolder;
            }
        }
        else
        {
            col.gameObject.SetActive(false);
            if (col.transform.parent.name == "OkVocke2")
            {
                PromashioVocku();
                Debug.Log("promashio vocku");
                col.transform.parent = OkVockeHolder;
            }
            else
            {
                Debug.Log("promashio nesto drugo");
                col.transform.parent = PokvareneVockeHolder;
            }
         
        }

    }

    void PojeoVocku()
    {
        PojeoZvuk.Play();
    }

    void PojeoPogresnu()
    {
        UmroZvuk.Play();
        Poginuo = true;
        this.Kontrola.SetActive(false);
        ZadnjiEkran.SetActive(true);
        Vocke.SetActive(false);
        PromashajiText.text = string.Empty;
        Dead();
    }
    /// <summary>
    /// Misses 1 to 7 show "1/8" to "7/8". The eighth miss sets Poginuo, so the counter stays
    /// cleared instead of showing "8/8".
    /// </summary>
    void PromashioVocku()
    {
        PromasheneVocke++;
        if (PromasheneVocke >= 8)
        {
            Poginuo = true;
            UmroZvuk.Play();
            Dead();
            this.Kontrola.SetActive(false);
            ZadnjiEkran.SetActive(true);
            Vocke.SetActive(false);
            PromashajiText.text = string.Empty;
        }
        if (!Poginuo)
        {
            PromashajiText.text = PromasheneVocke + "/8";
        }
        Debug.Log("Promashene vocke " + PromasheneVocke);
    }

    /// <summary>
    /// Saves, stores and publishes the score only when it beats High. Both labels are refreshed and
    /// the HUD is hidden either way.
    /// </summary>
    void Dead()
    {
        if (Score > High)
        {
            PlayerPrefs.SetInt("HighScoreVocke", Score);
            High = Score;
            GameObject.Find("GooglePlay").GetComponent<GPlaySkripta>().PublishScore(1, Score);
        }
        HighScoreText.text = High.ToString();
        ScoreText.text = Score.ToString() ; 
        HUD.SetActive(false);
    }
}
