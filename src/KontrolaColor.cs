/*
 * Runs a timed tile puzzle. Each tile gets a two-color code built from Boja1 and Boja2, and a tap
 * toggles it. A round is solved when every shown tile reports Boja1, or when none does. NovaScena
 * then lays out a new grid, which can grow larger as more rounds are solved, and adds bonus
 * seconds. A bar shows the time left out of 20 seconds, and the scene reloads when the time runs
 * out.
 */
using UnityEngine;

public class KontrolaColor : MonoBehaviour {
    /// <summary>
    /// Zero-based color indices; tiles receive them as 1-based digits.
    /// </summary>
    public static int Boja1 = 2;
    public static int Boja2 = 1;
    /// <summary>
    /// Number of HolderPolja children, counting from index 0, that Proveri inspects.
    /// </summary>
    private int brojPrikazanih = 4;
    /// <summary>
    /// Color pool used to pick a Boja2 that differs from Boja1.
    /// </summary>
    private int [] NizBoja = new int[7]{0,1,2,3,4,5,6};

	private int BrojResenih;

    private float PreostaloVreme = 20.0f;

    public Transform VremeSlideHolder;
    public Transform HolderPolja;
	private string rez;

	private float PocetnoVreme;
	private float Bonus;
	// Use this for initialization
	void Start () {
	// realtimeSinceStartup keeps running even while Time.timeScale is 0.
	PocetnoVreme = Time.realtimeSinceStartup;
	NovaScena();
	}
	
	// Update is called once per frame
	void Update () {
	
        // Remaining time is 20 minus elapsed plus Bonus, capped at 20. When the cap applies, Bonus
        // is set to elapsed, which drops the excess. Example: 10 s elapsed with Bonus 14 gives 24;
        // this is clamped to 20, Bonus becomes 10, and the countdown resumes from full.
        PreostaloVreme = (20 - (Time.realtimeSinceStartup-PocetnoVreme))+Bonus;
        if (PreostaloVreme > 20) {
            PreostaloVreme = 20;
            Bonus = Time.realtimeSinceStartup - PocetnoVreme;
        }

        VremeSlideHolder.localScale = new Vector3(PreostaloVreme/20,1,1);

        if (PreostaloVreme < 0)
        {
            // Reloads the current scene, which restarts both the timer and the round count.
            Application.LoadLevel(Application.loadedLevel);
        }

        if (Input.GetMouseButtonDown(0))
        {
            rez = RaycastFunct(Input.mousePosition);
        }

        // A toggle needs the press and the release to hit the same object name containing Polje.
        if (Input.GetMouseButtonUp(0))
        {
            string rez1 = RaycastFunct(Input.mousePosition);
            if (rez == rez1)
            {
                if (rez1.Contains("Polje"))
                {
                    Debug.Log(rez1);
                    GameObject.Find(rez1).SendMessage("ToggleColor");
                }
            }
        }
    }
    public void Proveri(string pomm)
    {
        Debug.Log("aaaaaaaaaaa");
        bool ok = true;
        bool ok1 = true;
        // ok stays true only if every shown tile returns Boja1; ok1 stays true only if none of
        // them does.
        for (int i = 0; i < brojPrikazanih; i++)
        {
            int boja = HolderPolja.GetChild(i).GetComponent<PoljeColor>().VratiBoju();
            if (boja == Boja1)
            {
                ok1 = false;
            }
            else
            {
                ok = false;
            }
			
        }
		
		if (ok || ok1) {
		Debug.Log("NovaScena");
				NovaScena();
		
		}
    }

    private string RaycastFunct(Vector3 tach)
    {
        RaycastHit hit;
        Ray ray = Camera.main.ScreenPointToRay(tach+Vector3.forward*4.71f);
        if (Physics.Raycast(ray, out hit, 30))
        {
            return hit.transform.name;
        }
        return string.Empty;
    }
	
	private void NovaScena()
	{
		int Red;
		int Kolona;
		// Grid bounds and time bonus depend on rounds solved: under 5 gives 2 by 2 with +4, under
		// 10 gives 2 by 3 with +4, under 15 gives 3 by 3 with +3, under 20 gives 3 by 4 with +2,
		// and after that 4 by 4 with +1.
		if (BrojResenih < 5) {
			Red = 2;
			Kolona = 2;
			Bonus = Bonus +4;
		} else if (BrojResenih < 10) {
			Red = 2;
			Kolona = 3;
			Bonus = Bonus +4;
		} else if (BrojResenih < 15) {
			Red = 3;
			Kolona = 3;
			Bonus = Bonus +3;
		} else if (BrojResenih < 20) {
			Red = 3;
			Kolona = 4;
			Bonus = Bonus +2;
		} else {
			Red = 4;
			Kolona = 4;
			Bonus = Bonus +1;
		}
	
		BrojResenih ++;
		// Resets slots 0 to 5 to their own index, which the shuffle in Postavi relies on.
		for (int i=0; i < 6; i++) {
			NizBoja[i] = i;
		}
		
		for (int i=0; i < HolderPolja.childCount; i++) {
			// Parks every tile at x 100 first, then Postavi places only the tiles in use.
			HolderPolja.GetChild(i).position = new Vector3(100,0,0);
		}
		// Integer Random.Range excludes its max, so each side is twice a value from 1 to bound-1.
		// A bound of 2 gives 2, 3 gives 2 or 4, and 4 gives 2, 4 or 6.
		Postavi(Random.Range(1,Red)*2,Random.Range(1,Kolona)*2);
	}

    private void Postavi4()
    {
        brojPrikazanih = 4;
        HolderPolja.GetChild(0).position = new Vector3(-1, -1, 0);
        HolderPolja.GetChild(1).position = new Vector3(1, -1, 0);
        HolderPolja.GetChild(2).position = new Vector3(1, 1, 0);
        HolderPolja.GetChild(3).position = new Vector3(-1, 1, 0);
        Boja1 = Random.Range(0, 4);

        int pom = NizBoja[Boja1];
        for (int i = pom; i < 6; i++)
        {
            NizBoja[i] = i + 1;

        }
        NizBoja[5] = pom;

        int select = Random.Range(0, 3);
        Boja2 = NizBoja[select];

        HolderPolja.GetChild(0).GetComponent<PoljeColor>().PostaviBoje((Boja1+1).ToString()+(Boja2+1).ToString());
        HolderPolja.GetChild(1).GetComponent<PoljeColor>().PostaviBoje((Boja1+1).ToString()+(Boja2+1).ToString());
        HolderPolja.GetChild(2).GetComponent<PoljeColor>().PostaviBoje((Boja1+1).ToString()+(Boja2+1).ToString());
        HolderPolja.GetChild(3).GetComponent<PoljeColor>().PostaviBoje((Boja2+1).ToString()+(Boja1+1).ToString());
    }

    /// <summary>
    /// Needs at least Red*Kolona children under HolderPolja.
    /// </summary>
    void Postavi(int Red, int Kolona)
    {
        brojPrikazanih = Red * Kolona;
        for (int i = 0; i < Red; i++)
        {

            for (int j = 0; j < Kolona; j++)
            {

                // Child i*Kolona+j goes to column i and row j, centered on the origin. Example:
                // for a side of 4, the offsets are -1.5, -0.5, 0.5 and 1.5.
                HolderPolja.GetChild(i * Kolona + j).position = new Vector3(i - Red / 2+0.5f, j - Kolona / 2+0.5f, 0);
            }

        }
        Boja1 = Random.Range(0, 4);

        // Moves Boja1 out of the first slots by shifting later entries down and putting it in slot
        // 5. Example: Boja1 1 turns 0..5 into 0,2,3,4,5,1, so slots 0 to 2 never hold Boja1 and
        // Boja2 always differs from it.
        int pom = NizBoja[Boja1];
        for (int i = pom; i < 6; i++)
        {
            NizBoja[i] = i + 1;

        }
        NizBoja[5] = pom;

        int select = Random.Range(0, 3);
        Boja2 = NizBoja[select];

        // Tiles 0 and 1 get opposite orders, so both codes are always present. Each remaining tile
        // is Boja1-first with a 40% chance.
        HolderPolja.GetChild(0).GetComponent<PoljeColor>().PostaviBoje((Boja1 + 1).ToString() + (Boja2 + 1).ToString());
        HolderPolja.GetChild(1).GetComponent<PoljeColor>().PostaviBoje((Boja2 + 1).ToString() + (Boja1 + 1).ToString());
        for (int i = 2; i < Red * Kolona; i++)
        {
            if (Random.Range(0, 100) < 40)
            {
                HolderPolja.GetChild(i).GetComponent<PoljeColor>().PostaviBoje((Boja1 + 1).ToString() + (Boja2 + 1).ToString());
            }
            else
            {
                HolderPolja.GetChild(i).GetComponent<PoljeColor>().PostaviBoje((Boja2 + 1).ToString() + (Boja1 + 1).ToString());
            }
        }
        

    }
}
