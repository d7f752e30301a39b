/*
 * At start, applies the current dress-up choice: hat and glasses are picked by index, where -1
 * means none. The suit texture is loaded from Resources by number; for example, number 2 loads
 * "Odela/Textura2".
 */
using UnityEngine;

public class ObuciGa : MonoBehaviour {
	public Material Odelo;
	public GameObject[] Kape;
	public GameObject[] Naocare;
	// Use this for initialization
	void Start () {
		if (DressUpStvarno.BrojTrenutneKape > -1) {
						Kape[DressUpStvarno.BrojTrenutneKape].SetActive (true);
				}
		if (DressUpStvarno.BrojTrenutneNaocare > -1) {
			Naocare[DressUpStvarno.BrojTrenutneNaocare].SetActive (true);
				}

		Odelo.mainTexture = Resources.Load("Odela/Textura" + DressUpStvarno.BrojTrenutnoOdelo.ToString()) as Texture;


	}

}
