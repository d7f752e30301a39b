using UnityEngine;

public class TriggerMali : MonoBehaviour {





	public GameObject Efekat;
	public GameObject Sprajt;

	void OnTriggerEnter(Collider other){
		if(other.name.Contains ("Veliki")){
			//Efekat eksplozije i kraj igra i uzmi trenutni score i stavi na kraj igra i saljaj score
			Efekat.SetActive (true);
			Sprajt.SetActive(false);
			GameObject.Find ("Kontrola").SendMessage ("Poginuo");
			GameObject.Find ("PustiEfekat").SendMessage("PustiEff", transform.position);
			transform.gameObject.SetActive (false);
		}


	}



}
