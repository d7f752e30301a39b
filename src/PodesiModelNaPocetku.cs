/*
 * Restores saved outfit choices from PlayerPrefs. Only the hat and glasses at the saved indices
 * are active, and the suit material gets the texture Odela/Textura plus the saved index.
 */
using UnityEngine;

public class PodesiModelNaPocetku : MonoBehaviour {
	
	public GameObject[] Kape;
	public GameObject[] Naocare;
	public Material Odelo;

	// Use this for initialization
	void Start () 
	{
		VratiNaOdabrane ();
	}

	public void VratiNaOdabrane()
	{
		// The default of -1 matches no index, so with nothing saved all hats and glasses are
		// hidden and the suit uses texture 0.
		int IndexKeceve = PlayerPrefs.GetInt ("BrojTrenutneKape", -1);
		int IndexNaocara = PlayerPrefs.GetInt ("BrojTrenutneNaocare", -1);
		int IndexOdela = PlayerPrefs.GetInt ("BrojTrenutnoOdelo", 0);
		
		
		for (int i = 0; i<Kape.Length; i++)
		{
			if(i == IndexKeceve)
				Kape[i].SetActive (true);
			else
				Kape[i].SetActive (false);
		}
		
		for (int i = 0; i<Naocare.Length; i++)
		{			
			if(i == IndexNaocara)
				Naocare[i].SetActive (true);
			else
				Naocare[i].SetActive (false);
		}

		Odelo.mainTexture = Resources.Load ("Odela/Textura"+IndexOdela.ToString()) as Texture;
	}
}
