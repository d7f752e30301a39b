/*
 * Runs a five-step touch tutorial. stanje holds the current step, and Update names the collider
 * under each press and release by raycast. A matching gesture starts IspunioN, which plays voice
 * clip N and an animation, waits, and starts KorakN+1. That coroutine sets stanje to the next step
 * and plays a hand hint trigger. Step 5 ends by loading scene 2. The skip label is filled from the
 * same interface XML that XMLParser reads.
 */
using UnityEngine;
using System.Collections;
using System.Xml;

public class TutorijalScript : MonoBehaviour {

	public AudioSource[] Zvuci;
	public Font Normalan;
	public Font thaiFont;
	public Material NormalanMat;
	public Material ThaiMat;
	public TextMesh SkipText;
	public GameObject NogeColl1;
	public GameObject NogeColl2;
	public Animator MackaAnim;
	public Animator Ruka;
	public string[] TrigeriRuka;
	public string[] TrigeriMacka;
	public Animation Skaliranje;

	TextAsset aset;
	Vector3 PozicijaMis;
	string rez;
	string[] AnimSkaliranje = {"ScaleUp","ScaleDown","ScaleLeft","ScaleRight"};

	/// <summary>
	/// Step number from 1 to 5. Gestures check it, so repeating an already finished gesture starts
	/// nothing.
	/// </summary>
	int stanje = 1;

	bool poceoSwipe;
	bool poceoSamar;

	void Start () 
	{
		// The stored language is used; without one, "Engleski" is saved first so that PromeniJezik
		// finds a resource.
		if(PlayerPrefs.HasKey("jezik"))
		{
			XMLParser.jezik =  PlayerPrefs.GetString("jezik"); 
		}
		else
		{
			PlayerPrefs.SetString("jezik","Engleski");
			XMLParser.jezik = "Engleski";
		}
		PromeniJezik();

		StartCoroutine("Korak1");
	}
	
	public void PromeniJezik()
	{
		string pom = XMLParser.jezik+"Interfejs";
		aset = (TextAsset)Resources.Load("Lokalizacija/"+pom);
		
		XmlDocument dokumenat = new XmlDocument();
		dokumenat.LoadXml(aset.ToString());
		int KolikoElem = dokumenat.FirstChild.ChildNodes.Count;
		XmlNode Prvi = dokumenat.FirstChild;

		if(XMLParser.jezik == "Tajlandski")
		{
			SkipText.font = thaiFont;
			SkipText.GetComponent<Renderer>().material = ThaiMat;
		}
		else
		{
			SkipText.font = Normalan;
			SkipText.GetComponent<Renderer>().material = NormalanMat;
		}

		// Reads the 35th child of the document's first node, so that node needs at least 35
		// children.
		SkipText.text = Prvi.ChildNodes[34].InnerText;
	}

	// Update is called once per frame
	void Update () 
	{
		// Escape, which is the Android back button, leaves the tutorial for scene 2 at any step.
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			Application.LoadLevel(2);
		}
		if(Input.GetMouseButtonDown(0))
		{
			PozicijaMis = Input.mousePosition;
			rez = RaycastFunct(Input.mousePosition);
			Debug.Log(rez);
			// A press on empty space (no collider hit) marks a possible swipe, measured from
			// PozicijaMis on release.
			if(rez == string.Empty)
			{
				poceoSwipe=true;
			}
		}
		else if(Input.GetMouseButtonUp(0))
		{

			string pom1 = RaycastFunct(Input.mousePosition);
			if(poceoSwipe)
			{
				poceoSwipe = false;
				Swipe(Input.mousePosition);
			}
			else if(poceoSamar)
			{
				if(-(Input.mousePosition.x - PozicijaMis.x) > Screen.width/15f && stanje == 3)
				{
					Debug.Log("samar");
					StartCoroutine("Ispunio3");
				}
				poceoSamar = false;
			}
			else if(rez == pom1) // Ovde ide da je sve sem swip
			{
				Debug.Log(pom1);
				if(pom1 == "Stomak" && stanje == 4)
				{
					StartCoroutine("Ispunio4");
				}
				else if(pom1 == "NogeLevo" && stanje == 5)
				{
					StartCoroutine("Ispunio5");
				}
				else if(pom1 == "SkipDugme")
				{
					Debug.Log(pom1);
					Application.LoadLevel(2);
				}
				else if(pom1 == "Glava" && stanje == 3)
				{
					StartCoroutine("Ispunio3");
				}
			}
			else if(rez == "Stomak") // Ovde ide kakav je rez za swipe
			{
				Swipe(Input.mousePosition);
			}
		}
	}

	public void Swipe(Vector3 PozMish)
	{
		float razlikax = PozMish.x - PozicijaMis.x;
		float razlikay = PozMish.y - PozicijaMis.y;
		Debug.Log(razlikax);
		Debug.Log(Screen.width/4f);
		// Left is tested first: leftward travel must exceed a quarter of the width, otherwise
		// upward travel must exceed a fifth of the height. With a width of 1080, moving from x 900
		// to x 600 gives 300 > 270, so the swipe counts as left. A diagonal that passes both
		// limits counts as left.
		if(-razlikax > Screen.width/4f) // Prvo na levo
		{
			Debug.Log("Na levo");
			if(stanje == 2)
			{
				StartCoroutine("Ispunio2");
			}
		}
		else if(razlikay>Screen.height/5f) // Prvo prema nagore
		{
			Debug.Log("Na gore");
			if(stanje == 1)
			{
				StartCoroutine("Ispunio1");
			}
		}
	}

	public IEnumerator Korak1()
	{
		stanje = 1;
		yield return new WaitForSeconds(0.75f);
		PustiAnimacijuRuka(0);
	}

	public IEnumerator Ispunio1()
	{
		Zvuci[0].Play();
		Skaliranje.Play(AnimSkaliranje[0]);
		yield return new WaitForSeconds(0.2f);
		// The leg colliders are switched on only after step 1, so raycasts can hit them from step
		// 2 on.
		NogeColl1.SetActive(true);
		NogeColl2.SetActive(true);

		// Steps are chained by coroutine name strings, so renaming a KorakN or IspunioN method
		// breaks the chain.
		StartCoroutine("Korak2");
	}

	public IEnumerator Korak2()
	{
		stanje = 2;
		// Hand trigger indices 0, 2, 4, 7, 8 and 9 are used, so TrigeriRuka needs at least ten
		// entries.
		PustiAnimacijuRuka(2);
		yield return new WaitForSeconds(0.5f);
	}

	public IEnumerator Ispunio2()
	{
		Zvuci[1].Play();
		Skaliranje.Play(AnimSkaliranje[2]);
		yield return new WaitForSeconds(0.2f);
		StartCoroutine("Korak3");
	}

	public IEnumerator Korak3()
	{
		stanje = 3;
		yield return new WaitForSeconds(0.5f);
		PustiAnimacijuRuka(4);
		yield return new WaitForSeconds(0.5f);
	}

	public IEnumerator Ispunio3()
	{
		Zvuci[2].Play();
		PustiAnimaciju(1);
		yield return new WaitForSeconds(0.2f);
		StartCoroutine("Korak4");
	}

	public IEnumerator Korak4()
	{
		stanje = 4;
		PustiAnimacijuRuka(7);
		yield return new WaitForSeconds(0.5f);
	}

	public IEnumerator Ispunio4()
	{
		Zvuci[3].Play();
		PustiAnimaciju(3);
		PustiAnimacijuRuka(9);
		yield return new WaitForSeconds(1.0f);
		StartCoroutine("Korak5");
	}

	public IEnumerator Korak5()
	{
		stanje = 5;
		PustiAnimacijuRuka(8);
		yield return new WaitForSeconds(0.5f);
	}

	public IEnumerator Ispunio5()
	{
		Zvuci[4].Play();
		PustiAnimaciju(4);
		PustiAnimacijuRuka(9);
		yield return new WaitForSeconds(2.0f);
		// Waits 2 s so the final voice and animation can play before the scene changes.
		Application.LoadLevel(2);
	}

	public void PustiAnimaciju(int brojka)
	{
		// Value 3 maps to PraseAnimacija 11 and value 4 to 13; anything else maps to 12. Every
		// case except 4 is reset to 0 by VratiSe after 1 s. 13 stays, and Ispunio5 leaves the
		// scene 2 s later.
		if (brojka == 3) 
		{
			MackaAnim.SetInteger("PraseAnimacija",11);
			StartCoroutine("VratiSe");
		}
		else if(brojka == 4) 
		{
			MackaAnim.SetInteger("PraseAnimacija",13);
		}
		else 
		{
			MackaAnim.SetInteger("PraseAnimacija",12);
			StartCoroutine("VratiSe");
		}
	}

	IEnumerator VratiSe()
	{
		yield return new WaitForSeconds(1.0f);
		MackaAnim.SetInteger("PraseAnimacija",0);
	}

	public void PustiAnimacijuRuka(int brojka)
	{
		Ruka.SetTrigger(TrigeriRuka[brojka]);
	}

	string RaycastFunct(Vector3 tach)
	{
		RaycastHit hit;
		
		Ray ray = Camera.main.ScreenPointToRay(tach + Vector3.forward * 4.71f);
		
		// Looks up to 50 units along the ray and returns the hit object's name, or an empty
		// string. Update compares these names with literals, so the collider objects must keep
		// those exact names.
		if(Physics.Raycast(ray, out hit,50f))
		{
			return hit.transform.name;
		}
		return string.Empty;
	}
}
