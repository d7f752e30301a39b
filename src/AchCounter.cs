/*
 * Keeps five persistent event counters, each saved in PlayerPrefs under its own key. Start loads
 * them, and each Povecaj method adds one, logs and saves its count, then sends OtkljucajAch to the
 * GooglePlay scene object. The index it sends is fixed per counter: 0 to 4, in the order TicTac,
 * Jump, Spikes, Flappy, Food.
 */
using UnityEngine;

public class AchCounter : MonoBehaviour {

	public bool test=false;

	int brojTicTac=0;
	int brojJump=0;
	int brojSpikes=0;
	int brojFlappy=0;
	int brojFood=0;

	// Use this for initialization
	void Start () {

		// Missing keys read as 0, so a first run starts every counter from zero.
		brojTicTac=PlayerPrefs.GetInt("brojTicTac",0);
		brojJump=PlayerPrefs.GetInt("brojJump",0);
		brojSpikes=PlayerPrefs.GetInt("brojSpikes",0);
		brojFlappy=PlayerPrefs.GetInt("brojFlappy",0);
		brojFood=PlayerPrefs.GetInt("brojFood",0);

	}


	public void PovecajTicTac(){
		brojTicTac++;
		Debug.Log ("brojPaljenjaxo "+brojTicTac);
		PlayerPrefs.SetInt ("brojTicTac",brojTicTac);

		// Equality fires once, on the step from 49 to 50, and later counts never resend; with test
		// set, it sends on every call.
		if(brojTicTac == 50 || test){
			int broj=0; //od 0 do 4  pocinju od 0 do 4 nominalne
			GameObject.Find("GooglePlay").SendMessage("OtkljucajAch",broj);
		}
	}
	
	public void PovecajJump(){
		brojJump++;
		Debug.Log ("brojPaljenjajump "+brojJump);
		PlayerPrefs.SetInt ("brojJump",brojJump);
		
		if(brojJump == 50 || test){
			int broj=1; //od 0 do 4  pocinju od 0 do 4 nominalne
			GameObject.Find("GooglePlay").SendMessage("OtkljucajAch",broj);
		}
	}

	public void PovecajSpikes(){
		brojSpikes++;
		Debug.Log ("brojPaljenjaspikes "+brojSpikes);
		PlayerPrefs.SetInt ("brojSpikes",brojSpikes);
		
		if(brojSpikes == 50 || test){
			int broj=2; //od 0 do 4  pocinju od 0 do 4 nominalne
			GameObject.Find("GooglePlay").SendMessage("OtkljucajAch",broj);
		}
	}
	
	public void PovecajFlappy(){
		brojFlappy++;
		Debug.Log ("brojPaljenjaflappy "+brojFlappy);
		PlayerPrefs.SetInt ("brojFlappy",brojFlappy);
		
		if(brojFlappy == 50 || test){
			int broj=3; //od 0 do 4  pocinju od 0 do 4 nominalne
			GameObject.Find("GooglePlay").SendMessage("OtkljucajAch",broj);
		}
	}
	
	public void PovecajFood(){
		brojFood++;
		Debug.Log ("brojPaljenjafood "+brojFood);
		PlayerPrefs.SetInt ("brojFood",brojFood);
		
		if(brojFood == 50 || test){
			int broj=4; //od 0 do 4  pocinju od 0 do 4 nominalne
			GameObject.Find("GooglePlay").SendMessage("OtkljucajAch",broj);
		}
	}

}
