/*
 * A tutorial overlay that advances on each mouse release: stanje 0 to 3 move through the middle,
 * right, left and tap hints. The fourth release enables Kontrola, hides this object and saves
 * "tutWatch", so later runs start at the tap hint.
 */
using UnityEngine;

public class ObjasnjenjeWatch : MonoBehaviour {
	public GameObject Levo;
	public GameObject Desno;
	public GameObject Sredina;
	public GameObject Kontrola;
	public GameObject Tap;

	int stanje=0;
	void Start () {
	if(PlayerPrefs.HasKey("tutWatch")) {
			Sredina.SetActive(false);
			Tap.SetActive (true);
		stanje = 3;
}
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonUp (0)) {

			if (stanje == 0) {
				Sredina.SetActive(false);
				Desno.SetActive (true);
			}else if(stanje == 1)
			{
				Desno.SetActive(false);
				Levo.SetActive(true);
			}else if(stanje == 2)
			{
				Levo.SetActive(false);
				Tap.SetActive(true);
			}else if(stanje == 3){
				Tap.SetActive(false);
				this.Kontrola.SetActive(true);
				gameObject.SetActive(false);
				PlayerPrefs.SetString("tutWatch","aa");
			}

			stanje++;
		}
	}
}
