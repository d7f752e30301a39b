/*
 * Spawns falling fruit and lets the player drag the monkey sideways. Baci picks a spoiled fruit
 * 30% of the time and a good one otherwise. It takes a random child from the matching waiting
 * holder, moves it under the in-flight holder and activates it. It then schedules itself again,
 * with a delay that shrinks from 1.5 to 0.35 seconds as play time grows. While the button is held,
 * the monkey follows the pointer's x unless the pause button is hit or the pause menu is showing.
 */
using UnityEngine;

public class KontrolaVocke : MonoBehaviour {
    public GameObject KrajEkranGame;
    public GameObject Hud;
    public GameObject PauseMeni;

    public Transform Majmun;
    public Transform OkVockeHolder;
    public Transform PokvareneVockeHolder;
    public Transform OkVockeHolder2;
    public Transform PokvareneVockeHolder2;

    private float PocetnoVreme = 0;


	// Use this for initialization
	void Start () {
	    GameObject.Find("AchCounter").SendMessage("PovecajFood");
		Application.targetFrameRate = 300;
	    // Time.time and Invoke both use scaled time, so while timeScale is 0 no fruit spawns and
	    // the paused time does not count toward the difficulty stages.
	    PocetnoVreme = Time.time;
        Invoke("Baci", 1);
	}
	
	void Baci () {
        if (Random.Range(0, 100) < 30)
        {
            BaciPokvarenu();
        }
        else
        {
            BaciOk();
        }
        // Delay by seconds since start: under 10 gives 1.5, under 20 gives 0.8, under 40 gives
        // 0.6, under 70 gives 0.5, under 100 gives 0.4, under 200 gives 0.375, and after that
        // 0.35. Example: at 25 s, the next fruit comes 0.6 s later.
        if ((Time.time - PocetnoVreme) < 10)
        {
            Invoke("Baci",1.5f);
            Debug.Log("Baci 1.5");
        }
        else if ((Time.time - PocetnoVreme) < 20)
        {
            Invoke("Baci", 0.8f);
			Debug.Log("Baci 0.8");
        }
        else if ((Time.time - PocetnoVreme) < 40)
        {
            Invoke("Baci", 0.6f);
			Debug.Log("Baci 0.6");
        }
        else if ((Time.time - PocetnoVreme) < 70)
        {
            Invoke("Baci", 0.5f);
			Debug.Log("Baci 0.5");
        }
        else if ((Time.time - PocetnoVreme) < 100)
        {
            Invoke("Baci", 0.4f);
			Debug.Log("Baci 0.4");
        }
        else if ((Time.time - PocetnoVreme) < 200)
        {
            Invoke("Baci", 0.375f);
			Debug.Log("Baci 0.375");
        }
        else
        {
            Invoke("Baci", 0.35f);
			Debug.Log("Baci 0.35");
        }
        
    }
    void OnApplicationPause(bool paused)
    {

        if (paused)
        {
            if (!PauseMeni.activeInHierarchy && !KrajEkranGame.activeInHierarchy)
            {
                Time.timeScale = 0;
                Hud.SetActive(false);
                PauseMeni.SetActive(true);
            }
        }
    }
	void Update () {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (!PauseMeni.activeInHierarchy && !KrajEkranGame.activeInHierarchy)
            {
                Time.timeScale = 0;
                Hud.SetActive(false);
                PauseMeni.SetActive(true);
            }
        }

	    // True on every frame the button is held, so the monkey tracks the pointer during a drag.
	    if (Input.GetMouseButton(0))
	    {
            var rez = RaycastFunct(Input.mousePosition);
            if (rez == "PauzaDugme")
            {
                Time.timeScale = 0;
                Hud.SetActive(false);
                PauseMeni.SetActive(true);
            }
            else
            {
                if (!PauseMeni.activeInHierarchy)
                {
                    // Only x follows the pointer; y and z stay as they are.
                    Majmun.position = new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Majmun.position.y, Majmun.position.z);
                }
            }
	    }

	}

    void BaciObjekat()
    {
        if (Random.Range(0, 100) < 30)
        {
            BaciPokvarenu();
        }
        else
        {
            BaciOk();
        }
    }

    /// <summary>
    /// Needs at least one fruit waiting in OkVockeHolder; ImpactVocke returns caught or missed
    /// fruit there.
    /// </summary>
    void BaciOk()
    {
        
        int br = Random.Range(0, OkVockeHolder.childCount);
        var Objekat = OkVockeHolder.GetChild(br);
        // ImpactVocke treats a fruit as good only when its parent is named OkVocke2.
        Objekat.parent = OkVockeHolder2;
        Objekat.gameObject.SetActive(true);
    }

    void BaciPokvarenu()
    {
       
        int br = Random.Range(0, PokvareneVockeHolder.childCount);
        var Objekat = PokvareneVockeHolder.GetChild(br);
        Objekat.parent = PokvareneVockeHolder2;
        Objekat.gameObject.SetActive(true);
        
    }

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
